using System;
using System.Web.UI;
using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web
{
    /// <summary>
    /// Workshop page display the Vocabulary workshop.
    /// </summary>
    public partial class WorkshopVocabulary : BasePage
    {
        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The cast yields null under a master that does not implement IMasterPage; the switch
            // bar is then left untouched.
            IMasterPage master = Master as IMasterPage;
            if (master != null)
            {
                // Setting this false also hides the page footer area, since the master ties both
                // to one property.
                master.LanguageSwitchBarVisible = false;
            }
        }
    }
}
