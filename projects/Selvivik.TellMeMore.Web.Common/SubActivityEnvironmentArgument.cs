/*
 * Carries the values the sub-activity callback processor unpacks from the client's environment
 * array, on top of the base callback arguments that hold the host id and the processor state.
 */
using System;

using Selvivik.Web;

namespace Selvivik.TellMeMore.Web.Common
{
    /// <summary>
    /// This class is the environment arguments to be used for sub activity callback processor.
    /// </summary>
    [Serializable]
    public class SubActivityEnvironmentArgument : BasePageCallbackEnvironmentArgs
    {
        #region private field
        /// <summary>
        /// Tracking and activity ids default to empty strings, while user id and translation
        /// language stay null until assigned.
        /// </summary>
        private string _trackingId = string.Empty;
        private string _activityId = string.Empty;
        private string _userId;
        private string _translationLanguage;
        #endregion

        #region public property
        public string UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        public string TrackingId
        {
            get { return _trackingId; }
            set { _trackingId = value; }
        }

        public string ActivityId
        {
            get { return _activityId; }
            set { _activityId = value; }
        }

        public string TranslationLanguage
        {
            get { return _translationLanguage; }
            set { _translationLanguage = value; }
        }
        #endregion
    }
}
