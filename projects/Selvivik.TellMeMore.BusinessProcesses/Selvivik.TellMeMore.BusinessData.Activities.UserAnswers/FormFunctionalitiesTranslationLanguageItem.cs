using System;

namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    /// <summary>
    /// Offline support content item: the form functionalities of a sentence list in a translation
    /// language.
    /// </summary>
    [Serializable]
    public class FormFunctionalitiesTranslationLanguageItem
    {
    }
}
