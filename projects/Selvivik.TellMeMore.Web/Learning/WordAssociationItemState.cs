namespace Selvivik.TellMeMore.Web.Learning 
{
	/// <summary>
	/// Summary description for WordAssociationItemState.
	/// </summary>
	public enum WordAssociationItemState
	{
		/// <summary>
		/// it is the initial state while text is empty.
		/// </summary>
		Initial,
		/// <summary>
		/// it is the state which indicates that the text is not be checked.
		/// </summary>
		Dirty,
		/// <summary>
		/// it is the state while text is wrong
		/// </summary>
		Wrong,
		/// <summary>
		/// it is the state while text is correct
		/// </summary>
		Correct,
		/// <summary>
		/// it is the state which indicates that this activity are done. 
		/// </summary>
		Finished
	}
}
