/*
 * Internal contract for an on-screen keyboard: the characters it shows, the ids of its input and
 * positioning controls, a display mode, and flags for sharing, auto-hiding, highlighting and
 * closing, plus a row key limit and a layout choice.
 */
using System.Collections.ObjectModel;

namespace Selvivik.Web.WebControls
{
	/// <summary>
	/// This is SoftKeyboard's internal interface.
	/// </summary>
	internal interface ISoftKeyboard
	{
		Collection<char> Characters
		{
			get;
			set;
		}

		string InputControlId
		{
			get;
			set;
		}

		string PositionControlId
		{
			get;
			set;
		}

		DisplayMode DisplayMode
		{
			get;
			set;
		}

		bool ShareKeyboard
		{
			get;
			set;
		}

		bool AutoHide
		{
			get;
			set;
		}

		bool AutoHighlight
		{
			get;
			set;
		}

		bool ShowCloseButton
		{
			get;
			set;
		}

		int MaxRowKeysCount
		{
			get;
			set;
		}

		bool IsAverageLayout
		{
			get;
			set;
		}
	}
}
