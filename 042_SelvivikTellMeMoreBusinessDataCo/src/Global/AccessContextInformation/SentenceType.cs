using System.Runtime.Serialization;
using System;

namespace Selvivik.TellMeMore.BusinessData.Content.Global.AccessContextInformation
{
    /// <summary>
    /// Part of a cultural card a sentence belongs to, used to build the sentence id.
    /// </summary>
    [Serializable]
    public enum SentenceType
    {
        Title,
        Introduction,
        DetailedText,
        TipText,
        Keyword,
    }
}
