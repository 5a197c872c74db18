namespace Selvivik.TellMeMore.Web.Learning 
{
	public enum ToolbarButtonType
	{
		/// <summary>
		/// Each member identifies one toolbar button type.
		/// </summary>
		Script,
		Translation,
		PedagogicalTools,
		VideoSupport,
		// Names that the compiled activity controls (ASP.*) give to the toolbar's buttons (the toolbar has only
		// the four above, Toolbar.ascx): the help-type name, or the first of a pair, is the pedagogical-tools
		// ("help") button, its partner the translation button (the toolbar drops translation itself where the
		// activity allows none).
		Help = PedagogicalTools, GetHelp = PedagogicalTools, Exercise = PedagogicalTools, Repeat = PedagogicalTools,
		ReplaySmall = PedagogicalTools, FreePlayBtn = PedagogicalTools, Prev = PedagogicalTools, Restart = PedagogicalTools,
		EndSubActivity = PedagogicalTools,
		Options = Translation, Settings = Translation, Validation = Translation, Exit = Translation, ExposeSettings = Translation,
		ChangeAppPreferences = Translation, Pause = Translation, NextSmall = Translation, Until = Translation, NextBtn = Translation,
		Sound = Translation, Solution = Translation, EndActivity = Translation
	}
}
