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
		// Button types that the compiled activity controls (ASP.*) name in their toolbars.
		Help, Options, Settings, Validation, Exit, GetHelp, ExposeSettings, ChangeAppPreferences, Exercise,
		Repeat, Pause, ReplaySmall, NextSmall, Prev, Until, FreePlayBtn, NextBtn
	}
}
