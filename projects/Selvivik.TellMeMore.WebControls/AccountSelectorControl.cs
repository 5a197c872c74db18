using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web.UI.Design;
using AjaxControlToolkit;
using Selvivik.Web.WebControls;
using Selvivik.Web;

namespace Selvivik.TellMeMore.WebControls
{
    /// <summary>
    /// A  container control of AccountSelectorItemControl
    /// </summary>
	[HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Common.TMMEntry.AccountSelector.AccountSelector.Html.AccountSelectorControl.htm", "Selvivik.TellMeMore.WebControls")]
    public class AccountSelectorControl : AjaxScriptControlBase
    {
        private System.Web.UI.WebControls.PlaceHolder _mainContainer = new System.Web.UI.WebControls.PlaceHolder();
	
		/// <summary>
        /// Gets the main container.
        /// </summary>
        /// <value>The main container.</value>
        public System.Web.UI.WebControls.PlaceHolder MainContainer
        {
            get
            {
                return _mainContainer;
            }
        }

        /// <summary>
        /// Initializations this instance.
        /// </summary>
        private void Initialization()
        {
            // The placeholder is added when child controls are created; items added through
            // AddItem go into the placeholder, so they render inside it.
            Controls.Add(_mainContainer);
        }

        /// <summary>
        /// Adds the item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void AddItem(AccountSelectorItemControl item)
        {
            _mainContainer.Controls.Add(item);
        }

        /// <summary>
        /// Creates the child controls.
        /// </summary>
        protected override void CreateChildControls()
        {
            Initialization();
        }
    }
}
