using System;
using System.Web.UI;
using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web
{
    /// <summary>
    /// Workshop page display the Topic workshop.
    /// </summary>
    public partial class WorkshopTopic : BasePage
    {
        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The cast yields null when the page runs under a master that does not implement
            // IMasterPage, so the bar is then left as the master set it.
            IMasterPage master = Master as IMasterPage;
            if (master != null)
            {
                // Through the master this also hides the page footer, not only the language
                // switcher.
                master.LanguageSwitchBarVisible = false;
            }
        }
    }
}
