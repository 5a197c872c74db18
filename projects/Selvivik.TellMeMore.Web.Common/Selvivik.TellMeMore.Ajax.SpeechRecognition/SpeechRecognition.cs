/*
 * Renders a speech-recognition widget as fixed HTML (a message box, a component body with record
 * and stop buttons, a status text area and a level meter, and a menu with tolerance and
 * manual/automatic submenus) and hands its settings to a SpeechRecognitionExtender child control.
 * Almost every public property passes straight through to that extender and calls
 * EnsureChildControls first, so the extender is built in CreateChildControls however early a
 * property is touched. At render time the markup reflects Threshold and ManualMode, and RecoMode
 * picks extra output: an ActiveX id, a rendered RecoServerCtrl, or hidden inputs. Client messages
 * come back through ASP.NET callbacks or postbacks as five ';'-separated fields, which are parsed
 * into SpeechRecognitionEventArgs and raised through the Changed event. OnLoad gives the extender
 * this control's UniqueID as its callback target, and OnPreRender queues four embedded client
 * scripts with the page's ScriptManager.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.ComponentModel;
using Selvivik.TellMeMore.Controls.WebComponents;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.BusinessProcesses.Product;
using Selvivik.TellMeMore.Types;
using static Selvivik.TellMeMore.Paths;

namespace Selvivik.TellMeMore.Ajax.SpeechRecognition
{
    /// <summary>
    /// A Panel that owns one extender and, outside design mode, one server control; it answers both
    /// script callbacks (ICallbackEventHandler) and full postbacks (IPostBackEventHandler) with the
    /// same five-field argument format.
    /// </summary>
    [ToolboxData("<{0}:SpeechRecognition runat=\"server\"></{0}:SpeechRecognition>")]
    [ParseChildren(false)]
    [NonVisualControl]
    [PersistChildren(true)]
    [Designer(typeof(SpeechRecognitionDesigner))]
    public class SpeechRecognition : Panel, ICallbackEventHandler, IPostBackEventHandler
    {
        #region fields

        /// <summary>
        /// Holds nearly all of the control's settings; the properties below keep no copy of their
        /// own, so the extender is the only place their values live. It is created in
        /// CreateChildControls and must only be read after EnsureChildControls.
        /// </summary>
        private SpeechRecognitionExtender _extender;
        /// <summary>
        /// Created only outside design mode; it is configured and rendered only in RenderContents
        /// when RecoMode is Server.
        /// </summary>
        private RecoServerCtrl _serverCtrl;


        /// <summary>
        /// Name of the last parsed event type, returned to the client by GetCallbackResult; it
        /// stays empty for a request whose argument was empty or did not have exactly five fields.
        /// </summary>
        private string _returnFromEvent = string.Empty;

        #endregion fields

        #region constructor

        /// <summary>
        /// Does nothing: the extender and server control are built lazily by CreateChildControls
        /// the first time a property, the ID setter, OnLoad or the page framework asks for the
        /// child controls.
        /// </summary>
        public SpeechRecognition()
        {
            
        }

        #endregion constructor

        #region public properties

        /// <summary>
        /// The attributes on this and the other properties are designer and binding metadata only;
        /// DefaultValue does not assign an initial value, so the real starting value is whatever a
        /// new SpeechRecognitionExtender holds. The vocabulary is also written,
        /// HTML-attribute-encoded, into the RecoWords hidden input when RecoMode is Dll.
        /// </summary>
        [Bindable(true, BindingDirection.TwoWay)]
        [Category("Behavior")]
        [DefaultValue("")]
        [Browsable(true)]
        [Description("Vocabulary")]
        public string Vocabulary
        {
            // Each accessor calls EnsureChildControls before touching _extender, so reading or
            // writing a property before the child controls exist builds them instead of failing on
            // a null field.
            get
            {
                EnsureChildControls();
                return _extender.Vocabulary;
            }
            set
            {
                EnsureChildControls();
                _extender.Vocabulary = value;
            }
        }
        /// <summary>
        /// Passed to the extender unchanged; nothing in this control reads it back.
        /// </summary>
        [DefaultValue("")]
        [Bindable(true, BindingDirection.TwoWay)]
        [Browsable(true)]
        [Category("Behavior")]
        [Description("VocabularyForSets")]
        public string VocabularyForSets
        {
            get
            {
                EnsureChildControls();
                return _extender.VocabularyForSets;
            }
            set
            {
                EnsureChildControls();
                _extender.VocabularyForSets = value;
            }
        }

        /// <summary>
        /// Besides the extender, the language number goes to the RecoServerCtrl in Server mode and,
        /// formatted with invariant culture, into the RecoLanguageId hidden input in Dll mode.
        /// </summary>
        [Bindable(true, BindingDirection.TwoWay)]
        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue(4)]
        [Description("LanguageID")]
        public int LanguageID
        {
            get
            {
                EnsureChildControls();
                return _extender.LanguageID;
            }
            set
            {
                EnsureChildControls();
                _extender.LanguageID = value;
            }
        }

        /// <summary>
        /// Pass-through to the extender; this control's rendering does not depend on it.
        /// </summary>
        [DefaultValue(true)]
        [Category("Behavior")]
        [Bindable(true, BindingDirection.TwoWay)]
        [Browsable(true)]
        [Description("UseTranscriptions")]
        public bool UseTranscriptions
        {
            get
            {
                EnsureChildControls();
                return _extender.UseTranscriptions;
            }
            set
            {
                EnsureChildControls();
                _extender.UseTranscriptions = value;
            }
        }

        /// <summary>
        /// Pass-through to the extender; this control's rendering does not depend on it.
        /// </summary>
        [Bindable(true, BindingDirection.TwoWay)]
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("PronunciationActivity")]
        [Browsable(true)]
        public bool PronunciationActivity
        {
            get
            {
                EnsureChildControls();
                return _extender.PronunciationActivity;
            }
            set
            {
                EnsureChildControls();
                _extender.PronunciationActivity = value;
            }
        }

        /// <summary>
        /// Pass-through to the extender; the message box markup in RenderContents is written
        /// whatever this value is.
        /// </summary>
        [Category("Behavior")]
        [Bindable(true, BindingDirection.TwoWay)]
        [Browsable(true)]
        [Description("DisplayMessages")]
        [DefaultValue(true)]
        public bool DisplayMessages
        {
            get
            {
                EnsureChildControls();
                return _extender.DisplayMessages;
            }
            set
            {
                EnsureChildControls();
                _extender.DisplayMessages = value;
            }
        }

        /// <summary>
        /// Compared at render time with RecoThreshold.Easy, Normal, Hard and VeryHard cast to int;
        /// the matching row of the tolerance submenu is drawn selected. A value equal to none of
        /// them leaves every tolerance row unselected.
        /// </summary>
        [DefaultValue(3)]
        [Category("Behavior")]
        [Description("Threshold")]
        [Browsable(true)]
        [Bindable(true, BindingDirection.TwoWay)]
        public int Threshold
        {
            get
            {
                EnsureChildControls();
                return _extender.Threshold;
            }
            set
            {
                EnsureChildControls();
                _extender.Threshold = value;
            }
        }

        /// <summary>
        /// Pass-through to the extender; this control's rendering does not depend on it.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("GenerateCurves")]
        [Bindable(true, BindingDirection.TwoWay)]
        public bool GenerateCurves
        {
            get
            {
                EnsureChildControls();
                return _extender.GenerateCurves;
            }
            set
            {
                EnsureChildControls();
                _extender.GenerateCurves = value;
            }
        }

        /// <summary>
        /// Chooses which nothing-recognized description goes into the message box and which
        /// functioning-mode row is drawn checked; because the two rows test true and false, exactly
        /// one of them is checked on every render.
        /// </summary>
        [Description("Manual Mode")]
        [Browsable(true)]
        [DefaultValue(false)]
        [Category("Behavior")]
        [Bindable(true, BindingDirection.TwoWay)]
        public bool ManualMode
        {
            get
            {
                EnsureChildControls();
                return _extender.ManualMode;
            }
            set
            {
                EnsureChildControls();
                _extender.ManualMode = value;
            }
        }

        /// <summary>
        /// Decides the extra markup at the end of RenderContents: ActiveX (only for browsers whose
        /// name contains "IE"), Server or Dll. Any other value, or ActiveX on a browser that does
        /// not match, adds nothing there.
        /// </summary>
        [Bindable(true, BindingDirection.TwoWay)]
        [Browsable(true)]
        [Category("Behavior")]
        [Description("Speech Recognition Mode")]
        [DefaultValue(RecoModes.NotSet)]
        public RecoModes RecoMode
        {
            get
            {
                EnsureChildControls();
                return _extender.RecoMode;
            }
            set
            {                
                EnsureChildControls();
                _extender.RecoMode = value;                
            }
        }

        /// <summary>
        /// Setting the ID also names the extender and points it at this control, so the ID must be
        /// set through this property for the extender to follow it.
        /// </summary>
        public override string ID
        {
            get
            {
                return base.ID;
            }

            set
            {
                // The base ID is stored first, then EnsureChildControls guarantees the extender
                // exists before it is renamed.
                base.ID = value;
                EnsureChildControls();
                // Example: ID "Reco1" gives the extender the id "Reco1_SpeechRecognitionExtender"
                // and TargetControlID "Reco1".
                _extender.ID = value + "_SpeechRecognitionExtender";
                _extender.TargetControlID = value;
                
            }
        }

        /// <summary>
        /// Read-only here; CreateChildControls sets it to "SpeechRecognitionBehavior1" on every new
        /// extender, and in Server mode the same value becomes the server control's AjaxId.
        /// </summary>
        [Description("BehaviorID")]
        [DefaultValue("SpeechRecognitionBehavior1")]
        [Category("Behavior")]
        [Browsable(true)]
        public string BehaviorID
        {
            get
            {
                EnsureChildControls();
                return _extender.BehaviorID;
            }
        }

        /// <summary>
        /// Pass-through to the extender; callbacks are handled by RaiseCallbackEvent whatever this
        /// value is.
        /// </summary>
        [Bindable(true, BindingDirection.TwoWay)]
        [Description("EnableCallback")]
        [Browsable(true)]
        [DefaultValue(false)]
        [Category("Behavior")]
        public bool EnableCallback
        {
            get
            {
                EnsureChildControls();
                return _extender.EnableCallback;
            }
            set
            {
                EnsureChildControls();
                _extender.EnableCallback = value;
            }
        }

        /// <summary>
        /// Pass-through to the extender; nothing in this control reads it back.
        /// </summary>
        [Bindable(true, BindingDirection.TwoWay)]
        [DefaultValue("")]
        [Browsable(true)]
        [Category("Behavior")]
        [Description("ActivityBehaviorId")]
        public string ActivityBehaviorId
        {
            get
            {
                EnsureChildControls();
                return _extender.ActivityBehaviorId;
            }
            set
            {
                EnsureChildControls();
                _extender.ActivityBehaviorId = value;
            }
        }

        #endregion public properties


        #region Owner Drawn Children

        /// Clears the child control collection before creating the controls.
        protected override void CreateChildControls()
        {
            // Emptying the collection first means a repeated call leaves one extender in Controls
            // rather than two.
            Controls.Clear();
            // A new extender starts from its own defaults, so any settings written to an earlier
            // instance are not carried over.
            _extender = new SpeechRecognitionExtender();
            _extender.BehaviorID = "SpeechRecognitionBehavior1";

            // In design mode the extender is only a settings holder and is not added to the page,
            // and _serverCtrl stays null; RenderContents returns before using either in that mode.
            if (!DesignMode)
            {
                // adding the SpeechRecognitionExtender server control to the current ASP.Net page so we can call it
                Controls.Add(_extender);

                _serverCtrl = new RecoServerCtrl();
            }
        }

        /// <summary>
        /// Writes the widget in this order: message box, component body, main menu, tolerance
        /// submenu, functioning-mode submenu, mode-specific output and finally the child controls.
        /// HtmlTextWriter applies attributes queued by AddAttribute to the next RenderBeginTag, so
        /// each AddAttribute must come before the tag it belongs to, and RenderEndTag closes the
        /// most recently opened tag, so every begin needs a matching end in the right place.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            // The designer gets only a labelled div; nothing below runs, including the extender
            // and server-control setup.
            if (DesignMode)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.Write("Speech Recognition Component");
                writer.RenderEndTag();
                return;
            }
            // Element ids here and below are literal strings, not built from ClientID, so every
            // instance of the control renders the same ids.
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoMessage");
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMessage");
            writer.AddAttribute(HtmlTextWriterAttribute.Style, "z-index:80;");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            // The message box is a three-row table whose corner and edge cells carry only CSS
            // classes; the top middle cell holds the close control and the centre cell holds the
            // icon, title and description.
            writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
            writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMessageTopLeft");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMessageTopMiddle");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMessageClose");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoMessageClose");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMessageCloseText");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            // Text comes from Localization by key, so the language follows whatever that lookup
            // resolves for the request.
            writer.Write(Localization.GetLocalizedString(RecoLocalizedString.CloseMessage));
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMessageTopRight");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMessageLeft");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMessageMiddle");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMessageIcon");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMessageTitle");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.Write(Localization.GetLocalizedString(RecoLocalizedString.NothingRecognizedMessageTitle));
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoMessageDescription");
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMessageDescription");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            // The description written into the markup follows ManualMode as it is at render time.
            if (ManualMode)
            {
                writer.Write(Localization.GetLocalizedString(RecoLocalizedString.NothingRecognizedMessageDescriptionManual));
            }
            else
            {
                writer.Write(Localization.GetLocalizedString(RecoLocalizedString.NothingRecognizedMessageDescriptionAutomatic));                
            }
            
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMessageRight");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMessageBottomLeft");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMessageBottomMiddle");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMessageBottomRight");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderEndTag();
           
            // Both descriptions are also handed to the extender, after the fixed markup and before
            // base.RenderContents renders the child controls at the end of this method, so the
            // extender carries both texts whichever mode is current.
            _extender.NothingRecognizedMessageManual = Localization.GetLocalizedString(RecoLocalizedString.NothingRecognizedMessageDescriptionManual);
            _extender.NothingRecognizedMessageAutomatic = Localization.GetLocalizedString(RecoLocalizedString.NothingRecognizedMessageDescriptionAutomatic);
            

            // Component body: a zero-size RecoPlayHistory div, top and middle-top strips, the
            // middle section with buttons, text and meter, then the middle-bottom and bottom
            // strips.
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoComponent");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoComponent");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.AddAttribute(HtmlTextWriterAttribute.Width, "0px");
            writer.AddAttribute(HtmlTextWriterAttribute.Height, "0px");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoPlayHistory");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoTop");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoTop");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMiddleTop");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoMiddleTop");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMiddle");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoMiddle");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoButtonsContainer");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoButtonsContainer");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            // The record and stop buttons, text container, level meter and bottom strip start with
            // Disabled or Hidden classes; nothing in this method ever writes their enabled
            // variants.
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoButtonRecordDisabled");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoButtonRecord");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoButtonStopDisabled");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoButtonStop");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoBeforeText");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoTextContainerDisabled");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoTextContainer");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            // The text area starts with the localized inactive-state message.
            writer.WriteLine(Localization.GetLocalizedString(RecoLocalizedString.InactiveState));
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoTriesTextContainer");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoTriesTextContainer");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoVuMeterContainer");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoVuMeterContainer");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoVuMeterHidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoVuMeter");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMiddleBottom");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoMiddleBottom");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoBottomDisabled");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoBottom");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();
            writer.RenderEndTag();
            // A fixed 4px spacer div separates the component body from the menu.
            writer.AddAttribute(HtmlTextWriterAttribute.Style, "height:4px;");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();
            // Main menu table: Tolerance and Functioning mode rows, a separator row, a Help row
            // with a link, and top and bottom edge rows.
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenu");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoMenu");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.AddAttribute(HtmlTextWriterAttribute.Style, "position:absolute; z-index:80;");
            writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
            writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuTopLeft");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuTopMiddle");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuTopRight");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuLeft");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoMenuTolerance");
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuMiddle");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuText");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.Write(Localization.GetLocalizedString(RecoLocalizedString.Tolerance));
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuArrow");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuRight");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuLeft");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuMiddle");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoMenuFunctioningMode");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuText");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.Write(Localization.GetLocalizedString(RecoLocalizedString.FunctioningMode));
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuArrow");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuRight");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuSepLeft");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuSepMiddle");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuSepRight");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuLeft");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuMiddle");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoMenuHelp");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuText");
            writer.AddAttribute(HtmlTextWriterAttribute.Style, "display:block;float:none;margin-left:0px;margin-right:0px;");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            // Target and rel are queued after the div was opened, so they land on the anchor
            // opened further down, together with its href and style.
            writer.AddAttribute(HtmlTextWriterAttribute.Target, "_blank");
            writer.AddAttribute(HtmlTextWriterAttribute.Rel, "pdf");
            // The help URL comes from the product documentation for the user's interface culture;
            // any exception while fetching the documentation or reading its
            // HelpOnSpeechRecognition entry falls back to "#", so rendering continues either way.
            try
            {
                ProductDocumentation bmDocumentation = BpProduct.Instance.GetProductDocumentation(UserContext.InterfaceCulture);
                writer.AddAttribute(HtmlTextWriterAttribute.Href, bmDocumentation.Url[DocumentationType.HelpOnSpeechRecognition]);
            }
            catch (Exception)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Style, "display:block;padding-left:10px;");
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            writer.Write(Localization.GetLocalizedString(RecoLocalizedString.Help));
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuRight");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuBottomLeft");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuBottomMiddle");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuBottomRight");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderEndTag();
            // Tolerance submenu. Each of its four rows repeats one pattern: when Threshold equals
            // that row's RecoThreshold value, the left, middle and right cells get the Selected
            // class variants and the check div is recoMenuCheckSelected; otherwise plain classes
            // and recoMenuCheckHidden. Example: Threshold equal to (int)RecoThreshold.Hard marks
            // only the RecoMenuToleranceHard row.
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoSubMenuTolerance");
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuTolerance");
            writer.AddAttribute(HtmlTextWriterAttribute.Style, "z-index:80;");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
            writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuTopLeft");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuTopMiddle");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuTopRight");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            // Threshold is read through the property each time, so every comparison goes back to
            // the extender; the value is not cached in a local.
            if (Threshold == (int)RecoThreshold.Easy)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuLeftSelected");
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuLeft");
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            if (Threshold == (int)RecoThreshold.Easy)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuMiddleSelected");
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuMiddle");
            }
            // The id is queued after the class, which only changes the attribute order in the
            // output, since both precede the tag.
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoMenuToleranceEasy");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            if (Threshold == (int)RecoThreshold.Easy)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuCheckSelected");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.RenderEndTag();
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuCheckHidden");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.RenderEndTag();
            }
                        
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuText");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.Write(Localization.GetLocalizedString(RecoLocalizedString.ToleranceEasy));
            writer.RenderEndTag();
            writer.RenderEndTag();
            if (Threshold == (int)RecoThreshold.Easy)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuRightSelected");
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuRight");
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.RenderEndTag();
            // Normal row, shown with the ToleranceStandard text and the RecoMenuToleranceStandard
            // id.
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            if (Threshold == (int)RecoThreshold.Normal)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuLeftSelected");
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuLeft");
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            if (Threshold == (int)RecoThreshold.Normal)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuMiddleSelected");
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuMiddle");
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoMenuToleranceStandard");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            if (Threshold == (int)RecoThreshold.Normal)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuCheckSelected");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.RenderEndTag();
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuCheckHidden");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.RenderEndTag();
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuText");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.Write(Localization.GetLocalizedString(RecoLocalizedString.ToleranceStandard));
            writer.RenderEndTag();
            writer.RenderEndTag();
            if (Threshold == (int)RecoThreshold.Normal)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuRightSelected");
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuRight");
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.RenderEndTag();
            // Hard row, same pattern with RecoThreshold.Hard.
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            if (Threshold == (int)RecoThreshold.Hard)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuLeftSelected");
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuLeft");
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            if (Threshold == (int)RecoThreshold.Hard)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuMiddleSelected");
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuMiddle");
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoMenuToleranceHard");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            if (Threshold == (int)RecoThreshold.Hard)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuCheckSelected");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.RenderEndTag();
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuCheckHidden");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.RenderEndTag();
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuText");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.Write(Localization.GetLocalizedString(RecoLocalizedString.ToleranceHard));
            writer.RenderEndTag();
            writer.RenderEndTag();
            if (Threshold == (int)RecoThreshold.Hard)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuRightSelected");
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuRight");
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.RenderEndTag();
            // VeryHard row, same pattern with RecoThreshold.VeryHard.
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            if (Threshold == (int)RecoThreshold.VeryHard)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuLeftSelected");
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuLeft");
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            if (Threshold == (int)RecoThreshold.VeryHard)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuMiddleSelected");
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuMiddle");
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoMenuToleranceVeryHard");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            if (Threshold == (int)RecoThreshold.VeryHard)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuCheckSelected");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.RenderEndTag();
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuCheckHidden");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.RenderEndTag();
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuText");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.Write(Localization.GetLocalizedString(RecoLocalizedString.ToleranceVeryHard));
            writer.RenderEndTag();
            writer.RenderEndTag();
            if (Threshold == (int)RecoThreshold.VeryHard)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuRightSelected");
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuRight");
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuBottomLeft");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuBottomMiddle");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuBottomRight");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderEndTag();
            // Functioning-mode submenu with two rows, manual then automatic, following the same
            // selected/plain class pattern as the tolerance rows but keyed on ManualMode.
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoSubMenuFunctioning");
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuFunctioningMode");
            writer.AddAttribute(HtmlTextWriterAttribute.Style, "z-index:80;");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
            writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
            writer.RenderBeginTag(HtmlTextWriterTag.Table);
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuTopLeft");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuTopMiddle");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuTopRight");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            // The manual row is drawn selected when ManualMode is true.
            if (ManualMode == true)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuLeftSelected");
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuLeft");
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoMenuManualMode");
            if (ManualMode == true)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuMiddleSelected");
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuMiddle");
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            if (ManualMode == true)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuCheckSelected");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.RenderEndTag();
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuCheckHidden");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.RenderEndTag();
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuText");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.Write(Localization.GetLocalizedString(RecoLocalizedString.ManualMode));
            writer.RenderEndTag();
            writer.RenderEndTag();
            if (ManualMode == true)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuRightSelected");
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuRight");
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            // The automatic row is the complement of the manual row, selected when ManualMode is
            // false.
            if (ManualMode == false)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuLeftSelected");
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuLeft");
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Id, "RecoMenuAutomaticMode");
            if (ManualMode == false)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuMiddleSelected");
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuMiddle");
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Td);

            if (ManualMode == false)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuCheckSelected");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.RenderEndTag();
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuCheckHidden");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.RenderEndTag();
            }
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuText");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.Write(Localization.GetLocalizedString(RecoLocalizedString.AutomaticMode));
            writer.RenderEndTag();
            writer.RenderEndTag();
            if (ManualMode == false)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuRightSelected");
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuRight");
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuBottomLeft");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuBottomMiddle");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "recoMenuBottomRight");
            writer.RenderBeginTag(HtmlTextWriterTag.Td);
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderEndTag();
            writer.RenderEndTag();
            // Image URLs are built from the site root returned by Paths.WebSite(false) and the
            // page's current theme. Example: theme "Blue" gives a path ending in
            // App_themes/Blue/Components/SpeechReco/Images/rec_pulse.gif.
            _extender.PulseImage = Paths.WebSite(false) + "App_themes/" + Page.Theme + "/Components/SpeechReco/Images/rec_pulse.gif";
            _extender.LoadingImage = Paths.WebSite(false) + "App_themes/" + Page.Theme + "/Components/SpeechReco/Images/state_analyze.gif";
            
            // ActiveX output is written only when the browser name, upper-cased with invariant
            // rules, contains "IE"; ActiveX mode on any other browser fails both else-if tests
            // below and writes nothing extra.
            if (RecoMode == RecoModes.ActiveX && Page.Request.Browser.Browser.ToUpperInvariant().Contains("IE"))
            {
                // Speech Recognition is ActiveX                
                // We need the Id of the ActiveX control to access its interface                
                _extender.ActiveXID = "SelvivikComponentVX";
            }            
            else if (RecoMode == RecoModes.Server)
            {
                // The server control is set up just before it renders: AjaxId is the fixed
                // BehaviorID, and UserId is a new GUID string on every render, so the id differs
                // from one request to the next.
                _serverCtrl.AjaxId = BehaviorID;
                _serverCtrl.LanguageId = LanguageID;
                _serverCtrl.UserId = Guid.NewGuid().ToString();
                // Rendered inline into this control's own output rather than added to Controls.
                _serverCtrl.RenderControl(writer);
            }
            else if (RecoMode == RecoModes.Dll)
            {
                // Writes the hidden inputs the desktop window reads on a click of the record button,
                // with fixed ids: "RecoLanguageId" (the language), "RecoWords" (the vocabulary) and
                // "RecoHistoryId" (the number of the next recording, counted up by the client behaviour
                // as each recording starts). The id is set on a control that is never added to a
                // naming container, so it is rendered as given.
                HtmlGenericControl hf = new HtmlGenericControl();
                hf.TagName="input";
                hf.Attributes.Add("type","hidden");
                hf.ID = "RecoLanguageId";
                // Invariant culture keeps the number free of culture-specific formatting, e.g. 4
                // is always written as "4".
                hf.Attributes.Add("value", LanguageID.ToString(CultureInfo.InvariantCulture));
                hf.RenderControl(writer);
                // The vocabulary is HTML-attribute-encoded so characters such as quotes in it stay
                // inside the value attribute; RecoHistoryId always starts at "1" in the rendered
                // markup.
                writer.Write("<input type=\"hidden\" id=\"RecoWords\" value=\"{0}\" /><input type=\"hidden\" id=\"RecoHistoryId\" value=\"1\" />",
                             HttpUtility.HtmlAttributeEncode(Vocabulary));
            }

            // Child controls render last, after all fixed markup: the extender added in
            // CreateChildControls and any other children the Panel holds.
            base.RenderContents(writer);
        }

        #endregion Owner Drawn Children

        #region web methods for ajax
        /// <summary>
        /// Returns the result of the last callback event
        /// </summary>
        public string GetCallbackResult()
        {
            // ASP.NET calls this after RaiseCallbackEvent in the same callback request and sends
            // the string back to the client script; it is empty when the argument was empty or did
            // not split into five fields.
            return _returnFromEvent;
        }

        /// <summary>
        /// Filter out incoming string by Speech Recognition event
        /// </summary>
        /// <param name="eventArgument"></param>
        public void RaiseCallbackEvent(string eventArgument)
        {

            // A null or empty argument is ignored and the result stays as it was.
            if (!String.IsNullOrEmpty(eventArgument))
            {
                // Format is type;max;value;activation;curve. Example: "2;100;40;1;p" gives
                // eventType (RecoEventType)2, max 100, val 40, activationStatus 1 and curvePoints
                // "p". Any other field count, including a curve string that itself contains ';',
                // is ignored without raising anything.
                string[] eventStringParameters = eventArgument.Split(';');

                if (eventStringParameters.Length == 5)
                {

                    // Fields are parsed with invariant culture; a non-numeric field throws
                    // FormatException and a number too large for its type, such as an activation
                    // above 255, throws OverflowException, so no event is raised. The cast to
                    // RecoEventType is not range-checked.
                    RecoEventType eventType = (RecoEventType)(int.Parse(eventStringParameters[0], CultureInfo.InvariantCulture));
                    int max = int.Parse(eventStringParameters[1], CultureInfo.InvariantCulture);
                    int val = int.Parse(eventStringParameters[2], CultureInfo.InvariantCulture);
                    byte activationStatus = byte.Parse(eventStringParameters[3], CultureInfo.InvariantCulture);
                    string curvePoints = eventStringParameters[4];

                    SpeechRecognitionEventArgs e = new SpeechRecognitionEventArgs(
                        eventType, max, val, activationStatus, curvePoints);

                    // Handlers run before the result is stored; if a handler throws,
                    // _returnFromEvent keeps its previous value.
                    OnChanged(e);
                    // ToString gives the enum member name, or the number itself for a value with
                    // no member, e.g. 99 gives "99".
                    _returnFromEvent = eventType.ToString();
                }
            }
        }

        /// <summary>
        /// Parses the same five-field format as RaiseCallbackEvent, with the same rules for empty,
        /// malformed and out-of-range input, and raises Changed the same way for arguments arriving
        /// through a full postback.
        /// </summary>
        public void RaisePostBackEvent(String eventArgument)
        {
            // Handle eventArguments here
            if (!String.IsNullOrEmpty(eventArgument))
            {
                string[] eventStringParameters = eventArgument.Split(';');

                if (eventStringParameters.Length == 5)
                {

                    RecoEventType eventType = (RecoEventType)(int.Parse(eventStringParameters[0], CultureInfo.InvariantCulture));
                    int max = int.Parse(eventStringParameters[1], CultureInfo.InvariantCulture);
                    int val = int.Parse(eventStringParameters[2], CultureInfo.InvariantCulture);
                    byte activationStatus = byte.Parse(eventStringParameters[3], CultureInfo.InvariantCulture);
                    string curvePoints = eventStringParameters[4];

                    SpeechRecognitionEventArgs e = new SpeechRecognitionEventArgs(eventType, max, val, activationStatus, curvePoints);

                    OnChanged(e);
                    _returnFromEvent = eventType.ToString();

                }
            }
        }
        #endregion web methods for ajax

        #region LoadPostData

        protected override void OnLoad(EventArgs e)
        {

            // base.OnLoad raises the Load event first, so page Load handlers run before the
            // callback reference is requested.
            base.OnLoad(e);
            // On the first request this has the client script manager produce a callback
            // reference for this control, and builds the child controls.
            if (!Page.IsPostBack)
            {
                ClientScriptManager cs = Page.ClientScript;
                // The returned script string is discarded.
                cs.GetCallbackEventReference(this, "", "", "");
                // Ensure all children get created
                EnsureChildControls();
            }
            // Runs on every request, so the extender always carries this control's UniqueID as its
            // callback target. On postbacks this method does not build the children, so _extender
            // must already exist by then, for example through the ID setter or a property access
            // calling EnsureChildControls.
            _extender.CallbackID = UniqueID;
        }

        #endregion LoadPostData

        #region Raise event for server based callback
        //attach listener for user
        public event SpeechRecognitionEventHandler Changed
        {
            // Handlers are kept in the control's Events list under the static EventChange key
            // rather than in a delegate field.
            add
            {
                Events.AddHandler(EventChange, value);
            }
            remove
            {
                Events.RemoveHandler(EventChange, value);
            }
        }

        //control event
        private static readonly object EventChange = new object();
        //raise event
        protected virtual void OnChanged(SpeechRecognitionEventArgs e)
        {
            // Looks up the combined delegate stored under EventChange; null means no subscriber
            // and nothing is called.
            SpeechRecognitionEventHandler handler = (SpeechRecognitionEventHandler)Events[EventChange];
            if (handler != null)
            {
                // Called from both RaiseCallbackEvent and RaisePostBackEvent, with this control as
                // the sender.
                handler(this, e);
            }
        }
        #endregion Raise event for server based callback


        #region Event Handlers

        /// Registers all javascript and scripts
        protected override void OnPreRender(EventArgs e)
        {
            // ScriptManager.GetCurrent returns null when the page has no ScriptManager, so a
            // ScriptManager must be on the page. The four scripts named after RecoActiveXCtrl,
            // RecoBeepCtrl, RecoServerCtrl and RecoDllCtrl are queued whatever RecoMode is, each
            // by resource name from the Selvivik.TellMeMore.Controls.WebComponents assembly.
            ScriptManager.GetCurrent(Page).Scripts.Add(
                new ScriptReference("Selvivik.TellMeMore.Controls.WebComponents.RecoActiveXCtrl.js", "Selvivik.TellMeMore.Controls.WebComponents"));
            // Each script URL is resolved with GetWebResourceUrl against the assembly of
            // RecoActiveXCtrl, so all four resources must be embedded in that assembly.
            Page.ClientScript.RegisterClientScriptInclude(GetType(), "JavaScriptFileKey",
                Page.ClientScript.GetWebResourceUrl(typeof(RecoActiveXCtrl), "Selvivik.TellMeMore.Controls.WebComponents.RecoActiveXCtrl.js"));

            ScriptManager.GetCurrent(Page).Scripts.Add(
                new ScriptReference("Selvivik.TellMeMore.Controls.WebComponents.RecoBeepCtrl.js", "Selvivik.TellMeMore.Controls.WebComponents"));
            Page.ClientScript.RegisterClientScriptInclude(GetType(), "JavaScriptFileKey",
                Page.ClientScript.GetWebResourceUrl(typeof(RecoActiveXCtrl), "Selvivik.TellMeMore.Controls.WebComponents.RecoBeepCtrl.js"));

            ScriptManager.GetCurrent(Page).Scripts.Add(
                new ScriptReference("Selvivik.TellMeMore.Controls.WebComponents.RecoServerCtrl.js", "Selvivik.TellMeMore.Controls.WebComponents"));
            Page.ClientScript.RegisterClientScriptInclude(GetType(), "JavaScriptFileKey",
                Page.ClientScript.GetWebResourceUrl(typeof(RecoActiveXCtrl), "Selvivik.TellMeMore.Controls.WebComponents.RecoServerCtrl.js"));

            ScriptManager.GetCurrent(Page).Scripts.Add(
                new ScriptReference("Selvivik.TellMeMore.Controls.WebComponents.RecoDllCtrl.js", "Selvivik.TellMeMore.Controls.WebComponents"));
            Page.ClientScript.RegisterClientScriptInclude(GetType(), "JavaScriptFileKey",
                Page.ClientScript.GetWebResourceUrl(typeof(RecoActiveXCtrl), "Selvivik.TellMeMore.Controls.WebComponents.RecoDllCtrl.js"));
            

            // Raises the PreRender event after the scripts have been queued.
            base.OnPreRender(e);
        }


        #endregion Event Handlers
    }
}
