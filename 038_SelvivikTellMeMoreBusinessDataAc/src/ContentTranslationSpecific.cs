using System;

namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    /// <summary>
    /// Offline support content specific to the translation of a content.
    /// </summary>
    public static class ContentTranslationSpecific
    {
        /// <summary>
        /// Offline support content item: the translation settings. Named as a data type by
        /// <see cref="BpOfflineSupportContentWriterAttribute"/>.
        /// </summary>
        [Serializable]
        public class Settings
        {
        }
    }
}
