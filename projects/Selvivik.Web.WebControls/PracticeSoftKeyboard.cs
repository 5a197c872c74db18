/*
 * A soft keyboard with its own client script that switches to floating display in pre-render,
 * after the base pre-render, overriding any mode the page set earlier.
 */
using System;
using System.Web.UI;
using AjaxControlToolkit;

namespace Selvivik.Web.WebControls {
    [ClientScriptResource("Selvivik.Web.WebControls.PracticeSoftKeyboard", "Selvivik.Web.WebControls.SoftKeyboard.Script.PracticeSoftKeyboard.js")]
    public class PracticeSoftKeyboard: SoftKeyboard {
        protected override void OnPreRender(EventArgs e) {
            base.OnPreRender(e);

            this.DisplayMode = DisplayMode.Floating;
        }
    }
}
