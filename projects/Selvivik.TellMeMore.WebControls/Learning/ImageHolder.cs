/*
 * Script control for an image, tied by its class attributes to an embedded client script and an
 * HTML template. Its client-side id is the server ClientID. During pre-render it registers its
 * script descriptors with the ScriptManager.
 */
using System;
using System.Web.UI;
using AjaxControlToolkit;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ToolboxData("<{0}:ImageHolder runat=server></{0}:ImageHolder>")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.ImageHolder", "Selvivik.TellMeMore.WebControls.Learning.Writing.ImageHolder.ImageHolder.js")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.Writing.ImageHolder.ImageHolder.htm", "Selvivik.TellMeMore.WebControls")] 
    public class ImageHolder : AjaxScriptControlBase
    {
        [ExtenderControlProperty]
        [ClientPropertyName("id")]
        public string JSObjectId { get { return ClientID; } }
        /// <summary>
        /// Not marked as an extender property, so it is not serialized into the client descriptor.
        /// </summary>
        public String ImageUrl { get; set; }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Runs after base pre-render, so the descriptors are registered once the base class
            // has finished its pre-render work.
            ScriptManager.RegisterScriptDescriptors(this);
        }

        protected override void Render(HtmlTextWriter writer)
        { 
            base.Render(writer);
        }
        
    }
}
