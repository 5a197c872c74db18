namespace Selvivik.Web.WebControls
{
    using System.CodeDom;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Web.UI;
    using System.Web.UI.Design;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using AjaxControlToolkit;
    using Selvivik.TellMeMore.Controls.WebComponents;

    /// <summary>
    /// Sound curve graph, to show parameters of user saying in terms of sound curves and result.
    /// </summary>
    [ToolboxData("<{0}:SoundCurvesGraph ID=\"\" runat=\"server\"> </{0}:SoundCurvesGraph>")]
    [HtmlTemplateResource("Selvivik.Web.WebControls.SoundCurves.SoundCurvesGraph.SoundCurvesGraph.htm", "Selvivik.Web.WebControls")]
    public class SoundCurvesGraph : AjaxScriptControlBase
    {
        /// <summary>
        /// The graph control, its extender and the model container are created once per instance
        /// and reused, so their settings live as long as the control does.
        /// </summary>
        private SoundCurvesCtrl soundCurvesCtrl = new SoundCurvesCtrl();
        private SoundCurvesExtender soundCurvesExtender = new SoundCurvesExtender();
        private PlaceHolder _modelControlContainer = new PlaceHolder();

        /// <summary>
        /// Initializes a new instance of the <see cref="SoundCurvesGraph"/> class.
        /// </summary>
        public SoundCurvesGraph()
        {
            // Add extenders to the control so ScriptManager can retrieves client options.
            this.Controls.Add(soundCurvesExtender);
        }

        #region Properties as state.

        /// <summary>
        /// Gets or sets the index of current history record.
        /// </summary>
        public int CurrentHistoryIndex
        {
            // -1 means no history record is selected; HistoryIndexText shows a blank cell for it.
            get { return GetStateValue("SoundCurvesGraphHistoryIndex", -1); }
            set { SetStateValue("SoundCurvesGraphHistoryIndex", value); }
        }

        /// <summary>
        /// Gets or sets the duration of target word defile.
        /// </summary>
        public string DefileDuration
        {
            get { return GetStateValue("SoundCurvesGraphDefileDuration", string.Empty); }
            set { SetStateValue("SoundCurvesGraphDefileDuration", value); }
        }
        #endregion

        #region Properties as client options.

        /// <summary>
        /// Gets or sets the behavior id of sound curves graph.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709")]
        public string BehaviorID
        {
            // Client options are forwarded to the extender rather than stored here, so they reach
            // the client through the extender's script descriptors.
            get { return soundCurvesExtender.BehaviorID; }
            set { soundCurvesExtender.BehaviorID = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is draw model sound curve.
        /// </summary>
        public bool IsDrawModelSoundCurve
        {
            get { return soundCurvesExtender.IsDrawModelSoundCurve; }
            set { soundCurvesExtender.IsDrawModelSoundCurve = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is draw user sound curve.
        /// </summary>
        public bool IsDrawUserSoundCurve
        {
            get { return soundCurvesExtender.IsDrawUserSoundCurve; }
            set { soundCurvesExtender.IsDrawUserSoundCurve = value; }
        }

        /// <summary>
        /// Gets or sets the model parameter curve basic.
        /// </summary>
        public string ModelParameterCurveBasic
        {
            get { return soundCurvesExtender.ModelParameterCurveBasic; }
            set { soundCurvesExtender.ModelParameterCurveBasic = value; }
        }

        /// <summary>
        /// Gets or sets the model parameter curve wave.
        /// </summary>
        public string ModelParameterCurveWave
        {
            get { return soundCurvesExtender.ModelParameterCurveWave; }
            set { soundCurvesExtender.ModelParameterCurveWave = value; }
        }

        /// <summary>
        /// Gets or sets the user parameter curve basic.
        /// </summary>
        public string UserParameterCurveBasic
        {
            get { return soundCurvesExtender.UserParameterCurveBasic; }
            set { soundCurvesExtender.UserParameterCurveBasic = value; }
        }

        /// <summary>
        /// Gets or sets the user parameter curve wave.
        /// </summary>
        public string UserParameterCurveWave
        {
            get { return soundCurvesExtender.UserParameterCurveWave; }
            set { soundCurvesExtender.UserParameterCurveWave = value; }
        }

        /// <summary>
        /// Gets or sets the color of model curves, like "#0000ffff".
        /// </summary>
        public string ModelCurveColor
        {
            get { return soundCurvesExtender.ModelCurveColor; }
            set { soundCurvesExtender.ModelCurveColor = value; }
        }

        /// <summary>
        /// Gets or sets the color of user curves, like "#ff0000ff".
        /// </summary>
        public string UserCurveColor
        {
            get { return soundCurvesExtender.UserCurveColor; }
            set { soundCurvesExtender.UserCurveColor = value; }
        }

        /// <summary>
        /// Gets or sets the flash component path, like "~/..." if not set,
        /// the Sound curves extender will search default path which is the same level as Controls assembly.
        /// </summary>
        public string FlashComponentPath
        {
            get { return soundCurvesExtender.FlashComponentPath; }
            set { soundCurvesExtender.FlashComponentPath = value; }
        }

        /// <summary>
        /// Gets or sets the tip of user mode play button.
        /// </summary>
        public string TipOfUserModePlayButton { get; set; }
        #endregion

        #region Protected properties.

        /// <summary>
        /// Gets the model control container.
        /// </summary>
        protected PlaceHolder ModelControlContainer
        {
            get { return _modelControlContainer; }
        }

        /// <summary>
        /// Gets the history index text.
        /// </summary>
        protected string HistoryIndexText
        {
            get
            {
                // The index is zero-based, so index 0 shows as "1"; any negative value falls
                // through to a non-breaking space so the cell keeps its height.
                if (CurrentHistoryIndex > -1)
                {
                    return (CurrentHistoryIndex + 1).ToString(CultureInfo.CurrentCulture);
                }
                else
                {
                    return "&nbsp;";
                }
            }
        }

        /// <summary>
        /// Gets the script method to play history sound.
        /// </summary>
        protected string PlayHistorySound
        {
            get
            {
                string command = "$find('{0}').playHistorySound();";
                // The behavior id is inserted unescaped into script, so it must be a plain
                // identifier without quotes.
                return string.Format(CultureInfo.CurrentCulture, command, this.BehaviorID);
            }
        }

        /// <summary>
        /// Gets the sound curves extender instance.
        /// </summary>
        protected SoundCurvesExtender Extender
        {
            get { return soundCurvesExtender; }
        }
        #endregion


        /// <summary>
        /// Create child controls.
        /// </summary>
        protected override void CreateChildControls()
        {
            // must set target control id to sound curve control
            // or client class Sys.UI.Control will dispose del attached in constructor of sound curve control.
            // Actually when dispose the whole client side class, the class didnt really been disposed.
            soundCurvesExtender.TargetControlID = this.ID;

            // The graph control is added before the model container, so model controls render
            // after the graph.
            this.Controls.Add(soundCurvesCtrl);
            this.Controls.Add(_modelControlContainer);
        }

        /// <summary>
        /// Clear state in sound curves extender.
        /// </summary>
        public void ClearState()
        {
            // The extender keeps its own state, so both must be cleared or the extender would
            // still hold old curve values.
            base.ClearState();
            soundCurvesExtender.ClearState();
        }

        /// <summary>
        /// Add control to model control container.
        /// </summary>
        /// <param name="control">control to add</param>
        public void AddControl(Control control)
        {
            // Controls added here are rendered only if the container has been added to the tree by
            // CreateChildControls.
            _modelControlContainer.Controls.Add(control);
        }
    }
}
