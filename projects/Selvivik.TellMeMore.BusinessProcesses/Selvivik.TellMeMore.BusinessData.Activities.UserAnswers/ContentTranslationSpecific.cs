using System;

namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    /// <summary>
    /// Offline support content items specific to a content translation.
    /// </summary>
    public static class ContentTranslationSpecific
    {
        /// <summary>
        /// Offline support content item: the settings of a content translation.
        /// </summary>
        [Serializable]
        public class Settings
        {
        }
    }
}
