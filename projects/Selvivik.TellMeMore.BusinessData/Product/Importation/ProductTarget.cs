namespace Selvivik.TellMeMore.BusinessData.Product.Importation
{
    using System;

    /// <summary>
    /// Target of the product
    /// </summary>
    [Serializable]
    public enum ProductTarget
    {
        /// <summary>
        /// Dvd is value 0 and therefore the default, so an uninitialised target reads as Dvd and
        /// not Undefined.
        /// </summary>
        Dvd,
        Usb,
        WebSite,
        Undefined
    }
}
