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
        Begin,
        CasualTranscription,
        CourseLanguage,
        End,
        FormattedBeginning,
        FormattedEnd,
        Grapheme,
        HiddenTranscription,
        Informal,
        IntelliTranscription,
        Intonation,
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
        NonceSphontics,
        OralForm,
        POSTranscription,
        Phonetic,
        PhoneticCopy,
        PhoneticLong,
        PhoneticOrthographic,
        PhoneticPronunciation,
        PhoneticShort,
        PhoneticsSapi,
        PronunciationKeyboard,
        Raw,
        Romanisation,
        Solution,
        SpontaneousTranscription,
        Standard,
        StringForGrouping,
        Syllabic,
        Syllabification,
        Target,
        Tight,
        TightRomanized,
        ToneLanguages,
        WordSplit,
        ZenPhon,
        printed,
        // The sentence's own text, which the content readers write as Readable (and Normal, or Written: the words and
        // parts of a fill-in-the-blanks or word-order sentence; WritingText, Sentence: of a right-word or word-order one;
        // NoTranscription: the parts and boxes of a words-and-functions text; read as Basic, its solutions as WrittenUp, by the text transformation) and the activities and
        // pages read as Default, Normal, Neutral, ActivityLanguage, GlobalText, Main, Synthetic,
        // Text, NoPOSTranscription or Content (the mystery phrase), phonemic (the riddle), Reference (a map's city),
        // Undefined (the expression dialogue), Transcription (the expression dialogue with recognition) or Model (the mixed
        // words' list): one transcription under several names.
        // The library's grammar categories and points are written as Latin, the cultural cards as Normal; their menus read
        // PhoneticRoman (the first category Orthographic), the cultural cards' pages WorldTransliteration; the grammar
        // link's titles are written as None and read as HtmlText, the words and themes' words and boxes written as JED;
        // the grammar titles in the course language and a phoneme's word are read as IPA; a glossary word is written as IpaTeaching;
        // a contextual form's and its neutral form's writing as Textual, WritingText or WrittenForm.
        Readable = Default, Normal = Default, Neutral = Default, ActivityLanguage = Default, GlobalText = Default,
        Main = Default, Synthetic = Default, Text = Default,
        NoPOSTranscription = Default, Content = Default, Reference = Default, Latin = Default, PhoneticRoman = Default,
        WorldTransliteration = Default, Orthographic = Default, None = Default, HtmlText = Default,
        JED = Default, Written = Default, Undefined = Default, Transcription = Default, Model = Default, IPA = Default,
        IpaTeaching = Default, Textual = Default, WritingText = Default, WrittenForm = Default, Sentence = Default,
        NoTranscription = Default, Basic = Default, WrittenUp = Default, phonemic = Default,
        // The recognition transcription, which the content readers write as Reco and the expression dialogue's vocabulary
        // reads as Pronunciation.
        Pronunciation = Reco,
        // The crosswords translation's clue for a pupil in immersion: the word's text in the interface (dubbed) language,
        // which is then the course language.
        Dubbed = Default,
        // The word order's question text (the slot GetSentenceHtml reads) and its first and last words' forms.
        Original = Default, Modified = Begin, MonoReset = End
    }
}
