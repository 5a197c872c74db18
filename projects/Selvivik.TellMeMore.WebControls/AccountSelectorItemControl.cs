using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.Design;
using AjaxControlToolkit;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls
{
    /// <summary>
    /// This control is for learners to select their accounts
    /// </summary>
	[HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Common.TMMEntry.AccountSelector.AccountSelectorItem.Html.AccountSelectorItemControl.htm", "Selvivik.TellMeMore.WebControls")]
    public class AccountSelectorItemControl : AjaxScriptControlBase
    {
        /// <summary>
        /// the display content
        /// </summary>
        public string Text { get; set; }

        private SelvivikButton _button = new SelvivikButton();

        /// <summary>
        /// Gets the button.
        /// </summary>
        /// <value>The button.</value>
        public SelvivikButton Button
        {
            get
            {
                return _button;
            }
        }

        /// <summary>
        /// Gets or sets the server trigger.
        /// </summary>
        /// <value>The server trigger.</value>
        public Control ServerTrigger { get; set; }

        /// <summary>
        /// Gets or sets the name of the server trigger event.
        /// </summary>
        /// <value>The name of the server trigger event.</value>
        public string ServerTriggerEventName { get; set; }

        /// <summary>
        /// Gets or sets the server trigger event args.
        /// </summary>
        /// <value>The server trigger event args.</value>
        public string ServerTriggerEventArgs { get; set; }

        /// <summary>
        /// Adds the server trigger event args.
        /// </summary>
        /// <param name="args">The args.</param>
        public void AddServerTriggerEventArgs(string args)
        {
            // The arguments are added straight to the inner button and are not held in
            // ServerTriggerEventArgs on this control.
            _button.ServerTriggerEventArgs.Add(args);
        }

        /// <summary>
        /// Initializations this instance.
        /// </summary>
        public void Initialization()
        {
            // Initialization must be called by the owner after Text and the trigger properties are
            // set, because CreateChildControls does nothing and the button is added here only.
            _button.SetText(Text);
            _button.SetInactiveCssClass("");
            _button.SetActive(false);
            _button.ServerTrigger = ServerTrigger;
            _button.ServerTriggerEventName = ServerTriggerEventName;
            // Calling this more than once adds the same button again.
            Controls.Add(Button);
        }

        /// <summary>
        /// Creates the child controls.
        /// </summary>
        protected override void CreateChildControls()
        {
        }

        /// <summary>
		/// Renders the HTML opening tag of the control to the specified writer. 
		/// </summary>
		/// <param name="writer">A <see cref="T:System.Web.UI.HtmlTextWriter"></see> that represents the output stream to render HTML content on the client.</param>
		protected override void Render(System.Web.UI.HtmlTextWriter writer)
		{
			base.Render(writer);
		}
    }
}
