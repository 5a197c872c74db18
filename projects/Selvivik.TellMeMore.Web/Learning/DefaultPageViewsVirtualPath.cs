namespace Selvivik.TellMeMore.Web.Learning
{
    using System;

    /// <summary>
    /// The virtual path container of the general product contents.
    /// </summary>
    [Serializable]
    public struct DefaultPageViewsVirtualPath
    {
        /// <summary>
        /// Represents default content without level.
        /// </summary>
        public const string IdentifiedHomeWithoutLevel =
            "~/Objects/UserControls/SystemManagement/TMMEntry/IdentifiedHomeWithoutLevelUserControl.ascx";

        /// <summary>
        /// Represents default content with level.
        /// </summary>
        public const string IdentifiedHomeWithLevel =
            "~/Objects/UserControls/SystemManagement/TMMEntry/IdentifiedHomeWithLevelUserControl.ascx";

        /// <summary>
        /// Represents licence key entry dialogue for new levels.
        /// </summary>
        public const string LicenceKeyForNewLevels =
            "~/Objects/UserControls/SystemManagement/TMMEntry/LicenceKeyForNewLevelsUserControl.ascx";
        
        /// <summary>
        /// Represents level declation dialogue need user to select level by list.
        /// </summary>
        public const string LevelDeclarationNeedActivationByList =
            "~/Objects/UserControls/SystemManagement/TMMEntry/LevelDeclarationNeedActivationByListUserControl.ascx";

        /// <summary>
        /// Represents level declation dialogue need user to select level by test.
        /// </summary>
        public const string LevelDeclarationNeedActivationByTest =
            "~/Objects/UserControls/SystemManagement/TMMEntry/LevelDeclarationNeedActivationByTestUserControl.ascx";

        #region Methods

        /// <summary>
        /// Gets the virtual path by the specied the page index.
        /// </summary>
        /// <param name="pageIndex">The personal home default page index.</param>
        /// <returns>The virtual path of the control.</returns>
        public static string GetVirtualPath(string pageIndex)
        {
            // Index codes are two-digit strings. "01" and "03" share the view without level. An
            // unknown or null index falls back to the view with level.
            switch (pageIndex)
            {
                case "01":
                    return IdentifiedHomeWithoutLevel;

                case "02":
                    return IdentifiedHomeWithLevel;

                case "03":
                    return IdentifiedHomeWithoutLevel;

                case "04":
                    return LevelDeclarationNeedActivationByList;

                case "05":
                    return LevelDeclarationNeedActivationByTest;
            }

            return IdentifiedHomeWithLevel;
        }
        #endregion
    }
}
