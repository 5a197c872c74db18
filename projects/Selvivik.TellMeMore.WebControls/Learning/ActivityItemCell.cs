using System;
using Selvivik.Web.WebControls;
using AjaxControlToolkit;
using System.Web.UI;
using Selvivik.Web;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// A single cell that links to an activity and has an export indicator driven by its client
    /// script.
    /// </summary>
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.ActivityGroups.Html.ActivityItemCell.htm", "Selvivik.TellMeMore.WebControls")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.ActivityItemCell", "Selvivik.TellMeMore.WebControls.Learning.FreeMode.ActivityGroups.Script.ActivityItemCell.js")]
    public class ActivityItemCell : AjaxScriptControlBase
    {
        #region Properties

        //Cell Title
        public string Title { get; set; }

        //Activity Count for the Cell
        public string ActivityCount { get; set; }

        //Activity Link for the Cell
        public string ActivityLink { get; set; }

        //Is the cell a combination of 3 cell?
        public bool IsCombinationCell { get; set; }

        //Combination Cell Property
        public string CombinationCell
        {
            // Emitted into the template's cell tag; "colspan=3" makes it span three columns, and
            // an empty string leaves a normal cell.
            get
            {
                if (IsCombinationCell)
                    return "colspan=3";
                else
                    return string.Empty;
            }
        }

        //Export Indicator label ID
        [ExtenderControlProperty]
        [ClientPropertyName("exportIndicatorId")]
        public string ExportIndicatorId { get; set; }

        //Export Button ID
        [ExtenderControlProperty]
        [ClientPropertyName("exportButtonId")]
        public string ExportButtonId { get; set; }

        //Export Indicator
        public string ExportIndicator { get; set; }

        #endregion

        #region Base Property Override

        //Add the ClientScriptResource to the script manager.
        protected override void OnPreRender(EventArgs e)
        {
            // The script descriptors for the export indicator and button ids are registered after
            // the base pre-render.
            base.OnPreRender(e);
            ScriptManager.RegisterScriptDescriptors(this);
        }
        #endregion
    }
}
