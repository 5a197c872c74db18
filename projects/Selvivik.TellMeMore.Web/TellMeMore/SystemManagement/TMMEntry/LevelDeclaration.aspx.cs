using System;
using System.Web.UI;
using Selvivik.TellMeMore.BusinessData.Administration;

namespace Selvivik.TellMeMore.Web.TellMeMore.SystemManagement.TMMEntry
{
    /// <summary>
    /// Level declaration system selection trial
    /// </summary>
    public partial class LevelDeclaration : Page
    {
        #region Method

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"></see> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
        }        
        #endregion
    }
}
