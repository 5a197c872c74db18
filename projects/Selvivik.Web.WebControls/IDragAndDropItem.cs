/*
 * Contract for a draggable item that carries its client id, starting container, display text,
 * state and both its initial and current indexes.
 */
namespace Selvivik.Web.WebControls
{
	public interface IDragAndDropItem
	{
		 string ItemClientId { get; }
		 string InitialContainerClientId { get; set; }
		 string ExtenderId { get; set;}
		 string Text {get; set;}
		 int State { get; set;}
		 int InitialIndex { get; set;}
		 int CurrentIndex { get; set;}
	}
}
