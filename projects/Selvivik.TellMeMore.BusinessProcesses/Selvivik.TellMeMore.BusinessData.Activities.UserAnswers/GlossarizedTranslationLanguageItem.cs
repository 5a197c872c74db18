using System;

namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    /// <summary>
    /// Offline support content item: the glossarized translation of a contextual form.
    /// </summary>
    [Serializable]
    public class GlossarizedTranslationLanguageItem
    {
    }
}
