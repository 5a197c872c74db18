using System;

using System.Web.UI.WebControls;


namespace Selvivik.Web.WebControls
{
	/// <summary>
	/// Summary description for IContainerTreeNodeTitleItem.
	/// </summary>
	public interface IContainerTreeNodeTitleItem
	{
		/// <summary>
		/// Identify the tree node and tree this title belongs to, plus its position.
		/// </summary>
		string NodeId { get; set;}
		string TreeId { get; set;}
		int Index { get; set;}
	}
}
