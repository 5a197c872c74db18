/*
 * Client-behavior extender that can attach to any control and passes two strings to its embedded
 * behavior script: the progress bar's client id as progressBarId and a degree value as degree.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using AjaxControlToolkit;
using Selvivik.Web.WebControls;
using Selvivik.Web;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Web.UI.Design;

namespace Selvivik.Web.WebControls {
    [ClientScriptResource("Selvivik.Web.WebControls.ProgressBarBehavior", "Selvivik.Web.WebControls.ProgressBar.Script.ProgressBarBehavior.js")]
    [TargetControlType(typeof(Control))]
    public class ProgressBarExtender: AjaxExtenderControlBase {

        /// <summary>
        /// set the progress bar
        /// </summary>
        [ClientPropertyName("progressBarId")]
        [ExtenderControlProperty()]
        public string ProgressBarClientId { get; set; }

        /// <summary>
        /// set the degree
        /// </summary>
        [ExtenderControlProperty()]
        [ClientPropertyName("degree")]
        public string Degree { get; set; }
    }
}
