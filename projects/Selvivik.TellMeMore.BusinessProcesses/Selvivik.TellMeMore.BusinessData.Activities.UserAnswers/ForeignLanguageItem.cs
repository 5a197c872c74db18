using System;

namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    /// <summary>
    /// Offline support content item: the foreign-language part of a contextual form.
    /// </summary>
    [Serializable]
    public class ForeignLanguageItem
    {
    }
}
