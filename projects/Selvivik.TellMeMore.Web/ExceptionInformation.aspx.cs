/*
 * Renders the error page for the most recent exception cached by the application's error handler.
 * OnInit sets the control texts and link targets, and Page_Load builds ExceptionDetail on the
 * first request. OnPreRender then registers a script that reveals one of two hidden links,
 * depending on whether the page is the top window or sits inside another frame.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.BusinessProcesses.Product;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.Web.Learning;
using Selvivik.TellMeMore.Localization;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Web
{
    public class ExceptionInformation : BasePage
    {
        #region Controls

        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Localize locTitle;
        protected Localize locDescription;
        protected HyperLink linkHome1;
        protected HyperLink linkHome2;
        protected Localize locViewDetail;

        #endregion

        #region Public Property

        /// <summary>
        /// Text for the details section: one block per exception in the inner-exception chain, or
        /// the em query value when nothing is cached. It stays null on postbacks.
        /// </summary>
        public string ExceptionDetail { get; private set; }
        #endregion

        #region Private Methods

        private void InitializeControlProperties()
        {
            locTitle.Text = LocalizationUtility.GetResourceString("STR_ERROR_SCREEN_TITLE");
            locViewDetail.Text = LocalizationUtility.GetResourceString("STR_SHOW_DETAILS");
            locDescription.Text = LocalizationUtility.GetResourceString("STR_ERROR_SCREEN_DESCRIPTION");

            // Both links start hidden; the startup script registered in OnPreRender shows exactly
            // one of them in the browser.
            linkHome1.Style.Add(HtmlTextWriterStyle.Display, "none");
            linkHome1.Text = LocalizationUtility.GetResourceString("STR_ERROR_SCREEN_BACK_TO_TRAINING");
            // Points back to the site map node keyed LearningPath.
            linkHome1.NavigateUrl = SelvivikSiteMapProvider.GetSiteMapNodeByKey(SiteMap.RootNode, SiteMapNodeKey.LearningPath.ToString()).Url;

            linkHome2.Style.Add(HtmlTextWriterStyle.Display, "none");
            linkHome2.Text = LocalizationUtility.GetResourceString("STR_CLOSE_THIS_WINDOWS");
            // The second link closes the popup through the client-side PopupObject instead of
            // navigating.
            linkHome2.NavigateUrl = @"javascript:PopupObject.destroyPopup();";
        }

        #endregion

        #region Overrides

        /// <summary>
        /// On init event handler.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            InitializeControlProperties();
        }

        #endregion

        #region Events

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Reached by Server.Transfer from pages in other folders (BasePage.OnError): the form posts back to this
            // page itself, not to its name beside the page that failed (Mono writes the action relative to the request).
            form1.Action = ResolveUrl(AppRelativeVirtualPath);
            if (!IsPostBack)
            {
                // Reads back the exception that Global.Application_Error stored through
                // CommonUtility.CacheLatestException.
                Exception exception = CommonUtility.GetLatestException();
                SelvivikException selvivikException;
                if (exception != null)
                {
                    StringBuilder sb = new StringBuilder();

                    // Walks the chain from outer to inner. A SelvivikException adds an ID line
                    // before its message, while other exceptions add only the message. A
                    // SelvivikException wrapping an IOException gives three lines: ID: <id>, -
                    // <outer message>, - <inner message>.
                    while (exception != null)
                    {
                        selvivikException = exception as SelvivikException;

                        if (selvivikException != null)
                        {
                            sb.AppendLine("ID: " + selvivikException.Id);
                            sb.AppendLine("- " + selvivikException.Message);
                        }
                        else
                        {
                            sb.AppendLine("- " + exception.Message);
                        }

                        exception = exception.InnerException;
                    }

                    ExceptionDetail = sb.ToString();
                }
                else
                {
                    // Fallback when no exception is cached: the message passed in the em query
                    // value, or null if that value is absent.
                    ExceptionDetail = Request.QueryString["em"];
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.PreRender"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> object that contains the event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // window == parent holds only when the page is not inside a frame. A standalone page
            // therefore offers the link back to training, and a framed page offers the close-popup
            // link.
            ScriptManager.RegisterStartupScript(Page, GetType(), "ShowExceptionButton", string.Format("if(window == parent) document.getElementById('{0}').style.display='block'; else  document.getElementById('{1}').style.display='block';", linkHome1.ClientID, linkHome2.ClientID), true);
        }
        #endregion
    }
}
