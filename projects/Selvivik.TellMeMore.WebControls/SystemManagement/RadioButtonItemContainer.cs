/*
 * Groups RadioButtonItem controls and keeps their Checked flags in line with one selected index.
 * Items should be added through AddRadioButtonItem, which places each one both in the item list
 * and among the child controls. Selection uses only the list. The container id, the switch id and
 * the selected index are sent to the client descriptor.
 */
using System.Collections.ObjectModel;
using System.Web.UI;
using AjaxControlToolkit;
using Selvivik.Utility;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.SystemManagement
{
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.SystemManagement.RadioButtonItemContainerBehavior", "Selvivik.TellMeMore.WebControls.SystemManagement.UserOptions.Script.RadioButtonItemContainerBehavior.js")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.SystemManagement.UserOptions.Html.RadioButtonItemContainer.htm", "Selvivik.TellMeMore.WebControls")] 
    [ToolboxData("<{0}:RadioButtonItemContainer runat=server></{0}:RadioButtonItemContainer>")]
    public class RadioButtonItemContainer : AjaxScriptControlBase
    {
        public Collection<RadioButtonItem> RadioButtonItems
        {
            get { return _radioButtonItems; }
        }
        /// <summary>
        /// The list is mutable. Adding through RadioButtonItems directly skips Controls, so that
        /// item is not in the control tree.
        /// </summary>
        private Collection<RadioButtonItem> _radioButtonItems = new Collection<RadioButtonItem>();

        private int _selectedIndex;

        [ExtenderControlProperty]
        [ClientPropertyName("selectedIndex")]
        [PartialSerializable]
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            // Matches on each item's Index, not on its position in the list. With Indexes 0, 1 and
            // 2 and a value of 1, only the second item is checked. A value that no item has, such
            // as -1, unchecks every item. Items added afterwards are not updated.
            set
            {
                _selectedIndex = value;
                foreach (RadioButtonItem item in _radioButtonItems)
                {
                    item.Checked = (item.Index == value);
                }
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("containerId")]
        [PartialSerializable]
        public string ContainerId
        {
            get
            {
                return ClientID;
            }
        }
         
        [ExtenderControlProperty]
        [ClientPropertyName("switchId")]
        [PartialSerializable]
        public string SwitchId
        {
            get
            {
                // Uses UniqueID, the server naming form, whereas ContainerId uses ClientID.
                return UniqueID;
            }
        }
        
        public void AddRadioButtonItem(RadioButtonItem item)
        {
            // Adds the item to both the list and Controls, so it takes part in selection and in
            // the page lifecycle.
            _radioButtonItems.Add(item);
            Controls.Add(item);
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            ScriptManager.RegisterScriptDescriptors(this);
        }
    }
}
