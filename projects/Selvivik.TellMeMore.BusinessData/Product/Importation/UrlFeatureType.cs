namespace Selvivik.TellMeMore.BusinessData.Product.Importation
{
    using System;

    /// <summary>
    /// Types of url used by the products
    /// </summary>
    [Serializable]
    public enum UrlFeatureType
    {
        /// <summary>
        /// OnlineFaqs is value 0 and the default, so Undefined must be assigned explicitly.
        /// </summary>
        OnlineFaqs,
        InternetSite,
        OnlineUpdate,
        Undefined
    }
}
