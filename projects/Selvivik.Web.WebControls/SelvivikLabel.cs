/*
 * Renders a Label whose values are copied from this control on each render. Text is read through
 * the state helpers with a null default and ToolTip with an empty default. Render calls
 * AddAttributesToRender itself, which makes sure the Label is in Controls, copies Text, ToolTip
 * and AssociatedControlId onto it and queues this control's attributes on the writer, so the
 * Label's begin tag carries both sets. AssociatedControlId is a plain field, unlike Text and
 * ToolTip.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Selvivik.Web.WebControls
{
    /// <summary>
    /// Keeps Text and ToolTip in control state helpers and renders them through an inner Label that
    /// is added to Controls as a child control.
    /// </summary>
    public class SelvivikLabel : AjaxScriptControlBase
    {
        Label _label;

        public SelvivikLabel()
        {
            // The Label is made once here, so CreateChildControls only adds it and never recreates
            // it.
            _label = new Label();
        }

        public string Text
        {
            get { return GetStateValue<string>("Text", null); }
            set { SetStateValue("Text", value); }
        }

        public override string ToolTip
        {
            get { return GetStateValue<string>("ToolTip", string.Empty); }
            set { SetStateValue("ToolTip", value); }
        }

        string _associatedControlId;
        [TypeConverterAttribute(typeof(AssociatedControlConverter)), IDReferenceProperty]
        public virtual string AssociatedControlId
        {
            get { return _associatedControlId; }
            set { _associatedControlId = value; }
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            Controls.Add(_label);
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            EnsureChildControls();
            _label.Text = Text;
            _label.ToolTip = ToolTip;
            _label.AssociatedControlID = _associatedControlId;

            base.AddAttributesToRender(writer);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            this.AddAttributesToRender(writer);

            _label.RenderControl(writer);
        }
    }
}
