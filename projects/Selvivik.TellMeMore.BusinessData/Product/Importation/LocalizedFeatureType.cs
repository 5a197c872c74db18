namespace Selvivik.TellMeMore.BusinessData.Product.Importation
{
    using System;

    [Serializable]
    public enum LocalizedFeatureType
    {
        /// <summary>
        /// These are the four flags that ProductSettingsData keeps per SelvivikId. Euronews is
        /// default value 0, and Undefined is not.
        /// </summary>
        Euronews,
        LevelTest,
        ProficiencyTest,
        ProgressionTest,
        Undefined
    }
}
