using System;
using System.Web.UI;
using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web
{
    /// <summary>
    /// Workshop page display the Writing workshop.
    /// </summary>
    public partial class WorkshopWriting : BasePage
    {
        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A master without IMasterPage gives null here, and the page then keeps the switch bar
            // as rendered.
            IMasterPage master = Master as IMasterPage;
            if (master != null)
            {
                // Hides both the language switcher and the footer; the master couples the two.
                master.LanguageSwitchBarVisible = false;
            }
        }
    }
}
