using System;
using System.ComponentModel;
using System.Globalization;
using System.Web.UI;
using AjaxControlToolkit;
using Selvivik.TellMeMore.Types;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// WebControl Proposal
    /// </summary>
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.RightWord.Proposal", "Selvivik.TellMeMore.WebControls.Learning.RightWord.Common.Proposal.js")]
    public class Proposal : AjaxScriptControlBase
    {
        /// <summary>
        /// css name
        /// </summary>
        private const string CSSCLASS_UNSELECT_ODDITEM = "";

        /// <summary>
        /// Cssclass_s the unselect_ event item css.
        /// </summary>
        private const string CSSCLASS_UNSELECT_EVENTITEM = "evenItem";

        /// <summary>
        /// Cssclass_selects the item.
        /// </summary>
        private const string CSSCLASS_SELECT_ITEM = "current";

        /// <summary>
        /// radio value
        /// </summary>
        private string _radioValue;

        /// <summary>
        /// help word
        /// </summary>
        private string _helpWord;

        /// <summary>
        /// group Id
        /// </summary>
        private string _groupId;

        /// <summary>
        /// _index
        /// </summary>
        private int _index;

        /// <summary>
        /// is select
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// current state
        /// </summary>
        private StateType _state;

        /// <summary>
        /// property changed event handler
        /// </summary>
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// select item css
        /// </summary>
        private string _selectItemCss = CSSCLASS_SELECT_ITEM;

        /// <summary>
        /// is enabled
        /// </summary>
        private bool _enable = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="Proposal"/> class.
        /// </summary>
        public Proposal()
        {
        }

        /// <summary>
        /// Gets the JS object id.
        /// </summary>
        /// <value>The JS object id.</value>
        [ClientPropertyName("id")]
        [ExtenderControlProperty]
        public string JSObjectId
        {
            get
            {
                // The browser object is registered under the server ClientID, so the script can
                // find the element by the same id.
                return ClientID;
            }
        }

        /// <summary>
        /// Gets or sets the radio value.
        /// </summary>
        /// <value>The radio value.</value>
        public string RadioValue
        {
            get
            {
                return _radioValue;
            }

            set
            {
                _radioValue = value;
                // Every setter below fires PropertyChanged after storing the value, so a handler
                // always reads the new value. Subclasses restyle through this event.
                raisePropertyEvent("RadioValue");
            }
        }

        /// <summary>
        /// Gets or sets the help word.
        /// </summary>
        /// <value>The help word.</value>
        public string HelpWord
        {
            get
            {
                return _helpWord;
            }

            set
            {
                _helpWord = value;
                raisePropertyEvent("HelpWord");
            }
        }

        /// <summary>
        /// Gets or sets the group id.
        /// </summary>
        /// <value>The group id.</value>
        [ClientPropertyName("groupId")]
        [ExtenderControlProperty]
        public string GroupId
        {
            get
            {
                return _groupId;
            }

            set
            {
                _groupId = value;
                raisePropertyEvent("GroupId");
            }
        }

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        /// <value>The index.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("index")]
        public int Index
        {
            get
            {
                return _index;
            }

            set
            {
                _index = value;
                raisePropertyEvent("Index");
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is selected; otherwise, <c>false</c>.
        /// </value>
        [ExtenderControlProperty]
        [ClientPropertyName("isSelected")]
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                _isSelected = value;
                raisePropertyEvent("IsSelected");
            }
        }  

        /// <summary>
        /// Gets or sets the select item css.
        /// </summary>
        /// <value>The select item css.</value>
        [ClientPropertyName("selectItemCss")]
        [ExtenderControlProperty]
        public string SelectItemCss
        {
            // SelectItemCss does not raise PropertyChanged, so changing it never triggers a
            // restyle.
            get { return _selectItemCss; }
            set { _selectItemCss = value; }
        }

        /// <summary>
        /// Gets or sets the unselect item css.
        /// </summary>
        /// <value>The unselect item css.</value>
        [ClientPropertyName("unselectItemCss")]
        [ExtenderControlProperty]
        public string UnselectItemCss { get; set; }  

        /// <summary>
        /// Gets or sets a value indicating whether this item enable ctrl.
        /// </summary>
        /// <value><c>true</c> if enable; otherwise, <c>false</c>.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("enable")]
        public bool Enable
        {
            get
            {
                return _enable;
            }

            set
            {
                _enable = value;
                raisePropertyEvent("Enable");
            }
        }

        /// <summary>
        /// Gets the state as a string.
        /// </summary>
        /// <value>The state.</value>
        [ExtenderControlProperty]
        [ClientPropertyName("state")]
        public string StateString
        {
            get
            {
                // The state goes to the browser as its integer value, for example "2", not as the
                // enum name. The browser script must use the same numbering as StateType.
                return ((int)State).ToString(CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>The state.</value>
        public StateType State
        {
            get
            {
                return _state;
            }

            set
            {
                _state = value;
                raisePropertyEvent("State");
            }
        }

        /// <summary>
        /// The property changed event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                _propertyChanged += value;
            }

            remove
            {
                _propertyChanged -= value;
            }
        }

        /// <summary>
        /// Raises the PreRender event.
        /// </summary>
        /// <param name="e">An EventArgs containing the event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            // Rows alternate by Index: even indexes, including 0, get "evenItem" and odd ones get
            // no class. This replaces any UnselectItemCss set earlier, so a value assigned before
            // PreRender is lost.
            if (Index % 2 == 0)
            {
                UnselectItemCss = CSSCLASS_UNSELECT_EVENTITEM;
            }
            else
            {
                UnselectItemCss = CSSCLASS_UNSELECT_ODDITEM;
            }

            base.OnPreRender(e);
            // Descriptors are registered after base.OnPreRender, so the values sent to the script
            // include the UnselectItemCss chosen just above.
            ScriptManager.RegisterScriptDescriptors(this);
        }
        /// <summary>
        /// Renders the output markup for the control that the server control class derives from.
        /// </summary>
        /// <param name="writer">Receives the markup.</param>
        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
        }

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="property">The property.</param>
        private void raisePropertyEvent(string property)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
    }
}
