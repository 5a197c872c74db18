/*
 * Defines click event data and a panel that hosts category panels, topic panels and did-you-know
 * items. The panel tracks the current category, topic and subtopic in three hidden input fields,
 * which the constructor attaches along with three placeholders. Field values are read and written
 * through the matching Current...Id properties, and their client ids go to the client script
 * through descriptor properties. During pre-render, the client ids of the topic panels are joined
 * into a comma list. A postback argument of one or two comma-separated ids becomes an ItemClick
 * event.
 */
using System;
using System.Web.UI;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using System.Web.UI.HtmlControls;
using AjaxControlToolkit;
using System.Web.UI.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// Carries the clicked item id and, for a two-part argument, a subitem id. SubitemId stays null
    /// when the one-argument constructor is used.
    /// </summary>
    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(string itemId)
        {
            ItemId = itemId;
        }

        public ItemEventArgs(string itemId, string subitemId)
        {
            ItemId = itemId;
            SubitemId = subitemId;
        }
        public string ItemId { get; set; }
        public string SubitemId { get; set; }
    }

    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Htmls.CategoriesTopicsPanel.htm", "Selvivik.TellMeMore.WebControls")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.CategoriesTopicsPanel",
     "Selvivik.TellMeMore.WebControls.Learning.FreeMode.Categories.Script.CategoriesTopicsPanel.js")]
    public class CategoriesTopicsPanel : AjaxScriptControlBase
    {
        #region Fields

        private PlaceHolder _categoriesPanelContainer = new PlaceHolder();
        private PlaceHolder _topicsPanelContainer = new PlaceHolder();
        private PlaceHolder _didYouKnowItemContainer = new PlaceHolder();

        private HtmlInputHidden _currentCategoryItem = new HtmlInputHidden();
        private HtmlInputHidden _currentTopicItem = new HtmlInputHidden();
        private HtmlInputHidden _currentSubtopicItem = new HtmlInputHidden();
        #endregion

        #region Constructor

        /// <summary>
        /// The fixed IDs are set before the fields are added. The order of the Controls.Add calls
        /// decides the order of the hidden fields and containers among this control's children.
        /// </summary>
        public CategoriesTopicsPanel()
        {
            _currentCategoryItem.ID = "currentCategoryItem22";
            _currentSubtopicItem.ID = "currentSubtopicItem22";
            _currentTopicItem.ID = "currentTopicItem22";

            // The public containers start as the same instances as the private fields. Replacing
            // one later does not change what the Current...Id and H...Id properties use, because
            // those read the private fields.
            HCurrentCategoryItemContainer = _currentCategoryItem;
            HCurrentTopicItemContainer = _currentTopicItem;
            HCurrentSubtopicItemContainer = _currentSubtopicItem;

            this.Controls.Add(HCurrentCategoryItemContainer);
            this.Controls.Add(HCurrentTopicItemContainer);
            this.Controls.Add(HCurrentSubtopicItemContainer);
            this.Controls.Add(_categoriesPanelContainer);
            this.Controls.Add(_topicsPanelContainer);
            this.Controls.Add(_didYouKnowItemContainer);
        }
        #endregion

        #region Properties

        //The type of workshop page
        public WorkshopMode WorkshopType { get; set; }

        //Exposed to the client
        [ExtenderControlProperty]
        [ClientPropertyName("workshopTitle")]
        public string WorkshopTitle { get { return WorkshopType.ToString(); } }

        //Exposed to the client
        [ExtenderControlProperty]
        [ClientPropertyName("didYouKnowControlId")]
        public string DidYouKnowControlId { get; set; }

        public HtmlInputHidden HCurrentCategoryItemContainer
        {
            get;
            set;
        }

        public HtmlInputHidden HCurrentTopicItemContainer
        {
            get;
            set;
        }

        public HtmlInputHidden HCurrentSubtopicItemContainer
        {
            get;
            set;
        }

        //Categories Panel Container
        public PlaceHolder CategoriesPanelContainer { get { return _categoriesPanelContainer; } }

        //Topics Panel Container
        public PlaceHolder TopicsPanelContainer { get { return _topicsPanelContainer; } }

        //DidYouKnowItem Container
        public PlaceHolder DidYouKnowItemContainer { get { return _didYouKnowItemContainer; } }

        //Store the Topics Panel clientId in "ID" comma seperated format
        [ExtenderControlProperty]
        [ClientPropertyName("topicsPanelIdArray")]
        public string TopicsPanelIdArray { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("categoriesControlId")]
        public string CategoriesControlId { get; set; }

        /// <summary>
        /// Hands the hidden field's ClientID to the client component under the listed client
        /// property name; the topic and subtopic properties below do the same.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("hCurrentCategoryItemId")]
        public string HCurrentCategoryItemId { get { return _currentCategoryItem.ClientID; } }

        [ExtenderControlProperty]
        [ClientPropertyName("hCurrentTopicItemId")]
        public string HCurrentTopicItemId { get { return _currentTopicItem.ClientID; } }

        [ExtenderControlProperty]
        [ClientPropertyName("hCurrentSubtopicItemId")]
        public string HCurrentSubtopicItemId { get { return _currentSubtopicItem.ClientID; } }

        /// <summary>
        /// Reads and writes the hidden field's value, which the browser submits with the form and
        /// which is then read back on postback.
        /// </summary>
        public string CurrentCategoryItemId 
        { 
            get { return _currentCategoryItem.Value; }
            set { _currentCategoryItem.Value = value; }
        }

        public string CurrentTopicItemId
        {
            get { return _currentTopicItem.Value; }
            set { _currentTopicItem.Value = value; }
        }

        public string CurrentSubtopicItemId 
        {
            get { return _currentSubtopicItem.Value; }
            set { _currentSubtopicItem.Value = value; }
        }

        /// <summary>
        /// Raised from RaisePostBackEvent, and only when at least one handler is attached.
        /// </summary>
        public event EventHandler<ItemEventArgs> ItemClick;

        #endregion

        #region Methods
        //Add a category panel to the CategoriesPanelContainer
        public void AddCategoriesPanel(CategoriesPanel categoriesPanel)
        {
            _categoriesPanelContainer.Controls.Add(categoriesPanel);
        }

        //Add a topics panel to the TopicsPanelContainer
        public void AddTopicsPanel(TopicsPanel topicsPanel)
        {
            _topicsPanelContainer.Controls.Add(topicsPanel);
        }

        //Add a DidYouKnowItem to the DidYouKnowItemContainer
        public void AddDidYouKnowItem(DidYouKnowItem didYouKnowItem)
        {
            _didYouKnowItemContainer.Controls.Add(didYouKnowItem);
        }
   
        #endregion

        #region Base Property Override

        //Add the ClientScriptResource to the script manager.
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            ScriptManager.RegisterScriptDescriptors(this);  

            // Example: topic panels with client ids "p_t1" and "p_t2" build "p_t1,p_t2,". The trim
            // below then gives "p_t1,p_t2". The loop appends to any value already held. With no
            // panels and nothing set beforehand, the property stays null and no trim happens.
            if(_topicsPanelContainer!=null)
            {
                foreach(Control control in _topicsPanelContainer.Controls)
                {
                    TopicsPanelIdArray += control.ClientID + ",";
                }

                //remove the comma
                if (!string.IsNullOrEmpty(TopicsPanelIdArray))
                {
                    // Removes the last character, which after the loop is the trailing comma.
                    TopicsPanelIdArray = TopicsPanelIdArray.Substring(0, TopicsPanelIdArray.Length - 1);
                }
            }
        }

        /// <summary>
        /// The argument is parsed only when a handler exists. "a,b" gives ItemId "a" and SubitemId
        /// "b". "a" gives ItemId "a" and a null SubitemId. With "a,b,c", the part count is not 2,
        /// so only ItemId "a" is kept.
        /// </summary>
        public override void RaisePostBackEvent(string eventArgument)
        {
            if (ItemClick != null)
            {
                string[] temp = eventArgument.Split(',');
                ItemEventArgs e;
                if (temp.Length == 2)
                    e = new ItemEventArgs(temp[0], temp[1]);
                else
                    e = new ItemEventArgs(temp[0]);
                ItemClick(this, e);
            }
        }
        #endregion
    }
}
