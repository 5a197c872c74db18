using System;

namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers.ContentTranslationSpecific
{
    /// <summary>
    /// Offline support content item: the settings specific to a content translation.
    /// </summary>
    [Serializable]
    public class Settings
    {
    }
}
