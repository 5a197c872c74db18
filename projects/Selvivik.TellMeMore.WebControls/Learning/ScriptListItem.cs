/*
 * Carries the data for one script list entry to a client component. Each property is an automatic
 * property marked for the client under its ClientPropertyName name, and OnPreRender registers the
 * script descriptors that deliver them. No server-side code here reads or changes these values.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.Web.Common;

using AjaxControlToolkit;

using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ToolboxData("<{0}:ScriptListItem runat=server></{0}:ScriptListItem>")]
    [HtmlTemplateResource(
        "Selvivik.TellMeMore.WebControls.Learning.RolePlaying.ScriptList.Html.ScriptListItem.htm",
        "Selvivik.TellMeMore.WebControls"
    )]
    [ClientScriptResource(
        "Selvivik.TellMeMore.WebControls.Learning.RolePlaying.ScriptListItem",
        "Selvivik.TellMeMore.WebControls.Learning.RolePlaying.ScriptList.Script.ScriptListItem.js")]
    public class ScriptListItem : AjaxScriptControlBase
    {
        [ClientPropertyName("imageUrl")]
        [ExtenderControlProperty]
        public string ImageUrl
        {
            get;

            set;
        }

        [ClientPropertyName("actorName")]
        [ExtenderControlProperty]
        public string ActorName
        {
            get;

            set;
        }

        [ClientPropertyName(("actorLines"))]
        [ExtenderControlProperty]

        public string ActorLines
        {
            get;

            set;
        }

        /// <summary>
        /// The client name is theid, separate from the control's own id. Unset string properties
        /// here stay null.
        /// </summary>
        [ClientPropertyName("theid")]
        [ExtenderControlProperty]
        public string TheId
        {
            get;

            set;
        }

        /// <summary>
        /// StartTime and AllIndex are integers that default to 0, while OneScriptTime and LineIndex
        /// are strings, so the client receives them in those forms.
        /// </summary>
        [ClientPropertyName("startTime")]
        [ExtenderControlProperty]
        public int StartTime
        {
            get;

            set;
        }

        [ClientPropertyName("oneScriptTime")]
        [ExtenderControlProperty]
        public string OneScriptTime
        {
            get;

            set;
        }

        [ClientPropertyName("lineIndex")]
        [ExtenderControlProperty]
        public string LineIndex
        {
            get;

            set;
        }

        [ClientPropertyName("allindex")]
        [ExtenderControlProperty]
        public int AllIndex
        {
            get;
            set;
        }

        [ClientPropertyName("mainSubId")]
        [ExtenderControlProperty]
        public string MainSubId
        {
            get;
            set;
        }

        /// <summary>
        /// The client name is allListIds. The value is passed through exactly as set, with no
        /// formatting applied here.
        /// </summary>
        [ClientPropertyName("allListIds")]
        [ExtenderControlProperty]
        public string AllListIDs
        {
            get;
            set;
        }

        #region Overrides

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Registers the descriptors during pre-render, so every property must be set before
            // this point to reach the client.
            ScriptManager.RegisterScriptDescriptors(this);
        }
        #endregion
    }
}
