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
		VideoSupport
	}
}
