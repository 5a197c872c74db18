namespace Selvivik.TellMeMore.WebControls
{
    using System;
    using System.Globalization;
    using System.Collections.ObjectModel;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using AjaxControlToolkit;

    using Selvivik.Web.WebControls;
    using Selvivik.Web;
    using Selvivik.TellMeMore.Controls;
    using Selvivik.TellMeMore.WebControls;
    
    /// <summary>
    /// Control for a list of level items.
    /// </summary>    

    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Common.TMMEntry.LevelList.LevelListControl.Html.LevelListControl.htm", "Selvivik.TellMeMore.WebControls")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.LevelListControlBehavior", 
        "Selvivik.TellMeMore.WebControls.Common.TMMEntry.LevelList.LevelListControl.Script.LevelListControlBehavior.js")]
    public class LevelListControl : AjaxScriptControlBase
    {
        /// <summary>
        ///  the seprator.
        /// </summary>
        private const string Separator = "+&+";

        
        /// <summary>
        /// the list item css.
        /// </summary>
        private const string CssListItem = "list";

        /// <summary>
        /// the unactivated and stressed css 
        /// </summary>
        private const string CssListItemStressedUnactivated = "listStressUnActivate";

        /// <summary>
        /// the activited css style.
        /// </summary>
        private const string CssListItemActivated = "activated";

        /// <summary>
        /// test Item Css.
        /// </summary>
        private const string CssTestItem = "testList";
        
        /// <summary>
        /// the result Item Css, when it is selected.
        /// </summary>
        private const string CssTestItemResult = "testResultSelected";

        /// <summary>
        /// the result css , when it will to be activated.
        /// </summary>
        private const string CssTestItemResultToActivate = "testResultToActivate";

        /// <summary>
        /// the result css , when it will to be unactivated and stressed.
        /// </summary>
        private const string CssTestItemResultStressUnActivate = "testResultStressUnActivate";

        /// <summary>
        /// the test item css , when it will be stressed and unactivated.
        /// </summary>
        private const string CssTestItemStressedUnactivated = "testStressUnActivate";

        /// <summary>
        /// the test item css , when it will be activated.
        /// </summary>
        private const string CssTestItemToActivated = "testedToActivate";

        /// <summary>
        /// the activated css.
        /// </summary>
        private const string CssTestItemActivated = "activated";

        /// <summary>
        /// the css toAcitve property.
        /// </summary>
        private const string CssToActivate = " toActivate";

        /// <summary>
        /// the client id of the test result level item.
        /// </summary>
        public const string TestResultLevelItemId = "liTestResultItem";

        /// <summary>
        /// Gets or sets a value indicating the level number to activated.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("countOfToActivate")]
        public int CountOfToActivateLevel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether levelListControl must activated.
        /// </summary>
        public bool MustActivate { get; set; }

        /// <summary>
        /// the selected level
        /// </summary>
        private string[] _selectedLevel;

        /// <summary>
        /// Get the selected level.
        /// </summary>
        /// <returns>
        /// stirng array.
        /// </returns>
        public string[] GetSelectedLevel()
        {
            // The array comes from the posted hidden field split on the separator, and stays null
            // until a postback carries a value for it.
            return _selectedLevel;
        }

        /// <summary>
        /// Gets or sets a value indicating the Test result level index.
        /// </summary>
        public int RealTestResultLevelIndex { get; set; }
        /// <summary>
        /// Gets level object.
        /// </summary>
        protected System.Collections.ObjectModel.Collection<ILevelItem> LevelList
        {
            get { return _levelList; }
        }
        

        /// <summary>
        /// Gets hidden field value.
        /// </summary>
        protected HiddenField HiddenPostValue
        {
            get { return _hiddenPostValue; }
        }
       
        /// <summary>
        /// Gets clause count.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("countOfLevel")]
        public string CountOfLevel
        {
            // Counts the items added through AddItem, so the value the script receives is only
            // right once every item has been added before render.
            get { return _levelList.Count.ToString(CultureInfo.CurrentCulture); }
        }

        /// <summary>
        /// the string between titleArea and explanationArea.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("separatorKey")]
        public string SeparatorKey
        {
            get
            {
                // The script receives the same separator that joins the titles and descriptions,
                // so both sides split the text the same way.
                return Separator;
            }
        }

        /// <summary>
        /// the the level title element id
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("titleElementId")]
        public string TitleElementId { get; set; }

        /// <summary>
        /// the the level description element id.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("descriptionElementId")]
        public string DescriptionElementId { get; set; }

        /// <summary>
        /// the level titles, joined by the separator.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("levelTitles")]
        public string LevelTitles
        {
            get { return sbTitles.ToString(); }
        }

        /// <summary>
        /// the level descriptions, joined by the separator.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("levelDescriptions")]
        public string LevelDescriptions
        {
            get { return sbLevels.ToString(); }
        }

        /// <summary>
        /// the css toacitvated.
        /// </summary>
        [ClientPropertyName("cssToActivate")]
        [ExtenderControlProperty]
        public string CssClassToActivate
        {
            // The value starts with a space so it can be appended to an existing class name and
            // leave two distinct classes.
            get { return CssToActivate; }
        }

        /// <summary>
        /// The StringBuilder for the title data.
        /// </summary>
        private StringBuilder sbTitles = new StringBuilder();

        /// <summary>
        /// The StringBuilder for the explanation data.
        /// </summary>
        private StringBuilder sbLevels = new StringBuilder();
        
        /// <summary>
        /// Gets the Id for hiddenFeild which recieves the value of postback.
        /// value of hiddenfeild's id 
        /// </summary>
        [ClientPropertyName("postValueInputId")]
        [ExtenderControlProperty]
        public string PostValueInputId
        {
            // ClientID is read at render time, after the hidden field has been added to Controls
            // in OnLoad, so it carries the naming prefix of this control.
            get { return _hiddenPostValue.ClientID; }
        }
        /// <summary>
        /// Get the selected level.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("selectedLevelIndex")]
        public string SelectedLevelIndex
        {
            // Holds the raw posted text, not a parsed number, and is compared as a string against
            // each item's index in the current culture.
            get { return _selectedLevelIndex; }
            set { _selectedLevelIndex = value; }
        }

        /// <summary>
        /// Add clasue object ().
        /// </summary>
        /// <param name="item">
        /// clause object.
        /// </param>
        public void AddItem( ILevelItem item)
        {
            _levelList.Add(item);
        }

        /// <summary>
        /// Clear All items().
        /// </summary>
        public void ClearItem()
        {
            _levelList.Clear();
        }

        /// <summary>
        /// Add level title to string.
        /// </summary>
        /// <param name="title">
        /// added string.
        /// </param>
        public void AddLevelTitle(string title)
        {
            // A separator goes in only between entries, so one title gives no separator and three
            // titles give two.
            if (sbTitles.Length > 0)
            {
                sbTitles.Append(Separator);
            }

            // A title that itself contains the separator text would split into extra entries on
            // the client.
            sbTitles.Append(title);
        }

        /// <summary>
        /// Add level description to string.
        /// </summary>
        /// <param name="description">
        /// added sring.
        /// </param>
        public void AddLevelDescription(string description)
        {
            // Kept in step with AddLevelTitle, so the Nth description pairs with the Nth title
            // after both are split.
            if (sbLevels.Length > 0)
            {
                sbLevels.Append(Separator);
            }

            sbLevels.Append(description);
        }
        
        /// <summary>
        /// Set the list item css.
        /// </summary>
        private void SetListLevelItem()
        {
            ((SelectableLevelItemControl)_levelList[0]).CssClass = CssListItem;
            // Without MustActivate, items only get the click handler and the class for the posted
            // selection, and none of the activation states are applied.
            if (!MustActivate)
            {
                foreach (SelectableLevelItemControl item in _levelList)
                {
                    // The script is reached through $find with this control's ClientID, so the
                    // script descriptors must be registered for the click to work.
                    item.ClickMethod = string.Format(CultureInfo.CurrentCulture, "$find('{0}').onRadioButtonClick(event)", ClientID);
                    
                    // Matches only when the posted value is a bare index; with a separator-joined
                    // value, no item gets the class.
                    if (
                        _levelList.IndexOf(item).ToString(CultureInfo.CurrentCulture).Equals(
                            _selectedLevelIndex))
                    {
                        // This replaces the class rather than appending to it, so the class set on
                        // the first item is lost if that item is the selection.
                        item.CssClass = CssToActivate; 
                    }
                }
                this.SetHiddenValue();

                return;
            }

            foreach (SelectableLevelItemControl item in _levelList)
            {   
                item.ClickMethod = string.Format(CultureInfo.CurrentCulture, "$find('{0}').onRadioButtonClick(event)", ClientID);
               
                // When some levels are still to be activated, activated items are marked and their
                // input is hidden through SetAcceptable(false).
                if (item.IsActivated && CountOfToActivateLevel > 0)
                {
                    item.CssClass = CssListItemActivated;
                    item.SetAcceptable(false);
                }

                // When nothing is left to activate, activated items get the star, and items not
                // yet activated get the stressed class.
                if (item.IsActivated && CountOfToActivateLevel == 0)
                {
                    item.SetAvailable(true);
                }
                if (!item.IsActivated && CountOfToActivateLevel == 0)
                {
                    item.CssClass = CssListItemStressedUnactivated;
                }
            }

            // The count is captured once before the loop, and the loop does not change the list.
            for (int i = _levelList.Count, j = 0; j < i; j++)
            {
                ILevelItem item = _levelList[j];
                if (item.IsToBeActivated)
                {
                    // Appended, so the class chosen in the loop above is kept and the to-activate
                    // class is added to it.
                    item.CssClass += CssToActivate;
                    // Called once for each to-be-activated item; every call writes the same value,
                    // so repeating it changes nothing.
                    this.SetHiddenValue();
                }
            }
        }

        /// <summary>
        /// Set test level result.
        /// </summary>
        private void SetTestLevelItem()
        {
            // The bounds check lets -1 or any index past the end leave every item's client id
            // unset.
            if (RealTestResultLevelIndex > -1 && RealTestResultLevelIndex < _levelList.Count)
            {
                ((UNSelectableLevelItemControl)_levelList[RealTestResultLevelIndex]).ClientId = TestResultLevelItemId;
            }

            if (!MustActivate)
            {
                // The cast throws if any item in a test list is not an
                // UNSelectableLevelItemControl.
                foreach (UNSelectableLevelItemControl item in _levelList)
                {

                    if (
                        _levelList.IndexOf(item).ToString(CultureInfo.CurrentCulture).Equals(
                            _selectedLevelIndex))
                    {
                        item.CssClass = CssTestItemResultToActivate; 
                    }
                }

                this.SetHiddenValue();

                return;
            }

            // The checks below run in order and the last matching one wins, so the to-be-activated
            // class overrides the result and activated classes.
            foreach (UNSelectableLevelItemControl item in _levelList)
            {   
                // set test mode
                item.CssClass = CssTestItem;

                if (item.IsSelected)
                {
                    item.CssClass = CssTestItemResult;
                }

                if (item.IsActivated && CountOfToActivateLevel > 0)
                {
                    item.CssClass = CssListItemActivated;
                    item.SetAcceptable(false);
                }

                if (item.IsActivated && CountOfToActivateLevel == 0)
                {
                    item.SetAvailable(true);
                }

                if (!item.IsActivated && CountOfToActivateLevel == 0)
                {
                    item.CssClass = CssTestItemStressedUnactivated;
                    if (item.IsSelected)
                    {
                        item.CssClass = CssTestItemResultStressUnActivate;
                    }
                }
                
                if (item.IsToBeActivated)
                {
                    item.CssClass = CssTestItemToActivated;
                    if (item.IsSelected)
                    {
                        item.CssClass = CssTestItemResultToActivate;
                    }
                }
            }

            this.SetHiddenValue();
        }
        /// <summary>
        /// Set Level item .
        /// </summary>
        private void SetLevelItems()
        {
            // An empty list skips all styling, and the hidden field then keeps whatever value it
            // already had.
            if (_levelList != null && _levelList.Count > 0)
            {
            // if is list level item
                if (_levelList[0] is SelectableLevelItemControl)
                {
                    SetListLevelItem();
                }
                else
                {
                    SetTestLevelItem();
                }

            }
        }

        /// <summary>
        /// initialization
        /// </summary>
        private void Initialization()
        {
            // The hidden field must be in Controls before GetPostBackValue reads the form by its
            // UniqueID.
            this.Controls.Add(_hiddenPostValue);
        }

        /// <summary>
        ///  get the postback value 
        /// </summary>
        private void GetPostBackValue()
        {
            // Reads the form directly rather than going through IPostBackDataHandler, so the value
            // is available during OnLoad.
            string[] value = HttpContext.Current.Request.Form.GetValues(_hiddenPostValue.UniqueID);

            string selectedValue = string.Empty;
            if (value != null && value.Length > 0)
            {
                selectedValue = value[0];
                _selectedLevelIndex = selectedValue;
                // RemoveEmptyEntries drops empty parts, so a value that begins or ends with the
                // separator gives no empty entries.
                _selectedLevel = selectedValue.Split(new string[] { Separator }, StringSplitOptions.RemoveEmptyEntries);

                if (SelectIndexChanged != null)
                {
                    // Raised with null sender and args whenever a value is posted, whether or not
                    // it changed from the last request.
                    SelectIndexChanged(null, null);
                }
            }      
        }
        /// <summary>
        /// set the hidden's value.
        /// </summary>
        private void SetHiddenValue()
        {
            // An empty selection posts "0" back, so the next request treats the first item as
            // selected.
            if (_selectedLevelIndex.Length > 0)
            {
                _hiddenPostValue.Value = _selectedLevelIndex;
            }
            else
            {
                _hiddenPostValue.Value = "0";
            }
        }

        /// <summary>
        /// On Load event handler.
        /// </summary>
        /// <param name="e">
        /// Event args.
        /// </param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The order matters: the field must be added, then the posted value read, and only
            // then are the item styles derived from it.
            Initialization();
            GetPostBackValue();
            SetLevelItems();
        }

        /// <summary>
        /// the Create chid control method.
        /// </summary>
        protected override void CreateChildControls()
        {
        }

        /// <summary>
        /// Render method.
        /// </summary>
        /// <param name="writer">
        /// Instance of HtmlTextWriter.
        /// </param>
        protected override void Render(HtmlTextWriter writer)
        {
            // Registering in Render rather than OnPreRender places the descriptor script for this
            // control right where its markup is written.
            this.ScriptManager.RegisterScriptDescriptors(this);
            base.Render(writer);
        }
        /// <summary>
        /// the PostBank event.
        /// </summary>
        public event EventHandler SelectIndexChanged;         
        
        /// <summary>
        /// The collection of test go items.
        /// </summary>
        private System.Collections.ObjectModel.Collection<ILevelItem> _levelList = new Collection<ILevelItem>();

        /// <summary>
        /// hidden feild value.
        /// </summary>
        private HiddenField _hiddenPostValue = new HiddenField();
    
        /// <summary>
        /// the index of selectedLevel.
        /// </summary>
        private string _selectedLevelIndex = string.Empty;        
    }
}
