/*
 * A drop-down list implementing IInputControl. Value converts the selection to and from the type
 * named by ValueDataType. Rendering depends on Hidden and ViewMode: a hidden field, a read-only
 * label showing the selected text, or the normal list. ValueDataType is kept in control state,
 * registered in OnInit, so it survives postbacks even when view state is off. SaveControlState and
 * LoadControlState store it either alongside the base state in a Pair or on its own as a string.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Selvivik.Types;
using System.Globalization;
using Selvivik.Web.WebControls;

namespace Selvivik.Web.WebControls
{
    public class SelvivikDropDownList : DropDownList,IInputControl
    {
        #region Fileds,Attributes,Properties

        private bool _hidden=false;

        /// <summary>
        /// Holds a full type name such as "System.DateTime", which Value compares against
        /// Type.ToString().
        /// </summary>
        private string _valueDataType = string.Empty;

        /// <summary>
        /// Insert is the default, which renders the normal list.
        /// </summary>
        private ViewMode _viewMode = ViewMode.Insert;

        #region IInputControl Members

        public string Id
        {
            get { return this.ID; }
            set { this.ID = value; }
        }

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
        public object Value
        {
            get
            {       
                // The name must match exactly. Any other name, including an empty one, returns the
                // raw SelectedValue string.
                if (typeof(SelvivikId).ToString().Equals(_valueDataType))
                {
                    return new SelvivikId(SelectedValue);
                }
                else 
                    if (typeof(DateTime).ToString().Equals(_valueDataType))
                {
                    // Parsed with the current UI culture, the same culture the setter uses to
                    // format dates. Text that is not a date makes DateTime.Parse throw.
                    return DateTime.Parse(SelectedValue, CultureInfo.CurrentUICulture);
                }

                return SelectedValue;
            }
            set
            {
                SelvivikId id = value as SelvivikId;
                if (id != null)
                {
                    // A SelvivikId selects the item whose value equals its Value string.
                    SelectedValue = id.Value;
                }
                else if (value is DateTime)
                {
                    // Formatted with the current UI culture, so list item values must be dates
                    // written in that same culture to match.
                    SelectedValue = ((DateTime)value).ToString(CultureInfo.CurrentUICulture);
                }
                else
                {
                    // Any other value is selected by its ToString result, and null passes null.
                    SelectedValue = value != null ? value.ToString() : null;
                }
            }
        }

        public string ValueDataType
        {
            get
            {
                return _valueDataType;
            }
            set
            {
                _valueDataType = value;
            }
        }

        public bool Hidden
        {
            get
            {
                return _hidden;
            }
            set
            {
                _hidden = value;
            }
        }

        public ViewMode ViewMode
        {
            get
            {
                return _viewMode;
            }
            set
            {
                _viewMode = value;
            }
        }
		/// <summary>
		/// Outputs server control content to a provided HTML writer for display in a client browser.
		/// </summary>
		/// <param name="writer">An <see cref="T:System.Web.UI.HtmlTextWriter"/> that represents the output stream to render HTML content on the client.</param>
        protected override void Render(HtmlTextWriter writer)
        {
            if (Hidden) 
            {
                // Renders only a hidden field, named by UniqueID and carrying Text, which for a
                // list control is the selected value; no list markup is written.
                HiddenField _hid = new HiddenField();
                _hid.ID = this.UniqueID;
                _hid.Value = this.Text;
                _hid.RenderControl(writer);
                return;
            }

            if (ViewMode == ViewMode.Browse) 
            {
                // Browse mode shows only the selected item's text, or an empty label when nothing
                // is selected.
                System.Web.UI.WebControls.Label _viewMode = new System.Web.UI.WebControls.Label();
                _viewMode.ID = this.UniqueID;
                _viewMode.Text = this.SelectedItem != null ? this.SelectedItem.Text : string.Empty;
                _viewMode.RenderControl(writer);
                return;
            }

            base.Render(writer);

        }
        #endregion
    
        #endregion

        #region Overriden Methods

        protected override object SaveControlState()
        {
            object _baseControlState = base.SaveControlState();

            // _valueDataType starts as an empty string, so this branch runs unless null was
            // assigned.
            if (this._valueDataType != null)
            {
                if (_baseControlState != null)
                {
                    // The Pair holds the base state first and the type name second;
                    // LoadControlState unpacks them in that order.
                    return new Pair(_baseControlState, _valueDataType);
                }
                else
                {
                    // With no base state, the bare string is saved, and LoadControlState
                    // recognizes it by its type.
                    return _valueDataType;
                }
            }
            return _baseControlState;
        }

        protected override void LoadControlState(object savedState)
        {
            if (savedState != null)
            {
                Pair _container = savedState as Pair;

                if (_container != null)
                {
                    base.LoadControlState(_container.First);
                    this._valueDataType = _container.Second as string;
                    return;
                }

                // A bare string is read as the type name, matching the single-value branch of
                // SaveControlState.
                string _valueDataType = savedState as string;

                if (_valueDataType != null)
                {
                    this._valueDataType = _valueDataType;
                    return;
                }

                // Any other saved value is base state, stored when _valueDataType was null.
                base.LoadControlState(savedState);
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Without this registration, SaveControlState and LoadControlState are not called.
            this.Page.RegisterRequiresControlState(this);
        }
        #endregion
    }
}
