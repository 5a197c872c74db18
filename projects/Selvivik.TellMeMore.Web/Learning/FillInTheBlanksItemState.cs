namespace Selvivik.TellMeMore.Web.Learning 
{
	/// <summary>
	/// Summary description for FillInTheBlanksItemState.
	/// </summary>
	public enum FillInTheBlanksItemState
	{
		/// <summary>
		/// this is the state while text is empty.
		/// </summary>
		Initial,
		/// <summary>
		/// this is the state while text is wrong.
		/// </summary>
		Wrong,
		/// <summary>
		/// this is the state while text is correct.
		/// </summary>
		Correct,
		/// <summary>
		/// this state is showing all the blanks are completed
		/// </summary>
		Finished
	}
}
