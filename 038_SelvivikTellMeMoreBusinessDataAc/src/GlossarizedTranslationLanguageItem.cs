using System;

namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    /// <summary>
    /// Offline support content item: the glossarized translation of a sentence. Named as a data type by <see cref="BpOfflineSupportContentWriterAttribute"/>.
    /// </summary>
    [Serializable]
    public class GlossarizedTranslationLanguageItem
    {
    }
}
