/*
 * Contract for an input control that exposes read-only text, a settable untyped value with a data
 * type name, and a view mode.
 */
namespace Selvivik.Web.WebControls
{
	/// <summary>
	/// Summary description for IInputControl.
	/// </summary>
	public interface IInputControl
	{
		string Id { get; set;}
		string Text { get;}
		object Value {get;set;}
		string ValueDataType {get;set;}
		ViewMode ViewMode {get;set;}

		bool Visible {get;set;}
		bool Enabled {get;set;}
		bool Hidden {get;set;}
	}
}
