using System;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Query string keys and page identifiers used to choose the default page view.
    /// </summary>
    [Serializable]
    public struct DefaultPageViewPathParameter
    {
        /// <summary>
        /// Query key of the type of view.
        /// </summary>
        public const string TypeOfViewQueryKey = "type";

        /// <summary>
        /// Query key of the page the user comes from.
        /// </summary>
        public const string TypeOfComingPage = "comeFrom";

        /// <summary>
        /// Query key of the e-mail address.
        /// </summary>
        public const string EmailAddress = "email";

        /// <summary>
        /// Query key of the test result.
        /// </summary>
        public const string TestResult = "score";

        /// <summary>
        /// Identified home page without level.
        /// </summary>
        public const string PageIdentifiedHomeWithoutLevel = "01";

        /// <summary>
        /// Identified home page with level.
        /// </summary>
        public const string PageIdentifiedHomeWithLevel = "02";

        /// <summary>
        /// Licence key for new levels page.
        /// </summary>
        public const string PageLicenceKeyForNewLevels = "03";

        /// <summary>
        /// Level declaration by list page.
        /// </summary>
        public const string PageLevelDeclarationByList = "04";

        /// <summary>
        /// Level declaration test page.
        /// </summary>
        public const string PageLevelDeclarationTest = "05";

        /// <summary>
        /// Retrieval of the activation key page.
        /// </summary>
        public const string PageRetrievalOfActivationKey = "10";

        /// <summary>
        /// Input of the activation key page.
        /// </summary>
        public const string PageInputOfTheActivationKey = "11";
    }
}
