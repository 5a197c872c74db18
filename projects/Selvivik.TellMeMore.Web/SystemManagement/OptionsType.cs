namespace Selvivik.TellMeMore.Web.SystemManagement 
{
	/// <summary>
	/// Summary description for OptionsType.
	/// </summary>
	public enum  OptionsType
	{
		/// <summary>
		/// Option identifiers. Insert new members at the end if the integer values are stored.
		/// </summary>
		SpeechReco,
		Rules,
		Chronometer,
		InterfaceLanguage,
		BackgoundMusic,
		UserName,
		PersonalInfo,
		TunnelMode
	}
}
