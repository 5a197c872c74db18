using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Selvivik.Web.WebControls;
using Selvivik.Web;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.InterlocutorControl", "Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.InterlocutorControl.InterlocutorControl.js")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.InterlocutorControl.InterlocutorControl.htm", "Selvivik.TellMeMore.WebControls")]
    [ToolboxData("<{0}:InterlocutorControl runat=server></{0}:InterlocutorControl>")]
    public class InterlocutorControl : AjaxScriptControlBase
    {
        /// <summary>
        /// CSS class of the "active" interlocutor style 
        /// </summary>
        private const string CSSCLASS_ACTIVE = "activeRobot";

        /// <summary>
        /// CSS class of the "inactive" interlocutor style 
        /// </summary>
        private const string CSSCLASS_INACTIVE = "inactiveRobot";

        /// <summary>
        /// Returns the id on DOM of this location
        /// </summary>
        [ClientPropertyName("id")]
        [ExtenderControlProperty]
        public string JSObjectId
        {
            get
            {
                return ClientID;
            }
        }
        

        /// <summary>
        /// Returns the client-type id of the role name
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("roleNameId")]
        public string RoleNameId
        {
            // The suffix ids must match the element ids in the InterlocutorControl HTML template.
            get { return ClientID + "_r"; }
        }

        /// <summary>
        /// Returns the client-type id of the user name
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("userNameId")]
        public string UserNameId
        {
            get { return ClientID + "_u"; }
        }
        
        /// <summary>
        /// Returns the client-type id of the interlocutor image
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("interlocutorImageId")]
        public string InterlocutorImageId
        {
            // This uses the suffix "_i", as ContextControl.IconId does. The two ids are distinct
            // only because each ClientID is different.
            get { return ClientID + "_i"; }
        }

        /// <summary>
        /// Returns the client-type id of the control that contains the username and the role name.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("nameContainerId")]
        public string NameContainerId
        {
            // This uses the suffix "_n", as AudioControlBase.NextButtonId does, and stays unique
            // only because each ClientID is different.
            get { return ClientID + "_n"; }
        }

        /// <summary>
        /// The names and image are sent to the client as values, so the script can update them
        /// without a postback.
        /// </summary>
        [ClientPropertyName("roleName")]
        [ExtenderControlProperty]
        public string RoleName { get; set; }

        [ClientPropertyName("userName")]
        [ExtenderControlProperty]
        public string UserName { get; set; }

        [ClientPropertyName("interlocutorImage")]
        [ExtenderControlProperty]
        public string InterlocutorImage { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("activeCss")]
        public string ActiveCss
        {
            get { return CSSCLASS_ACTIVE; }
        }

        [ClientPropertyName("inactiveCss")]
        [ExtenderControlProperty]
        public string InactiveCss
        {
            get { return CSSCLASS_INACTIVE; }
        }

        public bool Display { get; set; }

        /// <summary>
        /// Display false gives "none" and hides the whole speaker box.
        /// </summary>
        public string DisplayControl
        {
            get
            {
                if (!Display)
                    return "none";
                else
                    return "block";
            }
        }
        

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Registered after base pre-render, so the properties it reads have their final
            // values.
            ScriptManager.RegisterScriptDescriptors(this);
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            base.Render(writer);
        }
    }
}
