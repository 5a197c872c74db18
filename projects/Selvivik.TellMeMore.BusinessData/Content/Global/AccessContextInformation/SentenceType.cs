using System.Runtime.Serialization;
using System;

namespace Selvivik.TellMeMore.BusinessData.Content.Global.AccessContextInformation
{
    /// <summary>
    /// Part of a cultural card a sentence belongs to, used to build the sentence id: its first character is the
    /// part's code (CulturalCards.GetSentenceFromId compares it with (char)SentenceType).
    /// </summary>
    [Serializable]
    public enum SentenceType
    {
        Title = 'T',
        Introduction = 'I',
        DetailedText = 'D',
        TipText = 'P',
        Keyword = 'K',
    }
}
