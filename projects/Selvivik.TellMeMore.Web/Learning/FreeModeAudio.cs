/*
 * Shows the thematic workshop topics available to the user in a repeater, and wires its export and
 * cancel buttons to the client component. OnInit sets up the buttons on every request but binds
 * the topic list only on first load, so postbacks do not query the topics again. The FreeModeAudio
 * client type is served from the same script resource as the guided-mode export control.
 */
using System;
using System.Web.UI;
using System.Web.Script.Serialization;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.BusinessProcesses;
using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Export;
using System.Web.UI.WebControls;

namespace Selvivik.TellMeMore.Web.Learning
{
    [AjaxControlToolkit.ClientScriptResource("Selvivik.Web.WebControls.FreeModeAudio", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.AudioAndPDAExports.Script.GuidedModeAudioAndPDA.js")]
    public class FreeModeAudio : ExportsBaseScriptUserControl
    {
		#region Controls
        protected Localize locDescription;
        protected Repeater rptData;
        protected SelvivikButton tmmExport;
        protected SelvivikButton tmmCancel;
		#endregion

        private void InitControlProperties()
        {
            //strings
            locDescription.Text = LocalizationUtility.GetResourceString("STR_AUDIO_EXPORT_SELECT_LESSON_DESCRIPTION_Free_Mode");

            //buttons
            tmmExport.SetText(LocalizationUtility.GetResourceString("STR_BEGIN_EXPORT_BUTTON"));
            // $find looks up the client component registered under this control's ClientID, so a
            // click runs that component's exportAudio method. The control and its script must
            // therefore share the ID.
            tmmExport.SetNavigateHref(String.Format(System.Globalization.CultureInfo.InstalledUICulture,@"javascript:$find('{0}').exportAudio()", ClientID));
            tmmExport.SetInactiveCssClass("button");
            // Both buttons start inactive, styled with the "button" class set for that state.
            tmmExport.SetActive(false);

            tmmCancel.SetText(LocalizationUtility.GetResourceString("STR_CANCEL_BUTTON"));
            tmmCancel.SetNavigateHref(String.Format(System.Globalization.CultureInfo.InstalledUICulture,@"javascript:$find('{0}').closeDialogue()", ClientID));
            tmmCancel.SetInactiveCssClass("button");
            tmmCancel.SetActive(false);
        }

        public override void DataBind()
        {
            base.DataBind();
            // Topics are scoped to the signed-in user and the current export session, and both ids
            // come from the request's user context and session.
            var userId = new SelvivikId(UserContext.UserId);
            var exportSessionId = new SelvivikId(UserSession.GetSession(SessionType.Export));
            rptData.DataSource = BpThematicWorkshop.Instance.GetTopics(userId, exportSessionId);
            rptData.DataBind();
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            this.InitControlProperties();

            if (!IsPostBack)
            {
                this.DataBind();
            }
        }
    }
}
