namespace Selvivik.TellMeMore.Web.Learning
{
    using System;
    using Selvivik.TellMeMore.Web.SystemManagement;

    /// <summary>
    /// The entity class used as parameter to start the personal home page.
    /// </summary>
    [Serializable]
    public class StartPersonalHomePageParameter
    {
        /// <summary>
        /// Gets or sets the page index.
        /// </summary>
        /// <value>The page index.</value>
        public string PageIndex { get; set; }

        /// <summary>
        /// Gets or sets the index of the previous page of current page.
        /// </summary>
        /// <value>The index of the current page.</value>
        public string PreviousPage { get; set; }

        /// <summary>
        /// Gets or sets the email address.
        /// </summary>
        /// <value>The email address.</value>
        public string EmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the test result score.
        /// </summary>
        /// <value>The test result score.</value>
        public float TestResultScore { get; set; }
    }
}
