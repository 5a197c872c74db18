using System;

namespace Selvivik.TellMeMore.BusinessData.Content.Global
{
    [Serializable]
    public enum TranscriptionType
    {
        /// <summary>
        /// Default is the zero value. Order sets the numeric values.
        /// </summary>
        Default,
        
        Reco,
        
        BeginningOfSentence,
        
        EndOfSentence,
        
        Romaji,
        
        Furigana,
        
        Pinyin,
        
        VowelizedArabic,
        
        PedagogicalArabic
    }
}
