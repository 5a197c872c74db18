/*
 * Hosts the guided mode statistics user control and hides the master page's language switch bar
 * during Init.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Web.Objects;

namespace Selvivik.TellMeMore.Web.TellMeMore.Learning.Synthesis
{
    /// <summary>
    /// The Guided Mode Docs Page.
    /// </summary>
    public partial class GuidedMode : BasePage
    {
        protected Web.Objects.UserControls.Statistics.Synthesis.GuidedModeUserControl ucGuidedMode;

        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.Init"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> object that contains the event data.</param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // The bar is hidden only when the master implements IMasterPage; a master of any other
            // type is left untouched. This runs after the base Init.
            IMasterPage masterPage = Master as IMasterPage;
            if (masterPage != null)
            {
                masterPage.LanguageSwitchBarVisible = false;
            }
        }
    }
}
