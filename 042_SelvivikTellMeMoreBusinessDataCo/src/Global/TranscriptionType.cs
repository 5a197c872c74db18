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
        IPA,
        Informal,
        IntelliTranscription,
        Intonation,
        IpaTeaching,
        JED,
        LanguageTone,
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
        NoTranscription,
        NonceSphontics,
        None,
        OralForm,
        Original,
        POSTranscription,
        Phonetic,
        PhoneticCopy,
        PhoneticLong,
        PhoneticOrthographic,
        PhoneticPronunciation,
        PhoneticShort,
        PhoneticsSapi,
        Pronunciation,
        PronunciationKeyboard,
        Raw,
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
        WritingText,
        Written,
        WrittenForm,
        WrittenUp,
        ZenPhon,
        phonemic,
        printed,
        // The sentence's own text, which the content readers write as Readable (and Normal) and the activities and
        // pages read as Default, Normal, Neutral, ActivityLanguage, GlobalText, Main, Synthetic,
        // Text, NoPOSTranscription (the mystery phrase), Reference (a map's city) or, for a title or a card's name,
        // PhoneticRoman (the menus), Orthographic or WorldTransliteration, and the grammar titles, which the grammar
        // reader writes as Latin and the grammar links read as HtmlText: one transcription under several names.
        Readable = Default, Normal = Default, Neutral = Default, ActivityLanguage = Default, GlobalText = Default,
        Main = Default, Synthetic = Default, Text = Default,
        NoPOSTranscription = Default, Reference = Default,
        PhoneticRoman = Default, Orthographic = Default, WorldTransliteration = Default, Latin = Default, HtmlText = Default
    }
}
