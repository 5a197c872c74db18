/*
 * Holds four SpaceCondition values for a character that opens and closes a span: before and after
 * its opening occurrence, and before and after its closing one. Only the constructor sets the
 * values. A default instance reads DoNotTouch everywhere, because that is the enum's zero value.
 */
namespace Selvivik.LanguageRules
{
    /// <summary>
    /// A rule that modifies the effect of a piece of punctuation, based on its position
    /// in a sentence.
    /// </summary>
    internal struct PairedPunctuationSpacingRule
    {
        private SpaceCondition _spaceBeforeFirst;
        private SpaceCondition _spaceAfterFirst;
        private SpaceCondition _spaceBeforeSecond;
        private SpaceCondition _spaceAfterSecond;

        public SpaceCondition SpaceBeforeFirst { get { return _spaceBeforeFirst; } }
        public SpaceCondition SpaceAfterFirst { get { return _spaceAfterFirst; } }
        public SpaceCondition SpaceBeforeSecond { get { return _spaceBeforeSecond; } }
        public SpaceCondition SpaceAfterSecond { get { return _spaceAfterSecond; } }

        /// <summary>
        /// Parameters run in property order: opening before, opening after, closing before, closing
        /// after.
        /// </summary>
        public PairedPunctuationSpacingRule(SpaceCondition spaceBeforeFirst, SpaceCondition spaceAfterFirst,
            SpaceCondition spaceBeforeSecond, SpaceCondition spaceAfterSecond)
        {
            _spaceBeforeFirst = spaceBeforeFirst;
            _spaceAfterFirst = spaceAfterFirst;

            _spaceBeforeSecond = spaceBeforeSecond;
            _spaceAfterSecond = spaceAfterSecond;
        }
    }
}
