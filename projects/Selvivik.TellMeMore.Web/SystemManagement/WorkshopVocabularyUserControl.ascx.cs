namespace Selvivik.TellMeMore.Web.SystemManagement
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Web.UI.WebControls;
    using Selvivik.TellMeMore.BusinessData.Navigation.FreeMode;
    using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
    using Selvivik.TellMeMore.Localization;
    using Selvivik.TellMeMore.Security;
    using Selvivik.TellMeMore.Types;
    using Selvivik.TellMeMore.Web.Common;
    using Selvivik.TellMeMore.WebControls.Learning;
using TopicItem = Selvivik.TellMeMore.WebControls.Learning.TopicItem;
    using Selvivik.Web.WebControls;
    using Selvivik.Types;

    /// <summary>
    /// Workshop for free mode description.
    /// </summary>
    public partial class WorkshopVocabularyUserControl : global::Selvivik.TellMeMore.Web.Common.UserControl
    {
        #region Private Nested Type

        /// <summary>
        /// Css name for each items.
        /// </summary>
        private struct CssClassName
        {
            /// <summary>
            /// Icon ActivityItemExercisesTitle.
            /// </summary>
            public const string ActivityItemExercisesTitle = "icoVocabularyExercises";

            /// <summary>
            /// Icon ActivityItemLibraryTitle.
            /// </summary>
            public const string ActivityItemLibraryTitle = "icoVocabularyLibrary";

            /// <summary>
            /// Items in Categories part.
            /// </summary>
            public const string Categories = "part1";

            /// <summary>
            /// Items in TopicsPanel part.
            /// </summary>
            public const string TopicsPanel = "choose";

            /// <summary>
            /// Items in ActivityGroups part.
            /// </summary>
            public const string ActivityGroups = "part2";

            /// <summary>
            /// Item in selected state.
            /// </summary>
            public const string SelectedTopicItem = "current";

            /// <summary>
            /// Item in selected state.
            /// </summary>
            public const string SelectedsubTopicItem = "secondCurrent";

            /// <summary>
            /// Item in done state.
            /// </summary>
            public const string ActivityItemDone = "done";

            /// <summary>
            /// Item in success state.
            /// </summary>
            public const string ActivityItemSuccess = "success";

            /// <summary>
            /// Item in done state.
            /// </summary>
            public const string ActivityItemDoneState = "doneState";

            /// <summary>
            /// Item in success state.
            /// </summary>
            public const string ActivityItemSuccessState = "successState";

            /// <summary>
            /// Activity item title cell.
            /// </summary>
            public const string ActivityItemTitle = "list";

            /// <summary>
            /// Menu control.
            /// </summary>
            public const string PopMenu = "FreeModePopupMenu";

            /// <summary>
            /// Item in pop menu control.
            /// </summary>
            public const string MenuItem = "icoItem pronounceIcoItem";

            /// <summary>
            /// Did you know button normal.
            /// </summary>
            public const string DidYouKnowItemNormal = "btn";

            /// <summary>
            /// Did you know button disable.
            /// </summary>
            public const string DidYouKnowItemDisable = "btnDisable";
        }

        /// <summary>
        /// The prefix for each item.
        /// </summary>
        private struct ObjectIdPrefix
        {
            /// <summary>
            /// ObjectIdPrefix for TopicItem.
            /// </summary>
            public const string TopicItem = "a";

            /// <summary>
            /// ObjectIdPrefix for VocabularyCategoriesControl.
            /// </summary>
            public const string VocabularyCategoriesControl = "b";

            /// <summary>
            /// ObjectIdPrefix for TopicsPanel.
            /// </summary>
            public const string TopicsPanel = "d";

            /// <summary>
            /// ObjectIdPrefix for DidYouKnowItem.
            /// </summary>
            public const string DidYouKnowItem = "e";

            /// <summary>
            /// ObjectIdPrefix for SubTopicItemList.
            /// </summary>
            public const string SubTopicItemList = "f";

            /// <summary>
            /// ObjectId for AllSubItem.
            /// </summary>
            public const string AllSubItemId = "AllSubItem";
        }

        #endregion Private Nested Type

        #region Const

        /// <summary>
        /// Format for the count shown beside an activity title; a count of 5 gives "(x5)".
        /// </summary>
        private const string ActivityCount = "(x{0})";

        /// <summary>
        /// Link to Applications.
        /// </summary>
        private const string ActivityLink = "FreeMode.aspx?WorkShopType=VocabularyWorkshop&FamilyId={0}&SubfamilyId={1}&ActivityTypeGroupName={2}&ActivityType={3}&{4}={5}";

        /// <summary>
        /// JavaScript URL template that sets window.location.href to the address given as {0},
        /// wrapped in single quotes.
        /// </summary>
        private const string ActivityLink2 = "javascript:window.location.href='{0}';";

        #endregion Const

        #region Control

        /// <summary>
        /// Contain all the controls in workshop control.
        /// </summary>
        protected System.Web.UI.WebControls.Panel upContainer;

        /// <summary>
        /// Tootip control.
        /// </summary>
        protected global::Selvivik.TellMeMore.WebControls.TooltipControl tootipControl;

        /// <summary>
        /// Title label.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblTitle;

        /// <summary>
        /// Categories and topics panel.
        /// </summary>
        protected global::Selvivik.TellMeMore.WebControls.Learning.CategoriesTopicsPanel CategoriesTopicsPanel1;

        /// <summary>
        /// Control for activity groups.
        /// </summary>
        protected global::Selvivik.TellMeMore.WebControls.Learning.ActivityGroups ActivityGroups1;

        /// <summary>
        /// Control for popup menu.
        /// </summary>
        protected global::Selvivik.Web.WebControls.PopupMenu popupMenu;

        #endregion Control

        #region Properties

        /// <summary>
        /// Gets or sets the DisciplineId.
        /// </summary>
        public SelvivikId DisciplineId { get; set; }

        /// <summary>
        /// Gets or sets the UserId.
        /// </summary>
        public SelvivikId UserId { get; set; }

        /// <summary>
        /// Gets or sets the TranslationLanguage.
        /// </summary>
        public string TranslationLanguage { get; set; }

        /// <summary>
        /// Gets or sets the CategoryItemId.
        /// </summary>
        public string CategoryItemId { get; set; }

        /// <summary>
        /// Gets or sets the FamilyItemId.
        /// </summary>
        public string FamilyItemId { get; set; }

        /// <summary>
        /// Gets or sets the SubfamilyItemId.
        /// </summary>
        public string SubfamilyItemId { get; set; }

        /// <summary>
        /// Gets or sets the SubfamilyItem.
        /// </summary>
        public CategoryItem SubfamilyItem { get; set; }

        /// <summary>
        /// Gets or sets the TopicItemIdArray.
        /// </summary>
        public string TopicItemIdArray { get; set; }

        /// <summary>
        /// Gets or sets the SubtopicItemListIdArray.
        /// </summary>
        public string SubtopicItemListIdArray { get; set; }

        /// <summary>
        /// Gets or sets the SubtopicItemIdArray.
        /// </summary>
        public string SubtopicItemIdArray { get; set; }

        /// <summary>
        /// Gets or sets the DidYouKnowItemId.
        /// </summary>
        public string DidYouKnowItemId { get; set; }

        #endregion Properties

        #region Functions

        /// <summary>
        /// Called when the page load.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event argument.</param>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // InitProperties must run first: it fills UserId, DisciplineId and
            // TranslationLanguage, which every BpVocabularyWorkshop call below needs. It also
            // copies the panel's current selection into the ID properties.
            this.InitProperties();

            // The did-you-know id must be known before GetCategoriesAndTopics, which uses it to
            // show or disable the button, and before GetActivityGroups, which compares it with
            // FamilyItemId to pick the title.
            this.GetDidYouKnowItemId();

            // The category and topic tree is rebuilt on every request, postbacks included, because
            // its child controls are created in code and ASP.NET does not recreate dynamically
            // added controls by itself.
            this.GetCategoriesAndTopics();

            // On a postback the groups are left to CategoriesTopicsPanel1_ItemClick, which ASP.NET
            // raises after Page_Load and which reads the selection the click brings; this method
            // adds no groups then.
            if (!this.IsPostBack)
            {
                this.GetActivityGroups();
            }
        }

        /// <summary>
        /// Get the Did You Know Item Id.
        /// </summary>
        private void GetDidYouKnowItemId()
        {
            // The family is looked up per user and discipline, so both must already be set by
            // InitProperties.
            SelvivikId famiyId = BpVocabularyWorkshop.Instance.GetDidYouKnowFamilyId(this.UserId, this.DisciplineId);
            if (!famiyId.Equals(SelvivikId.Empty))
            {
                // The id's string value becomes the family id that GetActivityGroups compares with
                // FamilyItemId.
                this.DidYouKnowItemId = famiyId.Value;
            }
            else
            {
                // An id equal to SelvivikId.Empty is stored as an empty string, which
                // GetCategoriesAndTopics reads as "no did-you-know family" and so renders the
                // button disabled and hidden.
                this.DidYouKnowItemId = string.Empty;
            }
        }

        /// <summary>
        /// Init member variables.
        /// </summary>
        private void InitProperties()
        {
            // The hosting page is cast to BasePage, so this control only works on pages derived
            // from it; any other page makes the cast throw InvalidCastException.
            PublicActivityPageData _pageData = PublicActivityPageData.Parse(((BasePage)this.Page).PublicData);
            // The full request URL, query string included, is stored as the current workshop page
            // on the parsed page data.
            _pageData.CurrentWorkshopPage = this.Request.Url.ToString();

            // Clearing first means the category entries added by GetCategories appear once each,
            // even if the menu still holds items from an earlier request.
            this.popupMenu.Items.Clear();

            this.lblTitle.Text = LocalizationUtility.GetResourceString("STR_FREE_MODE_HOME_VOCABULARY_WORKSHOP_TITLE");

            // The panel is put in vocabulary mode before any category or topic controls are added
            // to it.
            this.CategoriesTopicsPanel1.WorkshopType = Selvivik.TellMeMore.WebControls.Learning.WorkshopMode.Vocabulary;

            // UserId comes from the user context on every request, not from whatever a caller set
            // on the property.
            this.UserId = new SelvivikId(UserContext.UserId);

            // See GetDisciplineId: the value comes from the user session.
            this.DisciplineId = this.GetDisciplineId(UserId);

            // The interface culture doubles as the translation language passed to every
            // BpVocabularyWorkshop query.
            this.TranslationLanguage = UserContext.InterfaceCulture;

            // Each selection property is taken from the panel only when the panel holds a
            // non-empty value; otherwise it keeps its prior value (null on a fresh request), and
            // the build methods below choose a default.
            if (!string.IsNullOrEmpty(this.CategoriesTopicsPanel1.CurrentCategoryItemId))
            {
                this.CategoryItemId = this.CategoriesTopicsPanel1.CurrentCategoryItemId;
            }
            if (!string.IsNullOrEmpty(this.CategoriesTopicsPanel1.CurrentTopicItemId))
            {
                this.FamilyItemId = this.CategoriesTopicsPanel1.CurrentTopicItemId;
            }
            if (!string.IsNullOrEmpty(this.CategoriesTopicsPanel1.CurrentSubtopicItemId))
            {
                this.SubfamilyItemId = this.CategoriesTopicsPanel1.CurrentSubtopicItemId;
            }
        }

        /// <summary>
        /// Get Discipline ID.
        /// </summary>
        /// <param name="userId">User id.</param>
        /// <returns>Discipline ID.</returns>
        private SelvivikId GetDisciplineId(SelvivikId userId)
        {
            // The discipline is read from the session entry of type FreeModeDisciplineId and
            // wrapped in a SelvivikId.
            return new SelvivikId(UserSession.GetSession(SessionType.FreeModeDisciplineId));
        }

        /// <summary>
        /// Get category and topics.
        /// </summary>
        private void GetCategoriesAndTopics()
        {
            // The categories part gets its style before its contents are added.
            this.CategoriesTopicsPanel1.CssClass = CssClassName.Categories;

            // Categories are fetched for the current user, discipline and translation language,
            // and their order here sets the menu order and decides which category is the default.
            Collection<CategoryItem> categories = BpVocabularyWorkshop.Instance.GetCategories(
                                                      this.UserId,
                                                      this.DisciplineId,
                                                      this.TranslationLanguage);

            // GetCategories builds the category picker and, through GetFamiliesByCategoryId, the
            // topics panel of the current category. That step also sets FamilyItemId,
            // SubfamilyItemId and SubfamilyItem, which GetActivityGroups uses afterwards.
            this.GetCategories(categories);

            DidYouKnowItem didyouknowItem = new DidYouKnowItem();
            didyouknowItem.Title = LocalizationUtility.GetResourceString("STR_VOCABULARY_WORKSHOP_EXPLANATIONS_TO_KNOW");

            // A non-empty DidYouKnowItemId gives the normal style and a visible item; the empty
            // string set by GetDidYouKnowItemId gives the disabled style and hides it.
            if (!string.IsNullOrEmpty(this.DidYouKnowItemId))
            {
                didyouknowItem.CssClass = CssClassName.DidYouKnowItemNormal;
                didyouknowItem.Display = true;
            }
            else
            {
                didyouknowItem.CssClass = CssClassName.DidYouKnowItemDisable;
                didyouknowItem.Display = false;
            }

            // The item gets the panel's client ID and the family id so it can tie itself to the
            // panel and to that family.
            didyouknowItem.CategoriesTopicsPanelId = this.CategoriesTopicsPanel1.ClientID;

            didyouknowItem.DidYouKnowItemId = this.DidYouKnowItemId;

            // The fixed server ID "e" is combined with the naming containers above it to form the
            // client ID read after the item is added.
            didyouknowItem.ID = ObjectIdPrefix.DidYouKnowItem;

            didyouknowItem.WorkshopType = Selvivik.TellMeMore.WebControls.Learning.WorkshopMode.Vocabulary;

            this.CategoriesTopicsPanel1.AddDidYouKnowItem(didyouknowItem);

            // The client ID is read only after AddDidYouKnowItem, because an ASP.NET ClientID
            // depends on the naming containers above the control.
            this.CategoriesTopicsPanel1.DidYouKnowControlId = didyouknowItem.ClientID;

            // Each topics panel appends its client ID plus a comma, so the last comma is dropped
            // here: "p12d," becomes "p12d". A null or empty value is left as is, so Substring
            // never gets a negative length.
            if (!string.IsNullOrEmpty(this.CategoriesTopicsPanel1.TopicsPanelIdArray))
            {
                this.CategoriesTopicsPanel1.TopicsPanelIdArray = this.CategoriesTopicsPanel1.TopicsPanelIdArray.Substring(
                                                                    0,
                                                                    this.CategoriesTopicsPanel1.TopicsPanelIdArray.Length - 1);
            }
        }

        /// <summary>
        /// Get categories.
        /// </summary>
        /// <param name="categorities">The CategoryItem collection.</param>
        private void GetCategories(Collection<CategoryItem> categorities)
        {
            // One CategoriesPanel holds one VocabularyCategoriesControl; GetFamiliesByCategoryId
            // later sets that control's title to the current category's text.
            CategoriesPanel categoriesPanel = new CategoriesPanel();
            categoriesPanel.Title = LocalizationUtility.GetResourceString("STR_VOCABULARY_WORKSHOP_THEMA_CHOICE");
            VocabularyCategoriesControl vocabularyCategoriesControl = new VocabularyCategoriesControl();

            // The fixed server ID "b" keeps the control's client ID the same from one request to
            // the next.
            vocabularyCategoriesControl.ID = ObjectIdPrefix.VocabularyCategoriesControl;

            categoriesPanel.AddCategoryControl(vocabularyCategoriesControl);

            this.CategoriesTopicsPanel1.AddCategoriesPanel(categoriesPanel);

            // Client IDs are read only after the control is placed under CategoriesTopicsPanel1,
            // since a ClientID reflects the naming containers above the control.
            this.CategoriesTopicsPanel1.CategoriesControlId = vocabularyCategoriesControl.ClientID;

            // The categories control and the popup menu are linked both ways by client ID: the
            // control gets the menu's ID as DropMenuId, and the menu gets the control's ID as
            // RelativeBerthAimClientId.
            vocabularyCategoriesControl.DropMenuId = this.popupMenu.ClientID;

            vocabularyCategoriesControl.CategoriesTopicsPanelId = this.CategoriesTopicsPanel1.ClientID;

            this.popupMenu.RelativeBerthAimClientId = vocabularyCategoriesControl.ClientID;

            this.popupMenu.CssClass = CssClassName.PopMenu;

            // One menu entry per category, in the order the service returned them; an empty
            // collection leaves the menu empty and builds no topics panel.
            foreach (CategoryItem item in categorities)
            {
                Selvivik.Web.WebControls.PopupMenuItem menuItem = new PopupMenuItem();

                menuItem.CssClass = CssClassName.MenuItem;

                menuItem.Text = item.Text;

                // The entry's value is the category id's string form.
                menuItem.Value = item.Id.ToString();

                this.popupMenu.Items.Add(menuItem);
            }

            // The same category collection drives the topics panel, so menu and topics always come
            // from one fetch.
            this.GetFamiliesByCategoryId(categorities, vocabularyCategoriesControl);
        }

        /// <summary>
        /// Get families by category id.
        /// </summary>
        /// <param name="categorities">The categoty item collection.</param>
        /// <param name="vocabularyCategoriesControl">VocabularyCategoriesControl.</param>
        private void GetFamiliesByCategoryId(Collection<CategoryItem> categorities, VocabularyCategoriesControl vocabularyCategoriesControl)
        {
            // At most one category gets a topics panel: the loop stops at the first category that
            // is either taken as the default or matches CategoryItemId.
            foreach (CategoryItem item in categorities)
            {
                // Both ID arrays start from null for the category being built;
                // GetFamiliesBySelectedCategoryId and GetSubfamiliesByFamilyId append to them.
                this.TopicItemIdArray = null;

                this.SubtopicItemListIdArray = null;

                // With no category chosen, the first category in the list becomes current, its
                // text becomes the picker title, and the panel's CurrentCategoryItemId is updated
                // to match.
                if (string.IsNullOrEmpty(this.CategoryItemId))
                {
                    TopicsPanel topicsPanel = new TopicsPanel();

                    topicsPanel.WorkshopType = Selvivik.TellMeMore.WebControls.Learning.WorkshopMode.Vocabulary;

                    topicsPanel.CssClass = CssClassName.TopicsPanel;

                    this.CategoryItemId = item.Id.Value;

                    topicsPanel.Display = true;

                    vocabularyCategoriesControl.Title = item.Text;

                    this.CategoriesTopicsPanel1.CurrentCategoryItemId = this.CategoryItemId;

                    this.GetFamiliesBySelectedCategoryId(item, vocabularyCategoriesControl, topicsPanel);

                    break;
                }
                else if (this.CategoryItemId == item.Id.Value)
                {
                    TopicsPanel topicsPanel = new TopicsPanel();

                    topicsPanel.WorkshopType = Selvivik.TellMeMore.WebControls.Learning.WorkshopMode.Vocabulary;

                    topicsPanel.CssClass = CssClassName.TopicsPanel;

                    topicsPanel.Display = true;

                    vocabularyCategoriesControl.Title = item.Text;

                    this.GetFamiliesBySelectedCategoryId(item, vocabularyCategoriesControl, topicsPanel);

                    break;
                }
            }
        }

        /// <summary>
        /// Get families by selected category id.
        /// </summary>
        /// <param name="categoryItem">CategoryItem.</param>
        /// <param name="vocabularyCategoriesControl">VocabularyCategoriesControl.</param>
        /// <param name="topicsPanel">TopicsPanel.</param>
        private void GetFamiliesBySelectedCategoryId(
            CategoryItem categoryItem,
            VocabularyCategoriesControl vocabularyCategoriesControl, 
            TopicsPanel topicsPanel)
        {
            // The panel keeps the category id so its contents can be tied to that category.
            topicsPanel.CategoryId = categoryItem.Id.Value;

            // The panel ID is the category id followed by "d"; category "12" gives "12d", so
            // panels of different categories get distinct IDs.
            topicsPanel.ID = categoryItem.Id.Value + ObjectIdPrefix.TopicsPanel;

            topicsPanel.Title = LocalizationUtility.GetResourceString("STR_VOCABULARY_WORKSHOP_LEXICAL_CHOICE");

            // The panel is placed under CategoriesTopicsPanel1 before its families are added.
            this.CategoriesTopicsPanel1.AddTopicsPanel(topicsPanel);

            TopicItemList topicItemList = new TopicItemList();

            topicsPanel.AddTopicItemList(topicItemList);

            // Families are fetched only for this one category, so a request makes a single family
            // query.
            Collection<CategoryItem> families = BpVocabularyWorkshop.Instance.GetFamilies(
                                                this.UserId,
                                                this.DisciplineId,
                                                categoryItem.Id,
                                                this.TranslationLanguage);

            // Each family becomes a TopicItem whose subtopic list starts hidden ("none");
            // GetSubfamiliesByFamilyId switches it to "block" for the current family.
            foreach (CategoryItem item in families)
            {
                bool selected = false;

                TopicItem topicItem = new TopicItem();

                topicItem.WorkshopType = Selvivik.TellMeMore.WebControls.Learning.WorkshopMode.Vocabulary;

                topicItem.DisplaySubtopicItemList = "none";

                // With no family chosen, the first family of the category becomes current and the
                // panel's CurrentTopicItemId is updated. FamilyItemId is now set, so later
                // families fall through to the equality test and are selected only if they share
                // that id.
                if (string.IsNullOrEmpty(this.FamilyItemId))
                {
                    this.FamilyItemId = item.Id.Value;

                    topicItem.CssClass = CssClassName.SelectedTopicItem;

                    this.CategoriesTopicsPanel1.CurrentTopicItemId = this.FamilyItemId;

                    selected = true;
                }
                else if (this.FamilyItemId == item.Id.Value)
                {
                    topicItem.CssClass = CssClassName.SelectedTopicItem;

                    selected = true;
                }

                // Title, server ID and TopicItemId all come from the family; its id value serves
                // as the control ID.
                topicItem.Title = item.Text;

                topicItem.ID = item.Id.Value;

                topicItem.TopicItemId = item.Id.Value;

                topicItem.CategoriesTopicsPanelId = this.CategoriesTopicsPanel1.ClientID;

                topicItemList.AddTopicItem(topicItem);

                // Subfamilies are fetched and built only for a selected family. Other families get
                // no subtopic list, so SubtopicItemListIdArray holds entries only for selected
                // families.
                if (selected)
                {
                    selected = false;

                    this.GetSubfamiliesByFamilyId(item, topicItem);
                }

                // The topic's client ID is read after AddTopicItem and appended with a trailing
                // comma, which is cut once the loop ends.
                this.TopicItemIdArray = this.TopicItemIdArray + topicItem.ClientID + ",";
            }

            // Both arrays lose their trailing comma: "a1,a2," becomes "a1,a2". The subtopic-list
            // array is checked inside this block because it can only be filled once at least one
            // family exists.
            if (!string.IsNullOrEmpty(this.TopicItemIdArray))
            {
                this.TopicItemIdArray = this.TopicItemIdArray.Substring(0, this.TopicItemIdArray.Length - 1);

                if (!string.IsNullOrEmpty(this.SubtopicItemListIdArray))
                {
                    this.SubtopicItemListIdArray = this.SubtopicItemListIdArray.Substring(0, this.SubtopicItemListIdArray.Length - 1);
                }
            }

            // The trimmed arrays are handed to the topics panel; with no families both are null.
            topicsPanel.TopicItemIdArray = this.TopicItemIdArray;

            topicsPanel.SubtopicItemListIdArray = this.SubtopicItemListIdArray;

            // The panel's client ID is appended with a trailing comma; GetCategoriesAndTopics
            // removes that comma after the categories have been processed.
            this.CategoriesTopicsPanel1.TopicsPanelIdArray = this.CategoriesTopicsPanel1.TopicsPanelIdArray + topicsPanel.ClientID + ",";
        }

        /// <summary>
        /// Get families by selected family id.
        /// </summary>
        /// <param name="topicItem">TopicItem.</param>
        /// <param name="familyItem">Family.</param>
        /// <param name="topicItemList">TopicItemList.</param>
        private void GetFamiliesBySelectedFamilyId(TopicItem topicItem, CategoryItem familyItem, TopicItemList topicItemList)
        {
            // Fills a TopicItem from the given family, adds it to the list and builds its subtopic
            // list with GetSubfamiliesByFamilyId whatever the current selection. It appends the
            // item's client ID plus a comma to TopicItemIdArray and leaves the trimming to the
            // caller.
            topicItem.Title = familyItem.Text;

            topicItem.ID = familyItem.Id.Value;

            topicItem.TopicItemId = familyItem.Id.Value;

            topicItem.CategoriesTopicsPanelId = this.CategoriesTopicsPanel1.ClientID;

            topicItemList.AddTopicItem(topicItem);

            this.GetSubfamiliesByFamilyId(familyItem, topicItem);

            this.TopicItemIdArray = this.TopicItemIdArray + topicItem.ClientID + ",";
        }

        /// <summary>
        /// Get subfamilies by family id.
        /// </summary>
        /// <param name="familyItem">The family item.</param>
        /// <param name="topicItem">TopicItem.</param>
        private void GetSubfamiliesByFamilyId(CategoryItem familyItem, TopicItem topicItem)
        {
            // The subtopic ID array is cleared so that it lists only this family's subfamilies.
            this.SubtopicItemIdArray = null;

            // Subfamilies are fetched for the given family with the same user, discipline and
            // language as the other queries.
            Collection<CategoryItem> subfamilies = BpVocabularyWorkshop.Instance.GetSubfamilies(
                                                      this.UserId,
                                                      this.DisciplineId,
                                                      familyItem.Id,
                                                      this.TranslationLanguage);

            SubtopicItemList subTopicItemList = new SubtopicItemList();

            // The list ID is the family id's string form followed by "f".
            subTopicItemList.ID = familyItem.Id + ObjectIdPrefix.SubTopicItemList;

            topicItem.AddSubtopicItemList(subTopicItemList);

            // The list's client ID is appended with a comma; GetFamiliesBySelectedCategoryId trims
            // the last one.
            this.SubtopicItemListIdArray = this.SubtopicItemListIdArray + subTopicItemList.ClientID + ",";

            // The list starts hidden and is shown only when this family is the current one.
            subTopicItemList.Display = false;

            subTopicItemList.TopicItemId = topicItem.ClientID;

            // For the current family, the list is shown and the topic item's
            // DisplaySubtopicItemList changes from "none" to "block".
            if (this.FamilyItemId == familyItem.Id.Value)
            {
                subTopicItemList.Display = true;

                topicItem.DisplaySubtopicItemList = "block";
            }

            // The "all" entry is always added first; whether it is highlighted depends on
            // SubfamilyItemId.
            SubtopicItem allSubtopicItem = new SubtopicItem();

            // No subtopic chosen: "AllSubItem" becomes the selection, SubfamilyItem is cleared,
            // the "all" entry is highlighted and the panel's CurrentSubtopicItemId is updated.
            if (string.IsNullOrEmpty(this.SubfamilyItemId))
            {
                this.SubfamilyItemId = ObjectIdPrefix.AllSubItemId;

                this.SubfamilyItem = null;

                allSubtopicItem.CssClass = CssClassName.SelectedsubTopicItem;

                this.CategoriesTopicsPanel1.CurrentSubtopicItemId = this.SubfamilyItemId;
            }
            else if (this.SubfamilyItemId == ObjectIdPrefix.AllSubItemId)
            {
                this.SubfamilyItem = null;
                this.SubfamilyItemId = SelvivikId.Empty.Value;
                allSubtopicItem.CssClass = CssClassName.SelectedsubTopicItem;
            }

            // The "all" entry always has the ID and SubtopicItemId "AllSubItem"; its TopicItemId
            // is the family id, tying it to this family.
            allSubtopicItem.ID = ObjectIdPrefix.AllSubItemId;

            allSubtopicItem.Title = LocalizationUtility.GetResourceString("STR_SELECTION_ALL");

            allSubtopicItem.CategoriesTopicsPanelId = this.CategoriesTopicsPanel1.ClientID;

            allSubtopicItem.SubtopicItemId = ObjectIdPrefix.AllSubItemId;

            allSubtopicItem.TopicItemId = familyItem.Id.Value;

            subTopicItemList.AddSubtopicItem(allSubtopicItem);

            // Each subfamily becomes a SubtopicItem in the order returned by the service.
            foreach (CategoryItem subfamilyItem in subfamilies)
            {
                SubtopicItem subTopicItem = new SubtopicItem();

                // A subfamily whose id equals SubfamilyItemId becomes SubfamilyItem.
                // GetActivityGroups uses its text as the title and, when it is set, queries by
                // subfamily.
                if (this.SubfamilyItemId == subfamilyItem.Id.Value)
                {
                    this.SubfamilyItem = subfamilyItem;

                    subTopicItem.CssClass = CssClassName.SelectedsubTopicItem;
                }

                subTopicItem.Title = subfamilyItem.Text;

                subTopicItem.CategoriesTopicsPanelId = this.CategoriesTopicsPanel1.ClientID;

                subTopicItem.ID = subfamilyItem.Id.Value;

                subTopicItem.SubtopicItemId = subfamilyItem.Id.Value;

                subTopicItem.TopicItemId = familyItem.Id.Value;

                subTopicItemList.AddSubtopicItem(subTopicItem);

                // Only real subfamilies enter SubtopicItemIdArray; the "all" entry is never listed
                // there.
                this.SubtopicItemIdArray = this.SubtopicItemIdArray + subTopicItem.ClientID + ",";
            }

            // The trailing comma is cut, e.g. "s1,s2," becomes "s1,s2"; a family with no
            // subfamilies leaves the array null.
            if (!string.IsNullOrEmpty(this.SubtopicItemIdArray))
            {
                this.SubtopicItemIdArray = this.SubtopicItemIdArray.Substring(0, this.SubtopicItemIdArray.Length - 1);
            }

            subTopicItemList.SubtopicItemIdArray = this.SubtopicItemIdArray;
        }

        /// <summary>
        /// Get subfamilies by selected family id.
        /// </summary>
        /// <param name="subTopicItem">SubTopicItem.</param>
        /// <param name="subfamilyItem">Subfamily.</param>
        /// <param name="familyItem">Family.</param>
        /// <param name="subTopicItemList">SubTopicItemList.</param>
        private void GetSubfamiliesBySelectedFamilyId(SubtopicItem subTopicItem, CategoryItem subfamilyItem, CategoryItem familyItem, SubtopicItemList subTopicItemList)
        {
            // Fills one SubtopicItem from the subfamily and its family, adds it to the list and
            // appends its client ID plus a comma to SubtopicItemIdArray. Selection styling and
            // trimming are left to the caller.
            subTopicItem.Title = subfamilyItem.Text;

            subTopicItem.CategoriesTopicsPanelId = this.CategoriesTopicsPanel1.ClientID;

            subTopicItem.ID = subfamilyItem.Id.Value;

            subTopicItem.SubtopicItemId = subfamilyItem.Id.Value;

            subTopicItem.TopicItemId = familyItem.Id.Value;

            subTopicItemList.AddSubtopicItem(subTopicItem);

            this.SubtopicItemIdArray = this.SubtopicItemIdArray + subTopicItem.ClientID + ",";
        }

        /// <summary>
        /// Get activity groups.
        /// </summary>
        private void GetActivityGroups()
        {
            // When the current family is the did-you-know family, the title is the fixed "to know"
            // string. An empty DidYouKnowItemId never equals a null FamilyItemId, so that case
            // falls to the else branch.
            if (this.FamilyItemId == this.DidYouKnowItemId)
            {
                this.ActivityGroups1.Title = LocalizationUtility.GetResourceString("STR_VOCABULARY_TO_KNOW");
            }
            else
            {
                // Otherwise the title is the current subfamily's text, or the "all" string when no
                // subfamily was matched.
                this.ActivityGroups1.Title = this.SubfamilyItem != null ? this.SubfamilyItem.Text : LocalizationUtility.GetResourceString("STR_SELECTION_ALL");
            }

            this.ActivityGroups1.CssClass = CssClassName.ActivityGroups;

            this.ActivityGroups1.DisplayTitle = "block";

            // The string selections are turned back into SelvivikId values for the query.
            SelvivikId familyId = new SelvivikId(this.FamilyItemId);

            SelvivikId subfamilyId = new SelvivikId(this.SubfamilyItemId);

            // When no real subfamily was matched, the query uses SelvivikId.Empty, so an
            // "AllSubItem" or empty selection asks for the whole family.
            if (this.SubfamilyItem == null)
            {
                subfamilyId = SelvivikId.Empty;
            }

            Collection<ActivityTypeGroupItem> activityTypeGroups = BpVocabularyWorkshop.Instance.GetActivityTypeGroups(
                                                                   this.UserId,
                                                                   this.DisciplineId,
                                                                   familyId,
                                                                   subfamilyId,
                                                                   this.TranslationLanguage);

            // Each group returned by the service becomes one ActivityGroup, and CheckProgressBar
            // picks its layout.
            foreach (ActivityTypeGroupItem activityTypeGroup in activityTypeGroups)
            {
                ActivityGroup activityGroup = new ActivityGroup();

                Collection<ActivityTypeItem> activityTypeItems = activityTypeGroup.ActivityTypeItems;

                bool CheckProgressBarSuccess = this.CheckProgressBar(activityTypeItems);

                // No activity in the group has progress (every PercentDone is -1): the group gets
                // a header row with only its title, then one plain link row per activity.
                if (!CheckProgressBarSuccess)
                {
                    ActivityItem activityItem = new ActivityItem();

                    ActivityItemTitleCell activityItemCell = new ActivityItemTitleCell();

                    activityItemCell.Title = activityTypeGroup.Text;

                    activityItemCell.CssClass = this.GetActivityTypeGroupCssName(activityTypeGroup.TypeOfActivityTypeGroup);

                    activityItem.AddActivityItemTitleCell(activityItemCell);

                    activityGroup.AddActivityItem(activityItem);

                    foreach (ActivityTypeItem activityType in activityTypeItems)
                    {
                        this.CreateActivityItemWithoutProgressBar(activityGroup, activityType.Text, (int)activityTypeGroup.TypeOfActivityTypeGroup, (int)activityType.TypeOfActivity, false);
                    }
                }
                else
                {
                    // Otherwise the header has three cells (group title, "done", "correct") that
                    // line up with the link cell and the two progress cells added per activity.
                    ActivityItem activityItem = new ActivityItem();

                    ActivityItemTitleCell activityItemCell = new ActivityItemTitleCell();

                    activityItemCell.Title = activityTypeGroup.Text;

                    activityItemCell.CssClass = this.GetActivityTypeGroupCssName(activityTypeGroup.TypeOfActivityTypeGroup);

                    ActivityItemTitleCell activityItemDoneCell = new ActivityItemTitleCell();

                    activityItemDoneCell.Title = LocalizationUtility.GetResourceString("STR_DONE");

                    activityItemDoneCell.CssClass = CssClassName.ActivityItemDoneState;

                    ActivityItemTitleCell activityItemSuccessCell = new ActivityItemTitleCell();

                    activityItemSuccessCell.Title = LocalizationUtility.GetResourceString("STR_CORRECT");

                    activityItemSuccessCell.CssClass = CssClassName.ActivityItemSuccessState;

                    activityItem.AddActivityItemTitleCell(activityItemCell);

                    activityItem.AddActivityItemTitleCell(activityItemDoneCell);

                    activityItem.AddActivityItemTitleCell(activityItemSuccessCell);

                    activityGroup.AddActivityItem(activityItem);

                    foreach (ActivityTypeItem activityType in activityTypeItems)
                    {
                        // A PercentDone of -1 marks an activity without progress. Inside a group
                        // that has progress, such an activity gets a link row flagged
                        // IsCombinationCell, and the others get both bars. Example: PercentDone
                        // values -1 and 0.5 give one combination link row and one row with bars.
                        if (activityType.PercentDone.Value == -1)
                        {
                            this.CreateActivityItemWithoutProgressBar(activityGroup, activityType.Text, (int)activityTypeGroup.TypeOfActivityTypeGroup, (int)activityType.TypeOfActivity, true);
                        }
                        else
                        {
                            this.CreateActivityItemWithProgressBar(activityGroup, activityType.Text, activityType.PercentDone.Value, activityType.PercentCorrect.Value, activityType.Count, (int)activityTypeGroup.TypeOfActivityTypeGroup, (int)activityType.TypeOfActivity);
                        }
                    }
                }

                // The group is added to ActivityGroups1 after all its rows exist, in the order the
                // service returned the groups.
                this.ActivityGroups1.AddActivityGroup(activityGroup);
            }
        }

        /// <summary>
        /// Return is has progress bar.
        /// </summary>
        /// <param name="activityTypeItems">The activity type item.</param>
        /// <returns>Is has progrees bar.</returns>
        private bool CheckProgressBar(Collection<ActivityTypeItem> activityTypeItems)
        {
            // The result is true as soon as any activity has a PercentDone other than -1; an empty
            // collection gives false. Example: -1, -1, 0.3 returns true at the third item.
            bool isHasProgressBar = false;

            foreach (ActivityTypeItem activityType in activityTypeItems)
            {
                if (activityType.PercentDone.Value != -1)
                {
                    isHasProgressBar = true;
                    break;
                }
            }

            return isHasProgressBar;
        }

        /// <summary>
        /// Create activity item without prgoress bar.
        /// </summary>
        /// <param name="activityGroup">The activityGroup.</param>
        /// <param name="text">Text.</param>
        /// <param name="typeOfActivityTypeGroup">TypeOfActivityTypeGroup.</param>
        /// <param name="typeOfActivity">TypeOfActivity.</param>
        /// <param name="IsCombinationCell">Is combination cell.</param>
        private void CreateActivityItemWithoutProgressBar(ActivityGroup activityGroup, string text, int typeOfActivityTypeGroup, int typeOfActivity, bool IsCombinationCell)
        {
            ActivityItem activityItem = new ActivityItem();

            ActivityItemCell activityItemCell = new ActivityItemCell();

            activityItemCell.Title = text;

            // Builds the activity URL. For family "12", group type 1, activity type 3 and an
            // "AllSubItem" selection, it reads FamilyId=12, SubfamilyId=SelvivikId.Empty.Value,
            // ActivityTypeGroupName=1, ActivityType=3 and pid set to the page's PageId.
            string itemLink = string.Format(
                                CultureInfo.CurrentCulture,
                                ActivityLink,
                                this.FamilyItemId,
                                this.SubfamilyItemId == ObjectIdPrefix.AllSubItemId ? SelvivikId.Empty.Value : this.SubfamilyItemId,
                                typeOfActivityTypeGroup,
                                typeOfActivity,
                                "pid",
                                ((BasePage)this.Page).PageId);

            activityItemCell.ActivityLink = itemLink;

            activityItemCell.CssClass = CssClassName.ActivityItemTitle;

            // The combination flag is set only for activities without progress inside a group that
            // has progress bars.
            if (IsCombinationCell)
            {
                activityItemCell.IsCombinationCell = true;
            }

            activityItem.AddActivityItemCell(activityItemCell);

            activityGroup.AddActivityItem(activityItem);
        }

        /// <summary>
        /// Create activity item.
        /// </summary>
        /// <param name="activityGroup">The ActivityGroup.</param>
        /// <param name="text">Text.</param>
        /// <param name="percentDone">Percent done.</param>
        /// <param name="percentCorrect">Percent correct.</param>
        /// <param name="count">Counts of activity.</param>
        /// <param name="typeOfActivityTypeGroup">Activity group type.</param>
        /// <param name="typeOfActivity">Activity type.</param>
        private void CreateActivityItemWithProgressBar(ActivityGroup activityGroup, string text, double percentDone, double percentCorrect, int count, int typeOfActivityTypeGroup, int typeOfActivity)
        {
            ActivityItem activityItem = new ActivityItem();

            ActivityItemCell activityItemCell = new ActivityItemCell();

            activityItemCell.Title = text;

            // The URL is built the same way as in CreateActivityItemWithoutProgressBar, with the
            // enum values passed as their integer codes.
            string itemLink = string.Format(
                CultureInfo.CurrentCulture,
                ActivityLink,
                this.FamilyItemId,
                this.SubfamilyItemId == ObjectIdPrefix.AllSubItemId ? SelvivikId.Empty.Value : this.SubfamilyItemId,
                typeOfActivityTypeGroup,
                typeOfActivity,
                "pid",
                ((BasePage)this.Page).PageId);

            activityItemCell.ActivityLink = itemLink;

            // The count is formatted with CurrentUICulture and placed next to the title, e.g.
            // "(x5)".
            activityItemCell.ActivityCount = string.Format(CultureInfo.CurrentUICulture, ActivityCount, count);

            activityItemCell.CssClass = CssClassName.ActivityItemTitle;

            // The "done" cell holds a progress bar filled to percentDone.
            ActivityItemProgressCell activityItemDoneCell = new ActivityItemProgressCell();

            activityItemDoneCell.CssClass = CssClassName.ActivityItemDone;

            ProgressBarControl progressBarControlDone = new ProgressBarControl();

            progressBarControlDone.PercentValue = percentDone;

            // The tooltip shows the same value as the bar, as a whole percentage.
            SetProgressBarTooltip(progressBarControlDone, percentDone);

            activityItemDoneCell.AddControl(progressBarControlDone);

            // The "success" cell holds a second bar filled to percentCorrect.
            ActivityItemProgressCell activityItemSuccessCell = new ActivityItemProgressCell();

            activityItemSuccessCell.CssClass = CssClassName.ActivityItemSuccess;

            ProgressBarControl progressBarControlSuccess = new ProgressBarControl();

            progressBarControlSuccess.PercentValue = percentCorrect;

            SetProgressBarTooltip(progressBarControlSuccess, percentCorrect);

            activityItemSuccessCell.AddControl(progressBarControlSuccess);

            // Cells are added as link, done, then success, matching the header order built in
            // GetActivityGroups.
            activityItem.AddActivityItemCell(activityItemCell);
            activityItem.AddActivityItemProgressCell(activityItemDoneCell);
            activityItem.AddActivityItemProgressCell(activityItemSuccessCell);

            activityGroup.AddActivityItem(activityItem);
        }

        /// <summary>
        /// Get activity type group cssname.
        /// </summary>
        /// <param name="type">ActivityTypeGroupType.</param>
        /// <returns>CssName.</returns>
        private string GetActivityTypeGroupCssName(ActivityTypeGroupType type)
        {
            string cssClassName;

            // VocabularyExercices gets the exercises icon class; VocabularyLibrary and every other
            // value get the library class.
            switch (type)
            {
                case ActivityTypeGroupType.VocabularyLibrary:
                    cssClassName = CssClassName.ActivityItemLibraryTitle;
                    break;
                case ActivityTypeGroupType.VocabularyExercices:
                    cssClassName = CssClassName.ActivityItemExercisesTitle;
                    break;
                default:
                    cssClassName = CssClassName.ActivityItemLibraryTitle;
                    break;
            }

            return cssClassName;
        }

        /// <summary>
        /// Sets progress bar tooltip.
        /// </summary>
        /// <param name="bar">the progress bar.</param>
        /// <param name="value">the value of teh tooltip.</param>
        public static void SetProgressBarTooltip(ProgressBarControl bar, double value)
        {
            // Marks the bar for tooltip styling through the tooltipclass attribute.
            bar.Attributes.Add("tooltipclass", "tooltip");
            // The value is scaled by 100 and truncated toward zero: 0.456 becomes 45.6, then 45,
            // then "45%", and 0.999 shows "99%". InvariantCulture keeps the digits the same
            // whatever the user's culture.
            bar.Attributes.Add("tooltiptext", ((int)(value * 100)).ToString(CultureInfo.InvariantCulture) + "%");
        }

        #endregion Functions

        #region Events

        /// <summary>
        /// Called when an item of the categories and topics panel is clicked.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">ItemEventArgs.</param>
        protected void CategoriesTopicsPanel1_ItemClick(object sender, ItemEventArgs e)
        {
            // An empty ItemId leaves the selection unchanged and only rebuilds the activity
            // groups.
            if (!string.IsNullOrEmpty(e.ItemId))
            {
                // A different family starts again from "all subtopics".
                if (e.ItemId != this.FamilyItemId)
                {
                    this.SubfamilyItemId = ObjectIdPrefix.AllSubItemId;

                    this.SubfamilyItem = null;

                    // The panel's CurrentSubtopicItemId is reset together with the field, so the
                    // panel and this control agree on "all".
                    this.CategoriesTopicsPanel1.CurrentSubtopicItemId = this.SubfamilyItemId;
                }

                // The topic tree built in Page_Load still reflects the selection from before this
                // click; only the activity groups below use the new FamilyItemId.
                this.FamilyItemId = e.ItemId;
            }

            // On a postback this is where the groups get built, since Page_Load builds them only
            // on first load.
            this.GetActivityGroups();
        }

        #endregion Events
    }
}
