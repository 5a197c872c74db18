using System;

#region Selvivik.EditorialContent.Exploitation.Enumerations
namespace Selvivik.EditorialContent.Exploitation.Enumerations
{
    /// <summary>
    /// Kinds of slices that mark up the text of a sentence.
    /// </summary>
    [Serializable]
    public enum SliceType
    {
        AIWordOrderGlossaryLink = 0,
        AIWordOrderLinkZone = 1,
        AIWordOrderPhon = 2,
        AIWordOrderPhoneticCopy = 3,
        AIWordOrderPhoneticLong = 4,
        AIWordOrderString = 5,
        AIWordOrderToneLanguage = 6,
        AIWordOrderWordZone = 7,
        AbbreviatedPhonetic = 8,
        Abbreviation = 9,
        ActivityLink = 10,
        AssessedPhoneticTranscription = 11,
        AssessedProsodicTranscription = 12,
        AudioSyncSlice = 13,
        Codeset = 14,
        DisplayContextualForm = 15,
        FromSyllabation = 16,
        GLOBAL_TRANSCRIPTION = 17,
        GLOSSARY_LINK = 18,
        GlossLink = 19,
        Glossarize = 20,
        Glossary = 21,
        GlossaryItem = 22,
        GlossaryLink = 23,
        GlossarySlice = 24,
        GrammaticalElement = 25,
        GrammaticalProperty = 26,
        HiddenTranscription = 27,
        Highlight = 28,
        Highlighting = 29,
        IPATranscription = 30,
        Intonation = 31,
        LIAISONS = 32,
        LINK = 33,
        Liaison = 34,
        LiaisonTranscription = 35,
        Link = 36,
        LinkSlice = 37,
        LinkToSomething = 38,
        MothersConversationPhonetic = 39,
        NonceSphontics = 40,
        PHONETIC_TRANSCRIPTION_ORTHOGRAPH = 41,
        PhoneticTranscription = 42,
        Pictogram = 43,
        RecoTranscription = 44,
        Reconnaissance = 45,
        RegularTranscription = 46,
        RomanCursiveBold = 47,
        RomanItaCurBold = 48,
        Romanisation = 49,
        SENTENCE_WORD_ZONE = 50,
        SYLLABIC_TRANSCRIPTION = 51,
        Syllabification = 52,
        TRANSCRIPTION = 53,
        ToneLanguages = 54,
        Transcription = 55,
        TranscriptionLoose = 56,
        TranscriptionLooseRom = 57,
        TranscriptionTight = 58,
        TranscriptionTightRom = 59,
        UserPhonException = 60,
        Video = 61,
        WORD_DECOMPOSITION = 62,
        WordZone = 63,
        X_SampaTranscription = 64
    }
}
#endregion
