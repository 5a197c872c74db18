/*
 * Fill-in-the-blanks panel built on DragAndDropPanel. It keeps its own State and Index and sends
 * Index, Length, the sub-activity id and the correction button id to the client behavior. On
 * pre-render, HandleState maps State to one CSS class before the base pre-render runs. Unlike the
 * item, it sets no text class and does not reset CssClass for states it does not list.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Selvivik.Web.WebControls;
using Selvivik.Utility;
using System.Globalization;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ToolboxData("<{0}:FillInTheBlanksPanel runat=server></{0}:FillInTheBlanksPanel>")]
    [AjaxControlToolkit.ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.FillInTheBlanksPanelBehavior", "Selvivik.TellMeMore.WebControls.Learning.FillInTheBlanks.FillInTheBlanksPanel.Script.FillInTheBlanksPanelBehavior.js")]
    [Selvivik.Web.HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FillInTheBlanks.FillInTheBlanksPanel.Html.FillInTheBlanksPanel.htm", "Selvivik.TellMeMore.WebControls")]
    public class FillInTheBlanksPanel : DragAndDropPanel
    {
        private const string CSSCLASS_DESTINATION_INITIAL = "questionAreaItemDestInitial";
        private const string CSSCLASS_SOURCE_INITIAL = "questionAreaItemSourceInitial";
        private const string CSSCLASS_SOURCE_DIRTY = "questionAreaItemSourceDirty";
        private const string CSSCLASS_DESTINATION_DIRTY = "questionAreaItemDestDirty";
        
        /// <summary>
        /// Stays -1 until Index is set.
        /// </summary>
        private int _index = -1;

        /// <summary>
        /// Held in this class and defaults to 0 until State is set.
        /// </summary>
        private int _state;
        private string _subActivityClientId = string.Empty;

        [ExtenderControlProperty]
        [PartialSerializable]
        [ClientPropertyName("index")]
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        public int State
        {
            get { return _state; }
            set { _state = value; }
        }

        [ClientPropertyName("length")]
        [ExtenderControlProperty]
        [PartialSerializable]
        public int Length { get; set; }

        [ClientPropertyName("subActivityClientId")]
        [PartialSerializable]
        [ExtenderControlProperty]
        public string SubActivityClientId
        {
            get { return _subActivityClientId; }
            set { _subActivityClientId = value; }
        }

        /// <summary>
        /// The new modifier hides the base property. Code that reaches the panel through a
        /// DragAndDropPanel reference uses the base member, not this one.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("correctionButtonId")]
        public new string CorrectionButtonId { get; set; }

        public string DefaultWidth {
            get
            {
                CultureInfo culture = CultureInfo.CurrentCulture;
                // Uses the same 13 pixels per character as FillInTheBlanksItem. For example,
                // Length 3 gives "width:39px;".
                return string.Format(culture, "width:{0}px;", Length * 13);
            }
        }
        
        /// <summary>
        /// For the four listed states, the mapping is: inserting gives source-initial, wrong gives
        /// destination-initial, correct gives source-dirty, and exit gives destination-dirty. Any
        /// other state leaves CssClass as it was.
        /// </summary>
        private void HandleState()
        {
            switch (State)
            {
                default:
                    break;

                case (int)States.State_AUC_USERINSERTING_ANSWERSET:
                    this.CssClass = CSSCLASS_SOURCE_INITIAL;
                    break;
                case (int)States.State_AUC_CHECK_WRONG:
                    this.CssClass = CSSCLASS_DESTINATION_INITIAL;
                    break;
                case (int)States.State_AUC_CHECK_CORRECT:
                    this.CssClass = CSSCLASS_SOURCE_DIRTY;
                    break;
                case (int)States.State_AUC_EXIT:
                    this.CssClass = CSSCLASS_DESTINATION_DIRTY;
                    break;
            }

        }

        protected override void OnPreRender(EventArgs e)
        {
            
            // Sets the class before base.OnPreRender runs.
            HandleState();

            base.OnPreRender(e);
        }
    }
}
