namespace Selvivik.TellMeMore.BusinessData.Product.Importation
{
    using System;

    /// <summary>
    /// Installation mode that can be used to propose a product
    ///  - through a light or full DVD install
    /// </summary>
    [Serializable]
    public enum InstallationMode
    {
        /// <summary>
        /// NoInstallation is the first member, so it has value 0 and is what
        /// default(InstallationMode) gives. Undefined is never the default value.
        /// </summary>
        NoInstallation,
        LightInstallation,
        FullInstallation,
        Undefined
    }
}
