namespace Infragistics.WebUI.WebControls.Buttons
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Web.UI;
    using Infragistics.WebUI.Shared;
    using Infragistics.WebUI.Design;


    /// <summary>
    /// Holds the client side event handler settings of the button
    /// </summary>
    
    public class ButtonClientSideEvents :IStateManager
    {
		#region Constants
		/// <summary>
		/// Each one-letter key names a slot in the persisted view state, so keys must stay unique
		/// and must not change, or values saved on an earlier request load into the wrong event.
		/// </summary>
		private const string InitializeID = "A";
		private const string ClickID = "B";
		private const string PaintID = "C";
		private const string KeyDownID = "D";
		private const string KeyUpID = "E";
		private const string BlurID = "F";
		private const string FocusID = "H";
		private const string MouseDownID = "G";
		private const string MouseUpID = "K";
		private const string MouseMoveID = "L";
		private const string MouseOutID = "M";
		private const string MouseOverID = "N";

		private const string	ClientSideEventEditor = "Infragistics.WebUI.Design.ClientSideEventEditor, "
			+ "Pelvalio.WebUI.Design.v8.3, Version=8.3.20083.1009, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
		#endregion // Constants
		
		#region Fields
		private bool		isTrackingViewState = false;
		private StateBag    viewState;
		#endregion // Fields
		
        #region constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public ButtonClientSideEvents() { } 
		
		/// <summary>
		/// Constructor for creating a new instance of the ClientSideEvents class
		/// </summary>
		/// <param name="isTrack">If true viewstate tracking begins</param>
		internal ButtonClientSideEvents( bool isTrack ) 
		{ 
			// Tracking starts at construction so that values set from here on are written to view
			// state on save.
			if ( isTrack ) 
			{
				((IStateManager)this).TrackViewState();
			}
		} 

        #endregion

        #region public properties

		/// <summary>
		/// Specifies the text for the button's initialize client side event
		/// </summary>
		[Editor( ClientSideEventEditor, typeof(UITypeEditor) )]
		[LocalizedDescription("LD_ClientSideEvents_Initialize")]
		[NotifyParentProperty( true )]
		[DefaultValue( "" )]
		[ClientSideEventArguments( "oButton" )]
		public string Initialize
		{
			get
			{
				object o = this.ViewState[InitializeID];

				// Unset keys and non-string values both read as an empty string, never null,
				// matching the DefaultValue of "".
				return ( o is string ) ? (string)o : String.Empty;
			}
			set
			{
				// Assigning null removes the entry from the bag, so the getter then returns an
				// empty string.
				this.ViewState[InitializeID] = value;
			}
		}

		/// <summary>
		/// Specifies the text for the button's click client side event
		/// </summary>
		[Editor( ClientSideEventEditor, typeof(UITypeEditor) )]
		[LocalizedDescription("LD_ClientSideEvents_Click")]
		[NotifyParentProperty( true )]
		[DefaultValue( "" )]
		[ClientSideEventArguments( "oButton, oEvent" )]
		public string Click
		{
			get
			{
				object o = this.ViewState[ClickID];

				return ( o is string ) ? (string)o : String.Empty;
			}
			set
			{
				this.ViewState[ClickID] = value;
			}
		}

		/// <summary>
		/// Specifies the text for the button's paint client side event
		/// </summary>
		[Editor( ClientSideEventEditor, typeof(UITypeEditor) )]
		[LocalizedDescription("LD_ClientSideEvents_Paint")]
		[NotifyParentProperty( true )]
		[DefaultValue( "" )]
		[ClientSideEventArguments( "oButton, oEvent" )]
		public string Paint
		{
			get
			{
				object o = this.ViewState[PaintID];

				return ( o is string ) ? (string)o : String.Empty;
			}
			set
			{
				this.ViewState[PaintID] = value;
			}
		}

		/// <summary>
		/// Specifies the text for the button's key down client side event
		/// </summary>
		[Editor( ClientSideEventEditor, typeof(UITypeEditor) )]
		[LocalizedDescription("LD_ClientSideEvents_KeyDown")]
		[NotifyParentProperty( true )]
		[DefaultValue( "" )]
		[ClientSideEventArguments( "oButton, oEvent" )]
		public string KeyDown
		{
			get
			{
				object o = this.ViewState[KeyDownID];

				return ( o is string ) ? (string)o : String.Empty;
			}
			set
			{
				this.ViewState[KeyDownID] = value;
			}
		}

		/// <summary>
		/// Specifies the text for the button's key up client side event
		/// </summary>
		[Editor( ClientSideEventEditor, typeof(UITypeEditor) )]
		[LocalizedDescription("LD_ClientSideEvents_KeyUp")]
		[NotifyParentProperty( true )]
		[DefaultValue( "" )]
		[ClientSideEventArguments( "oButton, oEvent" )]
		public string KeyUp
		{
			get
			{
				object o = this.ViewState[KeyUpID];

				return ( o is string ) ? (string)o : String.Empty;
			}
			set
			{
				this.ViewState[KeyUpID] = value;
			}
		}

		/// <summary>
		/// Specifies the text for the button's focus client side event
		/// </summary>
		[Editor( ClientSideEventEditor, typeof(UITypeEditor) )]
		[LocalizedDescription("LD_ClientSideEvents_Focus")]
		[NotifyParentProperty( true )]
		[DefaultValue( "" )]
		[ClientSideEventArguments( "oButton, oEvent" )]
		public string Focus
		{
			get
			{
				object o = this.ViewState[FocusID];

				return ( o is string ) ? (string)o : String.Empty;
			}
			set
			{
				this.ViewState[FocusID] = value;
			}
		}

		/// <summary>
		/// Specifies the text for the button's blur client side event
		/// </summary>
		[Editor( ClientSideEventEditor, typeof(UITypeEditor) )]
		[LocalizedDescription("LD_ClientSideEvents_Blur")]
		[NotifyParentProperty( true )]
		[DefaultValue( "" )]
		[ClientSideEventArguments( "oButton, oEvent" )]
		public string Blur
		{
			get
			{
				object o = this.ViewState[BlurID];

				return ( o is string ) ? (string)o : String.Empty;
			}
			set
			{
				this.ViewState[BlurID] = value;
			}
		}
		/// <summary>
		/// Specifies the text for the button's mouse down client side event
		/// </summary>
		[Editor( ClientSideEventEditor, typeof(UITypeEditor) )]
		[LocalizedDescription("LD_ClientSideEvents_MouseDown")]
		[NotifyParentProperty( true )]
		[DefaultValue( "" )]
		[ClientSideEventArguments( "oButton, oEvent" )]
		public string MouseDown
		{
			get
			{
				object o = this.ViewState[MouseDownID];

				return ( o is string ) ? (string)o : String.Empty;
			}
			set
			{
				this.ViewState[MouseDownID] = value;
			}
		}

		/// <summary>
		/// Specifies the text for the button's mouse up client side event
		/// </summary>
		[Editor( ClientSideEventEditor, typeof(UITypeEditor) )]
		[LocalizedDescription("LD_ClientSideEvents_MouseUp")]
		[NotifyParentProperty( true )]
		[DefaultValue( "" )]
		[ClientSideEventArguments( "oButton, oEvent" )]
		public string MouseUp
		{
			get
			{
				object o = this.ViewState[MouseUpID];

				return ( o is string ) ? (string)o : String.Empty;
			}
			set
			{
				this.ViewState[MouseUpID] = value;
			}
		}

		/// <summary>
		/// Specifies the text for the button's mouse move client side event
		/// </summary>
		[Editor( ClientSideEventEditor, typeof(UITypeEditor) )]
		[LocalizedDescription("LD_ClientSideEvents_MouseMove")]
		[NotifyParentProperty( true )]
		[DefaultValue( "" )]
		[ClientSideEventArguments( "oButton, oEvent" )]
		public string MouseMove
		{
			get
			{
				object o = this.ViewState[MouseMoveID];

				return ( o is string ) ? (string)o : String.Empty;
			}
			set
			{
				this.ViewState[MouseMoveID] = value;
			}
		}

		/// <summary>
		/// Specifies the text for the button's mouse out client side event
		/// </summary>
		[Editor( ClientSideEventEditor, typeof(UITypeEditor) )]
		[LocalizedDescription("LD_ClientSideEvents_MouseOut")]
		[NotifyParentProperty( true )]
		[DefaultValue( "" )]
		[ClientSideEventArguments( "oButton, oEvent" )]
		public string MouseOut
		{
			get
			{
				object o = this.ViewState[MouseOutID];

				return ( o is string ) ? (string)o : String.Empty;
			}
			set
			{
				this.ViewState[MouseOutID] = value;
			}
		}

		/// <summary>
		/// Specifies the text for the button's mouse over client side event
		/// </summary>
		[Editor( ClientSideEventEditor, typeof(UITypeEditor) )]
		[LocalizedDescription("LD_ClientSideEvents_MouseOver")]
		[NotifyParentProperty( true )]
		[DefaultValue( "" )]
		[ClientSideEventArguments( "oButton, oEvent" )]
		public string MouseOver
		{
			get
			{
				object o = this.ViewState[MouseOverID];

				return ( o is string ) ? (string)o : String.Empty;
			}
			set
			{
				this.ViewState[MouseOverID] = value;
			}
		}
		#endregion

		#region public methods
		/// <summary>
		/// Gets a string representation of this object.
		/// </summary>
		/// <returns>A descriptive string representing this object.</returns>
		public override string ToString()
		{
			// Empty when no handler is set, so the designer shows no summary text.
			string s = String.Empty;

			if ( this.HasData() ) 
			{
				// Guard against resource manifest
				try 
				{ 
					s = SR.GetString("Button_ToString_HasData"); 
				} 
				catch( System.Resources.MissingManifestResourceException ) { }
				
			}

			return s;
		}

		/// <summary>
		/// Resets this object to its default settings.
		/// </summary> 
		public void Reset() 
		{ 
			// Clearing keeps the bag and its tracking state; afterwards IsDataPossible is false
			// because the count is zero.
			if ( null != this.viewState ) 
			{
				this.viewState.Clear();
			}
		}
		#endregion

		#region internal methods

		internal bool HasData()
		{
			// The early check keeps HasData from allocating a bag on an instance that never had
			// one.
			return ( !IsDataPossible(this) ) ? false :
				(  this.Initialize.Length > 0
				|| this.Click.Length > 0
				|| this.Blur.Length > 0
				|| this.Focus.Length > 0
				|| this.KeyDown.Length > 0
				|| this.KeyUp.Length > 0
				|| this.MouseDown.Length > 0
				|| this.MouseMove.Length > 0
				|| this.MouseOut.Length > 0
				|| this.MouseUp.Length > 0
				|| this.MouseOver.Length > 0
				|| this.Paint.Length > 0 );
		}

		/// <summary>
		/// Copies all settings from one instance to another.
		/// </summary>
		public void Copy( ButtonClientSideEvents evts )
		{
			// When the source is null or holds no stored values, this instance is left as it is
			// rather than cleared, so earlier settings survive such a copy.
			if(!IsDataPossible(evts))
				return;
			
			// copy the properties
			this.Initialize = evts.Initialize;
			// Every event property must be listed here and in HasData; a new event left out of
			// either is not copied or not detected.
			this.Click		= evts.Click;   
			this.KeyUp      = evts.KeyUp;      
			this.KeyDown    = evts.KeyDown;   
			this.Blur       = evts.Blur;         
			this.Focus      = evts.Focus;
			this.MouseDown  = evts.MouseDown;  
			this.MouseMove  = evts.MouseMove;
			this.MouseOut   = evts.MouseOut;
			this.MouseUp    = evts.MouseUp;
			this.MouseOver  = evts.MouseOver; 
			this.Paint      = evts.Paint;
		}
		internal static bool IsDataPossible(ButtonClientSideEvents evts)
		{
			// A null or empty bag means no handler can be set, which lets callers skip reading
			// properties that would otherwise create a bag through the ViewState getter.
			return evts != null && evts.viewState != null && evts.viewState.Count > 0;
		}
		#endregion
		#region IStateManager Members

		internal StateBag ViewState
		{
			get
			{
				if (null == this.viewState)
				{
					// The bag is created lazily and is case-sensitive, so the one-letter keys must
					// match in case.
					this.viewState = new StateBag(false);

					// Tracking may have started before the bag existed; it is switched on here so
					// that later writes are marked dirty and saved.
					if (this.isTrackingViewState)
					{
						((IStateManager)this.viewState).TrackViewState();
					}
				}

				return this.viewState;
			}
		}
		bool IStateManager.IsTrackingViewState
		{
			get
			{
				return this.isTrackingViewState;
			}
		}

		/// <summary>
		/// Reading through the property creates the bag if needed, so loading works on a fresh
		/// instance.
		/// </summary>
		void IStateManager.LoadViewState(object savedState)
		{
			((IStateManager)this.ViewState).LoadViewState(savedState);
		}

		object IStateManager.SaveViewState()
		{
			// An instance that never stored a value saves null, adding nothing to the page state.
			return (this.viewState != null) ? ((IStateManager)this.viewState).SaveViewState() : null;
		}

		void IStateManager.TrackViewState()
		{
			// Repeated calls have no further effect.
			if (this.isTrackingViewState)
				return;

			this.isTrackingViewState = true;

			// With no bag yet, only the flag is set and the getter starts tracking when the bag is
			// created.
			if (this.viewState != null)
			{
				((IStateManager)this.viewState).TrackViewState();
			}
		}

		#endregion
	}
}
