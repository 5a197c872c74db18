/*
 * Supplies the client-side export component with its shared settings. Each property marked
 * ExtenderControlProperty is read when the control renders and is sent to the script under its
 * ClientPropertyName, so the getters compute their values on every render instead of storing them.
 * ExportType is the only settable property here, and GuidedModeAudioAndPDA assigns it from the
 * query string before rendering.
 */
using System;
using System.Web.UI;
using System.Web.Script.Serialization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.BusinessProcesses;
using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.Types;
using Selvivik.TellMeMore.BusinessData.Export;
using Selvivik.TellMeMore.Localization;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode;
using System.Web.UI.WebControls;

namespace Selvivik.TellMeMore.Web.Learning
{
    public class ExportsBaseScriptUserControl : AjaxControlToolkit.ScriptUserControl
    {
        /// <summary>
        /// Renders the control's outer element as a div.
        /// </summary>
        public ExportsBaseScriptUserControl() : base(HtmlTextWriterTag.Div) {}

        [AjaxControlToolkit.ExtenderControlProperty]
        [AjaxControlToolkit.ClientPropertyName("pageExtenderId")]
        [IDReferenceProperty]
        public string PageExtenderId
        {
            get
            {
                // The hosting page must be a Loader. On any other page the as-cast yields null,
                // and reading PageExtender then throws NullReferenceException. The ID is passed so
                // the script can reference the page extender.
                return (Page as Selvivik.TellMeMore.Web.TellMeMore.Learning.Loader).PageExtender.ID;
            }
        }


        [AjaxControlToolkit.ClientPropertyName("exportType")]
        [AjaxControlToolkit.ExtenderControlProperty]
        public ExportType ExportType { get; set; }

        [AjaxControlToolkit.ClientPropertyName("exportItemId")]
        [AjaxControlToolkit.ExtenderControlProperty]
        public string ExportItemId { get { return Request.QueryString["sid"]; } }

        [AjaxControlToolkit.ClientPropertyName("downloadLinkText")]
        [AjaxControlToolkit.ExtenderControlProperty]
        public string DownloadLinkText
        {
            get
            {
                return LocalizationUtility.GetResourceString("STR_SAVE_BUTTON");
            }
        }

        [AjaxControlToolkit.ClientPropertyName("downloadBasePath")]
        [AjaxControlToolkit.ExtenderControlProperty]
        public string DownloadBasePath
        {
            get
            {
                // Computed by the medium URL helper on every read and passed to the script as
                // downloadBasePath.
                return MediumUtility.GetMediumUrlAddress(SelvivikId.Empty, String.Empty);
            }
        }

        [AjaxControlToolkit.ClientPropertyName("stopButtonText")]
        [AjaxControlToolkit.ExtenderControlProperty]
        public string StopButtonText
        {
            get
            {
                return LocalizationUtility.GetResourceString("STR_STOP_EXPORT_BUTTON");
            }
        }

        [AjaxControlToolkit.ExtenderControlProperty]
        [AjaxControlToolkit.ClientPropertyName("warningText")]
        public string WarningText
        {
            get
            {
                return LocalizationUtility.GetResourceString("STR_BEGIN_EXPORT_IMPOSSIBLE");
            }
        }
    }
}
