namespace Selvivik.LanguageRules
{
	/// <summary>
    /// PairedPunctuation are for instance "(", ")"
    /// One PairedPunctuationSpacingRule stores the needed spacing
    /// to apply before and after an opening character and a closing character.
    /// </summary>
	internal struct PairedPunctuationSpacingRule
	{
		private SpaceCondition _spaceBeforeOpening;	// Space before the opening (")
		private SpaceCondition _spaceAfterOpening;	// Space after the opening (")
		private SpaceCondition _spaceBeforeClosing;	// Space before the closing (")
		private SpaceCondition _spaceAfterClosing;	// Space after the closing (")

        public SpaceCondition SpaceBeforeOpening
        {
            get{return _spaceBeforeOpening;}
        }

        public SpaceCondition SpaceAfterOpening
        {
            get{return _spaceAfterOpening;}
        }

        public SpaceCondition SpaceBeforeClosing
        {
            get{return _spaceBeforeClosing;}
        }

        public SpaceCondition SpaceAfterClosing
        {
            get{return _spaceAfterClosing;}
        }

        public PairedPunctuationSpacingRule(
            SpaceCondition spaceBeforeOpening, 
            SpaceCondition spaceAfterOpening, 
            SpaceCondition spaceBeforeClosing, 
            SpaceCondition spaceAfterClosing)
		{
			_spaceBeforeOpening = spaceBeforeOpening; 
			_spaceAfterOpening = spaceAfterOpening; 
			_spaceBeforeClosing = spaceBeforeClosing; 
			_spaceAfterClosing = spaceAfterClosing;
		}
	}

}
