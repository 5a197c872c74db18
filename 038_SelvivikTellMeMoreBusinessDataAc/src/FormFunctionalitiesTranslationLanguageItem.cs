using System;

namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    /// <summary>
    /// Offline support content item: the form functionalities of a sentence in the translation language. Named as a data type by <see cref="BpOfflineSupportContentWriterAttribute"/>.
    /// </summary>
    [Serializable]
    public class FormFunctionalitiesTranslationLanguageItem
    {
    }
}
