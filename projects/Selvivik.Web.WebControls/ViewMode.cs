namespace Selvivik.Web.WebControls
{
	/// <summary>
	/// Summary description for ViewMode.
	/// </summary>
	public enum ViewMode
	{
		/// <summary>
		/// Whether an input shows a value, takes a new one or edits an existing one.
		/// </summary>
		Browse,
		Insert,
		Update
	}
}
