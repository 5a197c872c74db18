/*
 * Ajax script control for a zoom slider whose client behavior comes from the ZoomBar.js resource.
 * OnPreRender registers its script descriptors with the page's ScriptManager, so one must be on
 * the page. Render writes one container div holding zoom-in, bar, zoom-out and slipper divs.
 */
using System;
using System.Web.UI;

using AjaxControlToolkit;

namespace Selvivik.Web.WebControls
{
    [ClientScriptResource("Selvivik.Web.WebControls.ZoomBar", "Selvivik.Web.WebControls.ZoomBar.ZoomBar.js")]
    public class ZoomBar : AjaxScriptControlBase
    {
        #region Constant Variable

        private const string HTML_FORMAT = "<div id='{0}' class='{1}'><div id='{2}' class='zoomIn normal'></div><div id='{3}' class='bar'></div><div id='{4}' class='zoomOut normal'></div><div id='{5}' class='slipper normal'></div></div>";
        
        #endregion

        #region Properties

        public string CssClass { get; set; }

        #endregion

        #region System/Custom Events

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            ScriptManager.GetCurrent(Page).RegisterScriptDescriptors(this);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Child ids add a suffix to ClientID after a bar character. Example: ClientID zb1
            // gives zb1|ZoomIn, zb1|Bar, zb1|ZoomOut and zb1|Slipper. A null CssClass renders an
            // empty class.
            writer.Write(HTML_FORMAT, 
                ClientID, 
                CssClass,
                ClientID + "|ZoomIn",
                ClientID + "|Bar",
                ClientID + "|ZoomOut",
                ClientID + "|Slipper");
        }

        #endregion
    }
}
