/*
 * Hosts the explanations and themes statistics user control and hides the master page's language
 * switch bar during Init.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web.TellMeMore.Learning.Synthesis
{
    /// <summary>
    /// The Explanations Docs Page.
    /// </summary>
    public partial class ExplanationsAndThemes : BasePage
    {
        protected Web.Objects.UserControls.Statistics.Synthesis.ExplanationsAndThemesUserControl ucExplanationsAndThemes;

        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.Init"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> object that contains the event data.</param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // The bar is hidden only when the master implements IMasterPage; any other master is
            // left as it is. This runs in Init, after the base Init.
            IMasterPage masterPage = Master as IMasterPage;
            if (masterPage != null)
            {
                masterPage.LanguageSwitchBarVisible = false;
            }
        }
    }
}
