/*
 * Copies the languageID query value into the session as the data language when it is present and
 * non-empty, then always redirects to the home page.
 */
using System;
using System.Web.UI.HtmlControls;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Common;

namespace Selvivik.TellMeMore.Web
{
    public class LanguageRedirect : BasePage
    {
        private const string LANGUAGE_ID_URL_KEY = "languageID";

        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string languageID = Request.QueryString[LANGUAGE_ID_URL_KEY];

            if (!String .IsNullOrEmpty (languageID ))
            {
                UserSession.SetSession(SessionType.DataLanguageId, languageID);
            }

            // Response.Redirect ends the response, so nothing runs after it; a missing languageID
            // keeps the session's current value.
            Response.Redirect("~/Default.aspx");
        }
    }
}
