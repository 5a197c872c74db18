/*
 * Server-side half of a progress bar that has a client-side script component. It sends the client
 * only its object id, which equals the server ClientID. It registers its script descriptors during
 * pre-render, and rendering is left to the base class.
 */
using System;
using System.Web.UI;
using AjaxControlToolkit;
using Selvivik.Web.WebControls;
using Selvivik.Web;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ToolboxData("<{0}:ScriptProgressBar runat=server></{0}:ScriptProgressBar>")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.ScriptProgressBar.ScriptProgressBar.htm","Selvivik.TellMeMore.WebControls")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.ScriptProgressBar","Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.ScriptProgressBar.ScriptProgressBar.js")]
    public class ScriptProgressBar : AjaxScriptControlBase
    {                
        public ScriptProgressBar()
        {                   
        }
            
        /// <summary>
        /// The client object id equals ClientID, so a client lookup by that id finds this control's
        /// component.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("id")]
        public string JSObjectId
        {
            get { return this.ClientID; }
        }

        #region Overrides
        /// <summary>
        /// On PreRender
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnPreRender(EventArgs e)
        {
            // The base runs first, and then the descriptors are registered. Without the
            // registration call, no client component is emitted for the bar.
            base.OnPreRender(e);
            this.ScriptManager.RegisterScriptDescriptors(this);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
        }
        #endregion Overrides        
    }
}
