namespace Selvivik.TellMeMore.Web.Learning 
{
	/// <summary>
	/// Summary description for FillInTheBlanksPanelState.
	/// </summary>
	public enum FillInTheBlanksPanelState
	{
		/// <summary>
		/// this is the initial state while only initial text items are shown in the source address.
		/// </summary>
		SourceInitial,
		/// <summary>
		/// this is the initial state while only inital text items are shown in the destnation.
		/// </summary>
		DestInitial,
		/// <summary>
		/// this is the default state while both the two lists are shown.
		/// </summary>
		SourceDirty,
		/// <summary>
		/// this is the state while both the two lists are shown and AnswerGrid has more than one row.
		/// </summary>
		DestDirty
	}
}
