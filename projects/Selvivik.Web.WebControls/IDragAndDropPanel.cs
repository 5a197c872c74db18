/*
 * Contract for a drop container that holds a collection of draggable items under a group name and
 * can switch dragging, dropping and the whole behavior on or off.
 */
using System.Collections.ObjectModel;

namespace Selvivik.Web.WebControls
{
	/// <summary>
	/// Summary description for IDragAndDropPanel.
	/// </summary>
	public interface IDragAndDropPanel
	{
		 string ContainerClientId { get; }
		 string ExtenderId { get; set;}
		 string GroupName { get; set;}

		 Collection<IDragAndDropItem> DragAndDropItems { get;}
		 bool BehaviorEnabled { get; set;}

		 bool AllowDrag { get; set;}
		 bool AllowDrop { get; set;}
	}
}
