/*
 * An empty ControlDesigner subclass whose type name matches the one SoftKeyboard's Designer
 * attribute gives; it adds no behavior.
 */
using System.ComponentModel.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;

using Selvivik.Web.WebControls;
using AjaxControlToolkit;
using Selvivik.Web;

namespace Selvivik.Web.WebControls {
    public class SoftKeyboardDesigner: ControlDesigner {
        #region CONSTRUCTOR
        public SoftKeyboardDesigner() {
        }
        #endregion
    }
}
