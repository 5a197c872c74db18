/*
 * Builds the server-side half of a speech-recognition control: the attributes bind this extender
 * to a SpeechRecognition target and attach the SpeechRecognitionBehavior script, which loads after
 * the toolkit's common scripts. Each property marked ExtenderControlProperty keeps its value
 * through the ExtenderControlBase helpers GetPropertyValue and SetPropertyValue, and is handed to
 * that client behavior as its configuration. The properties have no logic beyond reading and
 * writing, and none checks its value, so any rule about allowed values lies in the client script
 * or in whoever sets them. Properties can be set in any order before rendering; unset ones fall
 * back to the default passed to their getter.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxControlToolkit;

namespace Selvivik.TellMeMore.Ajax.SpeechRecognition
{
    /// <summary>
    /// Extender that provides speech recognition capabilities to a SpeechRecognition control.
    /// </summary>
    [ClientScriptResource("Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognitionBehavior", "Selvivik.TellMeMore.Ajax.SpeechRecognition.SpeechRecognitionBehavior.js")]
    [TargetControlType(typeof(SpeechRecognition))]
    [RequiredScript(typeof(CommonToolkitScripts))]
    [ToolboxItem(false)]
    [Designer(typeof(SpeechRecognitionDesigner))]
    public class SpeechRecognitionExtender : ExtenderControlBase
    {
        #region Constructor

        /// <summary>
        /// The [ToolboxItem(false)] attribute keeps the extender out of the designer toolbox, so
        /// pages get it by declaring or creating it next to a SpeechRecognition control.
        /// </summary>
        public SpeechRecognitionExtender()
        {
            // Client state is turned on so the behavior has a hidden field to exchange state with
            // the server across postbacks; turning it off would take that channel away from the
            // script.
            this.EnableClientState = true;
        }
        #endregion Constructor

        #region Properties

        [ExtenderControlProperty]
        [DefaultValue("")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public string Vocabulary
        {
            // GetPropertyValue returns the stored value when one exists and otherwise the second
            // argument, so an unset vocabulary reads as an empty string, not null.
            get
            {
                return GetPropertyValue("Vocabulary", string.Empty);
            }

            set
            {
                // Writing null here stores null, and the getter then yields null instead of the
                // empty-string fallback.
                SetPropertyValue("Vocabulary", value);
            }
        }
        
        [ExtenderControlProperty]
        [DefaultValue("")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public string VocabularyForSets
        {
            get
            {
                // Kept separate from Vocabulary and stored under its own key, so setting one never
                // changes the other.
                return GetPropertyValue("VocabularyForSets", string.Empty);
            }

            set
            {
                SetPropertyValue("VocabularyForSets", value);
            }
        }

        [ExtenderControlProperty]
        [DefaultValue("")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public string PulseImage
        {
            get
            {
                // The image properties are passed on as plain strings; the extender does not
                // resolve or check them as URLs.
                return GetPropertyValue<string>("PulseImage", string.Empty);
            }

            set
            {
                SetPropertyValue<string>("PulseImage", value);
            }
        }

        [ExtenderControlProperty]
        [DefaultValue("")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public string LoadingImage
        {
            get
            {
                return GetPropertyValue<string>("LoadingImage", string.Empty);
            }

            set
            {
                SetPropertyValue<string>("LoadingImage", value);
            }
        }
        [ExtenderControlProperty]
        [DefaultValue("")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public string NothingRecognizedMessageManual
        {
            get
            {
                // Two separate messages exist for the manual and automatic cases, and which one
                // applies is left to the client behavior, presumably according to ManualMode.
                return GetPropertyValue<string>("NothingRecognizedMessageManual", string.Empty);
            }

            set
            {
                SetPropertyValue<string>("NothingRecognizedMessageManual", value);
            }
        }
        [ExtenderControlProperty]
        [DefaultValue("")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public string NothingRecognizedMessageAutomatic
        {
            get
            {
                return GetPropertyValue<string>("NothingRecognizedMessageAutomatic", string.Empty);
            }

            set
            {
                SetPropertyValue<string>("NothingRecognizedMessageAutomatic", value);
            }
        }

        [ExtenderControlProperty]
        [DefaultValue(4)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public int LanguageID
        {
            get
            {
                // Falls back to 4 when no language has been set; the extender does not check that
                // other values are valid.
                return GetPropertyValue<int>("LanguageID", 4);
            }

            set
            {
                SetPropertyValue<int>("LanguageID", value);
            }
        }

        [ExtenderControlProperty]
        [DefaultValue(3)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public int Threshold
        {
            get
            {
                // Falls back to 3 when unset; the value goes to the client unchanged, with no
                // range check.
                return GetPropertyValue<int>("Threshold", 3);
            }

            set
            {
                SetPropertyValue<int>("Threshold", value);
            }
        }

        [ExtenderControlProperty]
        [DefaultValue(true)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public bool UseTranscriptions
        {
            get
            {
                // Together with PronunciationActivity, DisplayMessages and ManualMode, this flag
                // is a simple switch for the client behavior; each getter supplies its own
                // fallback when nothing has been stored.
                return GetPropertyValue<bool>("UseTranscriptions", true);
            }

            set
            {
                SetPropertyValue<bool>("UseTranscriptions", value);
            }
        }

        [ExtenderControlProperty]
        [DefaultValue(false)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public bool PronunciationActivity
        {
            get
            {
                return GetPropertyValue<bool>("PronunciationActivity", false);
            }

            set
            {
                SetPropertyValue<bool>("PronunciationActivity", value);
            }
        }

        [ExtenderControlProperty]
        [DefaultValue(true)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public bool DisplayMessages
        {
            get
            {
                return GetPropertyValue<bool>("DisplayMessages", true);
            }

            set
            {
                SetPropertyValue<bool>("DisplayMessages", value);
            }
        }

        [ExtenderControlProperty]
        [DefaultValue(true)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public bool ManualMode
        {
            get
            {
                // Manual mode is on unless a value of false has been stored.
                return GetPropertyValue<bool>("ManualMode", true);
            }

            set
            {
                SetPropertyValue<bool>("ManualMode", value);
            }
        }

        [ExtenderControlProperty]
        [DefaultValue(false)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public bool GenerateCurves
        {
            get
            {
                // When no value has been stored, this getter returns true, so curves are generated
                // unless false is set explicitly.
                return GetPropertyValue<bool>("GenerateCurves", true);
            }

            set
            {
                SetPropertyValue<bool>("GenerateCurves", value);
            }
        }

        [ExtenderControlProperty]
        [DefaultValue(RecoModes.NotSet)]
        public RecoModes RecoMode
        {
            get
            {
                // RecoModes.NotSet is the fallback, so a page that never assigns a mode hands
                // NotSet to the client.
                return GetPropertyValue<RecoModes>("RecoMode", RecoModes.NotSet);
            }

            set
            {
                SetPropertyValue<RecoModes>("RecoMode", value);
            }
        }

        [ExtenderControlProperty]
        [DefaultValue("")]
        public string ActiveXID
        {
            get
            {
                // Holds an element ID as a string; this class does not check that an element with
                // that ID exists on the page.
                return GetPropertyValue<string>("ActiveXID", string.Empty);
            }

            set
            {
                SetPropertyValue<string>("ActiveXID", value);
            }
        }

        /// <summary>
        /// ID of the hidden field in which the callback stores the reco data
        /// </summary>
        [ExtenderControlProperty]
        [DefaultValue("")]
        public string CallbackID
        {
            get
            {
                // Falls back to an empty string; like the other IDs, the value is passed on as
                // given.
                return GetPropertyValue<string>("CallbackID", string.Empty);
            }

            set
            {
                SetPropertyValue<string>("CallbackID", value);
            }
        }

        /// <summary>
        /// If true, callback client-side block is to be generated to call Full Recognition
        /// callback when the recognition is performed
        /// </summary>
        [ExtenderControlProperty]
        [DefaultValue(false)]
        public bool EnableCallback
        {
            get
            {
                // Off unless set, so by default no callback block is produced for the behavior.
                return GetPropertyValue<bool>("EnableCallback", false);
            }

            set
            {
                SetPropertyValue<bool>("EnableCallback", value);
            }
        }

        /// <summary>
        /// ID of the behavior of the activity
        /// </summary>
        [ExtenderControlProperty]
        [DefaultValue("")]
        public string ActivityBehaviorId
        {
            get
            {
                // Falls back to an empty string when no activity behavior has been named.
                return GetPropertyValue<string>("ActivityBehaviorId", string.Empty);
            }

            set
            {
                SetPropertyValue<string>("ActivityBehaviorId", value);
            }
        }

        /// <summary>
        /// The current state: Inactive
        /// </summary>
        [ExtenderControlProperty]
        [DefaultValue("")]
        public string InactiveState
        {
            get
            {
                // While no value is stored, each read calls Localization.GetLocalizedString, so
                // the result depends on that lookup at the time of reading; a stored value, even
                // an empty one, takes its place.
                return GetPropertyValue<string>("InactiveState", Localization.GetLocalizedString(RecoLocalizedString.InactiveState));
            }

            set
            {
                SetPropertyValue<string>("InactiveState", value);
            }
        }

        /// <summary>
        /// The current state: Ready
        /// </summary>
        [ExtenderControlProperty]
        [DefaultValue("")]
        public string ReadyState
        {
            get
            {
                // Follows the same pattern as InactiveState, but with its own localized key and
                // its own stored value.
                return GetPropertyValue<string>("ReadyState", Localization.GetLocalizedString(RecoLocalizedString.ReadyState));
            }

            set
            {
                SetPropertyValue<string>("ReadyState", value);
            }
        }

        /// <summary>
        /// The current state: Recording the speech
        /// </summary>
        [ExtenderControlProperty]
        [DefaultValue("")]
        public string RecordingState
        {
            get
            {
                // Falls back to the localized recording text only until a value is set through the
                // setter.
                return GetPropertyValue<string>("RecordingState", Localization.GetLocalizedString(RecoLocalizedString.RecordingState));
            }

            set
            {
                SetPropertyValue<string>("RecordingState", value);
            }
        }

        /// <summary>
        /// The current state: Evaluating the speech
        /// </summary>
        [ExtenderControlProperty]
        [DefaultValue("")]
        public string EvaluatingState
        {
            get
            {
                // Falls back to the localized evaluating text while unset; setting any string,
                // including an empty one, replaces it.
                return GetPropertyValue<string>("EvaluatingState", Localization.GetLocalizedString(RecoLocalizedString.EvaluatingState));
            }

            set
            {
                SetPropertyValue<string>("EvaluatingState", value);
            }
        }

        [ExtenderControlProperty]
        [DefaultValue("")]
        public string Tries
        {
            get
            {
                // Unlike its name, this is a string, not a count: it falls back to the localized
                // Tries text and never holds a number.
                return GetPropertyValue<string>("Tries", Localization.GetLocalizedString(RecoLocalizedString.Tries));
            }

            set
            {
                SetPropertyValue<string>("Tries", value);
            }
        }


        #endregion Properties
    }
}
