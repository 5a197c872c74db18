/*
 * Script control for a text label, tied by its class attributes to an embedded client script and
 * an HTML template. Its client-side id is the server ClientID. During pre-render it registers its
 * script descriptors with the ScriptManager.
 */
using System;
using System.Web.UI;
using AjaxControlToolkit;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ToolboxData("<{0}:TextMediumLabel runat=server></{0}:TextMediumLabel>")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.TextMediumLabel", "Selvivik.TellMeMore.WebControls.Learning.Writing.TextMediumLabel.TextMediumLabel.js")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.Writing.TextMediumLabel.TextMediumLabel.htm", "Selvivik.TellMeMore.WebControls")] 
    public class TextMediumLabel : AjaxScriptControlBase
    {
        [ExtenderControlProperty]
        [ClientPropertyName("id")]
        public string JSObjectId { get { return ClientID; } }
        /// <summary>
        /// Not an extender property, so the text stays server-side and is not part of the client
        /// descriptor.
        /// </summary>
        public String Text { get; set; }

        
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Called after base pre-render, so the descriptors are registered once the base work
            // is done.
            ScriptManager.RegisterScriptDescriptors(this);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
        }
        
    }
}
