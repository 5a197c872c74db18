/*
 * Renders a progress bar from an embedded HTML template: Render passes the whole control to
 * HtmlTemplateUtility.Render and writes out the returned text. The class attribute names the
 * template resource, and the protected members supply values such as the attribute list and the
 * bar's background offset. The control owns one ProgressBarExtender, created with it, whose
 * BehaviorID is read and written through BehaviorId.
 */
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using AjaxControlToolkit;
using Selvivik.Web.WebControls;
using Selvivik.Web;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Globalization;
using System.Web.UI.Design;

namespace Selvivik.Web.WebControls {
    [HtmlTemplateResource("Selvivik.Web.WebControls.ProgressBar.Html.ProgressBar.htm", "Selvivik.Web.WebControls")]
    public class ProgressBarControl: WebControl {
        /// <summary>
        /// behavior ID
        /// </summary>
        public string BehaviorId {
            get {
                // The extender field is set when the control is constructed, so this never meets
                // null.
                return this._extender.BehaviorID;
            }
            set {
                this._extender.BehaviorID = value;
            }
        }

        /// <summary>
        /// the current percent value, range in [0,1]
        /// </summary>
        public double PercentValue { get; set; }

        /// <summary>
        /// expose the extender
        /// </summary>
        protected ProgressBarExtender Extender {
            get {
                return this._extender;
            }
        }

        protected string ClientAttribute {
            get {
                // Each attribute becomes key="value" followed by a space, e.g. title=Load gives
                // title="Load" with a trailing space; no attributes give an empty string.
                StringBuilder sb = new StringBuilder();
                foreach(string key in this.Attributes.Keys) {
                    sb.Append(key);
                    sb.Append("=");
                    sb.Append("\"");
                    sb.Append(this.Attributes[key]);
                    sb.Append("\" ");
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// get the bar image style
        /// </summary>
        protected string BarStyle {
            get {
                // Truncates to a whole percent, clamps to 0..100 and uses the remainder as the
                // offset: 0.257 gives 25 and background-position:75% 100%, while 1.5 clamps to 100
                // and gives 0%.
                int value = (int)(this.PercentValue * 100);
                if(value < 0) {
                    value = 0;
                }
                if(value > 100) {
                    value = 100;
                }
                return string.Format(CultureInfo.CurrentCulture, "background-position:{0}% 100%", (100 - value).ToString(CultureInfo.CurrentCulture));
            }
        }

        protected override void Render(HtmlTextWriter writer) {
            writer.Write(HtmlTemplateUtility.Render((object)this));
        }
        private ProgressBarExtender _extender = new ProgressBarExtender();
    }
}
