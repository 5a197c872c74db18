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
        
        PedagogicalArabic,
        Abbreviations,
        Accessibility,
        AssessedPhoneticTranscription,
        AssessedProsodicTranscription,
        Basic,
        Begin,
        CasualTranscription,
        Content,
        CourseLanguage,
        Dubbed,
        End,
        FormattedBeginning,
        FormattedEnd,
        Grapheme,
        HiddenTranscription,
        HtmlText,
        IPA,
        Informal,
        IntelliTranscription,
        Intonation,
        IpaTeaching,
        JED,
        LanguageTone,
        Latin,
        Liaison,
        LiaisonTranscription,
        Liaisons,
        Loose,
        LooseRomanized,
        Manuscript_RomanCursiveBold,
        Manuscript_RomanCursiveRegular,
        Manuscript_RomanItalicCursiveBold,
        Manuscript_RomanRegular,
        Model,
        Modified,
        MonoReset,
        NoPOSTranscription,
        NoTranscription,
        NonceSphontics,
        None,
        OralForm,
        Original,
        Orthographic,
        POSTranscription,
        Phonetic,
        PhoneticCopy,
        PhoneticLong,
        PhoneticOrthographic,
        PhoneticPronunciation,
        PhoneticRoman,
        PhoneticShort,
        PhoneticsSapi,
        Pronunciation,
        PronunciationKeyboard,
        Raw,
        Reference,
        Romanisation,
        Sentence,
        Solution,
        SpontaneousTranscription,
        Standard,
        StringForGrouping,
        Syllabic,
        Syllabification,
        Target,
        Textual,
        Tight,
        TightRomanized,
        ToneLanguages,
        Transcription,
        Undefined,
        WordSplit,
        WorldTransliteration,
        WritingText,
        WrittenForm,
        WrittenUp,
        ZenPhon,
        phonemic,
        printed,
        // The sentence's own text, which the content readers write as Readable (and Normal, or Written: the words and
        // parts of a fill-in-the-blanks or word-order sentence) and the activities and
        // pages read as Default, Normal, Neutral, ActivityLanguage, GlobalText, Main, Synthetic or Text: one transcription under several names.
        Readable = Default, Normal = Default, Neutral = Default, ActivityLanguage = Default, GlobalText = Default,
        Main = Default, Synthetic = Default, Text = Default, Written = Default
    }
}
