namespace Selvivik.LanguageRules
{
    /// <summary>
    /// How a situation reacts when encountering a "free" piece of punctuation.
    /// </summary>
    internal enum SpaceCondition
    {
        /// <summary>
        /// 'Do not touch' means that the generator does not behave differently for having or
        /// lacking a space adjacent to this particular piece.
        /// </summary>
        DoNotTouch,

        /// <summary>
        /// A space is enforced next to the punctuation.
        /// </summary>
        Yes,

        /// <summary>
        /// A space will not be present next to the punctuation.
        /// </summary>
        No,

        /// <summary>
        /// The space will be present, unless there is other punctuation following it.
        /// </summary>
        YesUnlessFollowedByOtherPunctuation,

        /// <summary>
        /// No space will be present, unless the punctuation comes before a comma.
        /// </summary>
        NoUnlessBeforeComma
    }

    /// <summary>
    /// A "single" punctuation is a punctuation that does not pair with another.
    /// </summary>
    internal struct SinglePunctuationSpacingRule
    {
        /// <summary>
        /// Immutable value type: the fields are set only in the constructor and exposed read-only.
        /// A default instance has DoNotTouch on both sides, because that is the first enum member.
        /// </summary>
        private SpaceCondition _spaceBefore;
        private SpaceCondition _spaceAfter;
        public SpaceCondition SpaceBefore { get { return _spaceBefore; } }
        public SpaceCondition SpaceAfter { get { return _spaceAfter; } }

        /// <summary>
        /// The first argument is the condition for the space before the mark and the second is for
        /// the space after it. The argument order matters because the two parameters have the same
        /// type.
        /// </summary>
        public SinglePunctuationSpacingRule(SpaceCondition spaceBefore, SpaceCondition spaceAfter)
        {
            _spaceBefore = spaceBefore;
            _spaceAfter = spaceAfter;
        }
    }
}
