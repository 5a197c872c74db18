using System;

namespace Selvivik.TellMeMore.Web.Learning
{
	/// <summary>
	/// Marked serializable so the state can be kept in view state or session between postbacks.
	/// </summary>
	[Serializable]
	public enum DictationTextBoxStateType
	{
		/// <summary>
		/// initial state
		/// </summary>
		Initial,
		/// <summary>
		/// current word is not blank and is not be checked
		/// </summary>
		Dirty,
		/// <summary>
		/// current word is wrong
		/// </summary>
		Wrong,
		/// <summary>
		/// current word is correct
		/// </summary>
		Correct,
		/// <summary>
		/// current dictation is finished,its state is kept while abandon.
		/// </summary>
		Finished
	}
}
