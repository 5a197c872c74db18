/*
 * Loads a user control named in the query string into the page and routes client callbacks to
 * LoaderProcessor. Init adds a BasePageExtender to the form that names LoaderProcessor by type and
 * assembly. Load builds a control path from bp and cp and accepts it only inside the training
 * folder. With cl=1 it also hides the top and bottom content areas.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Localization;

using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Security;

using Selvivik.Types;

using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using Selvivik.TellMeMore.BusinessData.Export;

namespace Selvivik.TellMeMore.Web.TellMeMore.Learning
{
    /// <summary>
    /// Loader page.
    /// </summary>
    public partial class Loader : BasePage
    {
        /// <summary>
        /// Gets or sets the extender that routes page callbacks to the processor.
        /// </summary>
        public BasePageExtender PageExtender { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Loader"/> class.
        /// </summary>
        public Loader()
            : base()
        {
            // Created in the constructor so the property is set before OnInit configures it and
            // adds it.
            PageExtender = new BasePageExtender();
        }
        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.Init"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> object that contains the event data.</param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Added in Init, so the extender is in the form's control tree on every request,
            // callbacks included.
            Form.Controls.Add(PageExtender);
            PageExtender.ID = UniqueID;
            PageExtender.TargetControlID = Form.ID;
            PageExtender.CallbackProcessorTypeName = typeof(LoaderProcessor).ToString();
            PageExtender.CallbackProcessorAssemblyName = typeof(LoaderProcessor).Assembly.GetName().Name;
        }

        /// <summary>
        /// Called when [load].
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnLoad(EventArgs e)
        {

            base.OnLoad(e);

            const string trainingPath = "~/Objects/UserControls/Learning/Training/";
            string bp = Request.QueryString["bp"];
            string cp = Request.QueryString["cp"];

            // Without cp nothing is loaded and the markup's content stays as it is.
            if (!string.IsNullOrEmpty(cp))
            {
                if (string.IsNullOrEmpty(bp))
                {
                    bp = trainingPath;
                }
                else if (!bp.EndsWith("/"))
                {
                    bp += "/";
                }

                // Normalization example: an empty bp and cp=/Vocab give
                // ~/Objects/UserControls/Learning/Training/ plus Vocab plus .ascx, which is
                // ~/Objects/UserControls/Learning/Training/Vocab.ascx.
                if (cp.StartsWith("/"))
                {
                    cp = cp.Remove(0, 1);
                }
                if (!cp.EndsWith(".ascx"))
                {
                    cp += ".ascx";
                }

                string controlPath = bp + cp;
                // A path is rejected if it does not start with the training folder (ignoring case)
                // or if it contains .., a backslash or a colon. The page then renders without a
                // loaded control.
                if (!controlPath.StartsWith(trainingPath, StringComparison.OrdinalIgnoreCase)
                    || controlPath.Contains("..") || controlPath.Contains("\\") || controlPath.Contains(":"))
                {
                    return;
                }

                // The placeholder is cleared so it holds only the loaded control.
                plhContainer.Controls.Clear();
                plhContainer.Controls.Add(LoadControl(controlPath));

                if (Request.QueryString["cl"] == "1")
                {
                    plhContentTop.Visible = false;
                    plhContentBottom.Visible = false;
                }


            }
            //to load a specific control depending on the query string.
        }
    }
}
