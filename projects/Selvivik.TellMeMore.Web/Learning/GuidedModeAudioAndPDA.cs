/*
 * Export dialog for guided mode that serves both audio and PDA exports, chosen by the numeric t
 * query-string value. OnInit parses t into ExportType, then sets up the description and buttons
 * for that type. On first load only, it then binds the current level's sequences into two
 * side-by-side data lists. The order matters because InitControlProperties and DataBind both read
 * ExportType, so it must be assigned first. When t is missing or empty, none of these steps run
 * and the controls keep their markup defaults.
 */
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.Script.Serialization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessProcesses;
using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Export;
using Selvivik.Web.WebControls;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.Localization;

namespace Selvivik.TellMeMore.Web.Learning
{
    [AjaxControlToolkit.ClientScriptResource("Selvivik.Web.WebControls.GuidedModeAudioAndPDA", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.AudioAndPDAExports.Script.GuidedModeAudioAndPDA.js")]
    public class GuidedModeAudioAndPDA : ExportsBaseScriptUserControl
    {
		#region Controls
        protected Localize locDescription;

        protected GuidedModeDataList tmmGuidedModeDataListLeft;
		protected GuidedModeDataList tmmGuidedModeDataListRight;

        protected SelvivikButton tmmExport;
        protected SelvivikButton tmmCancel;
		#endregion

        private void InitControlProperties()
        {
            //strings
            this.locDescription.Text = LocalizationUtility.GetResourceString(this.ExportType == ExportType.Audio ? "STR_AUDIO_EXPORT_SELECT_LESSON_DESCRIPTION" : "STR_PDA_EXPORT_SELECT_LESSON_DESCRIPTION");

            //buttons
            string action = this.ExportType == ExportType.Audio ? "exportAudio()" : "exportPDA()";
            
            //export
            if(this.ExportType == ExportType.Audio)
            {
                this.tmmExport.SetText(LocalizationUtility.GetResourceString("STR_BEGIN_EXPORT_BUTTON"));
            }
            else
            {
                this.tmmExport.SetText(LocalizationUtility.GetResourceString("STR_BEGIN_EXPORT_BUTTON"));
            }
            
            // For a control whose ClientID is dlg, this produces
            // javascript:$find('dlg').exportAudio(), which calls the method on the client
            // component registered under that ID.
            this.tmmExport.SetNavigateHref(String.Format(System.Globalization.CultureInfo.InstalledUICulture, @"javascript:$find('{0}').{1}", this.ClientID, action));
            this.tmmExport.SetInactiveCssClass("button");
            this.tmmExport.SetActive(false);

            this.tmmCancel.SetText(LocalizationUtility.GetResourceString("STR_CANCEL_BUTTON"));
            this.tmmCancel.SetNavigateHref(String.Format(System.Globalization.CultureInfo.InstalledUICulture, @"javascript:$find('{0}').closeDialogue()", this.ClientID));
            this.tmmCancel.SetInactiveCssClass("button");
            this.tmmCancel.SetActive(false);
        }

        public override void DataBind()
        {
            var userId = new SelvivikId(UserContext.UserId);
            var userCulture = UserContext.InterfaceCulture;
            var exportSessionId = new SelvivikId(UserSession.GetSession(SessionType.Export));

            // The level comes from the user's state in the export session. Its sequences are
            // fetched in the user's interface culture.
            SelvivikId currentLevelId = ActivityCatalogue.GetCurrentLevelId(userId, exportSessionId);
            Collection<Sequence> sequences = ActivityCatalogue.GetSequences(userId, exportSessionId, currentLevelId, userCulture);

            Collection<Sequence> leftArmSequences = new Collection<Sequence>();
            Collection<Sequence> rightArmSequences = new Collection<Sequence>();

            // With 5 sequences halfLimit is 2, so indices 0..2 go left and 3..4 right; with 4,
            // halfLimit is 1, so 0..1 go left and 2..3 right.
            int halfLimit = (sequences.Count - 1) / 2;
            for(int i = 0; i < sequences.Count; i++)
            {
                if(i <= halfLimit)
                {
                    leftArmSequences.Add(sequences[i]);
                }
                else
                {
                    rightArmSequences.Add(sequences[i]);
                }
            }
            // The left column is never shorter, because it holds the first ceil(n/2) sequences.
            // This line pads the right column with one blank Sequence so both lists get the same
            // row count. Example: 1 sequence gives halfLimit 0, left 1 and right 0, then one blank
            // is added on the right. 0 sequences give halfLimit (-1)/2 = 0 by truncation, the loop
            // never runs, and both lists stay empty.
            if(rightArmSequences.Count < leftArmSequences.Count)
            {
                rightArmSequences.Add(new Sequence());
            }

            this.tmmGuidedModeDataListLeft.DataSource = leftArmSequences;
            this.tmmGuidedModeDataListRight.DataSource = rightArmSequences;
            // The data lists need the export type to render the right per-row options; both are
            // set before the base DataBind below binds the lists.
            this.tmmGuidedModeDataListLeft.ExportType = this.ExportType;
            this.tmmGuidedModeDataListRight.ExportType = this.ExportType;
            base.DataBind();
        }

        [AjaxControlToolkit.ClientPropertyName("pdaMaxFilesLimit")]
        [AjaxControlToolkit.ExtenderControlProperty]
        public string PDAMaxFilesLimit
        {
            get
            {
                // Formatted with the invariant culture so the client script receives the number
                // independently of the server's culture.
                return BpExportMediaGuidedMode.Instance.PDAMaxFilesLimit.ToString(CultureInfo.InvariantCulture);
            }
        }

        [AjaxControlToolkit.ClientPropertyName("pdaSuccessText")]
        [AjaxControlToolkit.ExtenderControlProperty]
        public string PdaSuccessText
        {
            get
            {
                return LocalizationUtility.GetResourceString("STR_EXPORT_DOWNLOAD_TITLE");
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            String exportTypeStr = Request.QueryString["t"];
            if (!String.IsNullOrEmpty(exportTypeStr))
            {
                // int.Parse throws FormatException on non-numeric text. The cast accepts any
                // integer, including one that matches no ExportType member, and
                // InitControlProperties handles such a value like PDA.
                this.ExportType = (ExportType)int.Parse(exportTypeStr);

                this.InitControlProperties();

                if (!IsPostBack)
                {
                    this.DataBind();
                }
            }
        }
    }
}
