namespace Selvivik.Web.WebControls
{
	/// <summary>
	/// Summary description for MessageType.
	/// </summary>
	public enum MessageType
	{
		/// <summary>
		/// Severity levels, ordered from least to most serious.
		/// </summary>
		Inform,
		Warn,
		Error
	}
}
