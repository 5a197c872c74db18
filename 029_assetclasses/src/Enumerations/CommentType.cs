using System;

#region Selvivik.EditorialContent.Exploitation.Enumerations
namespace Selvivik.EditorialContent.Exploitation.Enumerations
{
    /// <summary>
    /// Kinds of comments attached to a glossary form.
    /// </summary>
    [Serializable]
    public enum CommentType
    {
        Account = 0,
        AlwaysForbidden = 1,
        COMMENT_CULTURE = 2,
        COMMENT_EXPLANATION = 3,
        COMMENT_GRAMMAR = 4,
        COMMENT_ORIENTATION = 5,
        COMMENT_REGISTER = 6,
        COMMENT_USEFULNESS = 7,
        CaseSensitive = 8,
        Comment = 9,
        Contact = 10,
        Cultural = 11,
        Culture = 12,
        Definition = 13,
        Error = 14,
        Example = 15,
        ExplanationNeutralGenericTerm = 16,
        ExplanationNeutralPresentative = 17,
        ExplanationNeutralVariation = 18,
        ForbiddenInThisSentenceOnly = 19,
        General = 20,
        Grammar = 21,
        Literal = 22,
        MainComment = 23,
        Meaning = 24,
        Miscellaneous = 25,
        Mnemonic = 26,
        Need = 27,
        Note = 28,
        Nuance = 29,
        Origin = 30,
        Pronunciation = 31,
        QuizTip = 32,
        Reference = 33,
        Register = 34,
        Remark = 35,
        Reminder = 36,
        Small = 37,
        Tip = 38,
        Translation = 39,
        TypicalUsers = 40,
        Usage = 41,
        UsageConditions = 42,
        UserMessage = 43,
        Using = 44,
        Warning = 45
    }
}
#endregion
