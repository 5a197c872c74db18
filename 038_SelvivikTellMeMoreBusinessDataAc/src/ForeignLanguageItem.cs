using System;

namespace Selvivik.TellMeMore.BusinessData.Activities.UserAnswers
{
    /// <summary>
    /// Offline support content item: a sentence in the foreign (learnt) language. Named as a data type by <see cref="BpOfflineSupportContentWriterAttribute"/>.
    /// </summary>
    [Serializable]
    public class ForeignLanguageItem
    {
    }
}
