/*
 * Declares the protected fields through which this partial user control, derived from
 * BaseForAjaxControl, reaches the server controls of the free dialogue activity view: a tooltip, a
 * title label, instruction text, a screen helper, activity information, primary grammar links and
 * a panel.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.CoreBusinessLogic.Learning;
using Selvivik.TellMeMore.CoreBusinessLogic.Learning.Exceptions;
using Selvivik.TellMeMore.CoreBusinessLogic.Learning.FreeDialogue;
using Selvivik.TellMeMore.CoreBusinessLogic.Learning.Tools;
using Selvivik.TellMeMore.CoreBusinessLogic.MultimediaComponents;
using Selvivik.TellMeMore.CoreBusinessLogic.Settings;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.TellMeMore.Exceptions;
using Selvivik.TellMeMore.WebControls.Learning.DragAndDrop;
using Selvivik.TellMeMore.Net.WebApplication.Properties;
using Selvivik.TellMeMore.Net.WebApplication;
using Selvivik.TellMeMore.WebControls;
using Selvivik.HTML;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Web.Logging;
namespace Selvivik.TellMeMore.Web.Learning.FreeDialogue
{
	public partial class FreeDialogueActivityControl : BaseForAjaxControl
	{
        
        /// <summary>
        /// ASP.NET assigns each of these fields only when the markup declares a server control with
        /// the same id and a compatible type; if it doesn't, the field stays null.
        /// </summary>
        protected Selvivik.TellMeMore.WebControls.TooltipControl tooltipOnButton;
        
        protected Selvivik.Web.WebControls.SelvivikLabel lblTitle;
        
        protected System.Web.UI.WebControls.Label lblInstructions;
        
        protected Selvivik.TellMeMore.WebControls.ScreenHelperControl screenHelper;
        
        protected Selvivik.TellMeMore.WebControls.Learning.ActivityInformation activityInformation;
        
        protected Selvivik.TellMeMore.WebControls.Learning.PrimaryGrammarLinks primaryGrammarLinks;
        
        /// <summary>
        /// Renaming any field here without changing the matching id in the markup leaves that field
        /// null at runtime.
        /// </summary>
        protected System.Web.UI.WebControls.Panel pnlSubActivity;
    }
}
