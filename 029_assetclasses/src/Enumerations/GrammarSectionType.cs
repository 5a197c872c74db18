using System;

#region Selvivik.EditorialContent.Exploitation.Enumerations
namespace Selvivik.EditorialContent.Exploitation.Enumerations
{
    /// <summary>
    /// Sections of the grammar.
    /// </summary>
    [Serializable]
    public enum GrammarSectionType
    {
        Adjectves = 0,
        Adverbs = 1,
        Culture = 2,
        Discourse = 3,
        FamilyGrammar = 4,
        MultimediaAndsSource = 5,
        Nouns = 6,
        PhraseGrammar = 7,
        Pronouns = 8,
        SentenceGrammar = 9,
        StudyMaterialandOverview = 10,
        Verbs = 11,
        VerbsConditionalAndSubjonctiveMoods = 12,
        VerbsImperativeAndInfinitiveMoods = 13,
        VerbsIndicativeMood = 14,
        VerbsParticiples = 15,
        Vocabulary = 16,
        WordGrammar = 17,
        Writing = 18,
        None = 19
    }
}
#endregion
