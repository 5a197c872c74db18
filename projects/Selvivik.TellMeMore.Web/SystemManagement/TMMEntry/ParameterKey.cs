namespace Selvivik.TellMeMore.Web.SystemManagement.TMMEntry
{
	/// <summary>
	/// Keys used in QueryString.
	/// </summary>
	public struct ParameterKey
	{
		/// <summary>
		/// Query string key carrying the licence.
		/// </summary>
		public const string LicenseInRequest = "lic";
	}
}
