using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web.UI;
using AjaxControlToolkit;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.GrammarLink;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls.Learning.GrammarLinks;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// This class is for designer and code associate and extends class AjaxScriptControlBase.
    /// </summary>
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.GrammarLinks.GrammarLinksExplanation.GrammarLinksExplanationHtmlTemplate.htm", "Selvivik.TellMeMore.WebControls")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.GrammarLinksExplanationClientControl", "Selvivik.TellMeMore.WebControls.Learning.GrammarLinks.GrammarLinksExplanation.GrammarLinksExplanationClientControl.js")]
    [ToolboxData("<{0}:GrammarLinksExplanationClass runat=server></{0}:GrammarLinksExplanationClass>")]
    public class GrammarLinksExplanationClass : AjaxScriptControlBase
    {
        #region Member

        /// <summary>
        /// id.
        /// </summary>
        private string _id;

        /// <summary>
        /// translateId.
        /// </summary>
        private string _translateId;

        /// <summary>
        /// hiddenId.
        /// </summary>
        private string _hiddenId;

        /// <summary>
        /// hiddenText.
        /// </summary>
        private string _hiddenText;

        /// <summary>
        /// pointTitle.
        /// </summary>
        private string _pointTitle;

        /// <summary>
        /// subpintsButton.
        /// </summary>
        private string _subPointsButton;

        /// <summary>
        /// subPointsTab.
        /// </summary>
        private string _subPointsTab;

        /// <summary>
        /// theRule.
        /// </summary>
        private string _theRule;

        /// <summary>
        /// the sheet.
        /// </summary>
        private string _theSheet;

        /// <summary>
        /// subPointsInformation.
        /// </summary>
        private string _subPointsInformation;
        #endregion

        #region Constant field

        /// <summary>
        /// the HiddenId.
        /// </summary>
        public const string HiddenIdPara = "hiddenid";

        /// <summary>
        /// The constant TranslateId.
        /// </summary>
        public const string TranslateIdPara = "translateid";

        /// <summary>
        /// The constant RuleButtonPara.
        /// </summary>
        public const string RuleButtonPara = "rulebtn";

        /// <summary>
        /// The constant RuleTabMenuPara.
        /// </summary>
        public const string RuleTabMenuPara = "ruletab";

        /// <summary>
        /// The constant RuleTitlePara.
        /// </summary>
        public const string RuleTitlePara = "ruletitle";

        /// <summary>
        /// The constant RuleInfoPara.
        /// </summary>
        public const string RuleInfoPara = "ruleinfo";

        /// <summary>
        /// The constant ClassDetail.
        /// </summary>
        public const string ClassDetail = "explanationDetails";

        /// <summary>
        /// The division top prefix.
        /// </summary>
        public const string DivisionTopPrefix = "divisionTop_";

        /// <summary>
        /// The division bottom prefix.
        /// </summary>
        public const string DivisionBottomPrefix = "divisionBottom_";

        /// <summary>
        /// The context prefix.
        /// </summary>
        public const string ContextPrefix = "grammerContext_";
        #endregion

        #region Constants

        /// <summary>
        /// The constant IdSplit.
        /// </summary>
        private const string IdSplit = ",";

        /// <summary>
        /// The constant CourseLanguage.
        /// </summary>
        private const string CourseLanguage = "c";

        /// <summary>
        /// The constant InterfaceLanguage.
        /// </summary>
        private const string InterfaceLanguage = "i";

        /// <summary>
        /// The constant DivisionUpCss.
        /// </summary>
        private const string DivisionUpCss = "divisionUp";

        /// <summary>
        /// The constant DivisionDownCss.
        /// </summary>
        private const string DivisionDownCss = "divisionDown";

        /// <summary>
        /// The constant ImageClass.
        /// </summary>
        private const string ImageClass = "imageClass";

        /// <summary>
        /// The constant ImageHiddenClass.
        /// </summary>
        private const string ImageHiddenClass = "imageHiddenClass";

        /// <summary>
        /// The constant ImageUnhighlightClass.
        /// </summary>
        private const string ImageUnhighlightClass = "imageUnhighlightClass";

        /// <summary>
        /// Default value that is for the number of subpoint.
        /// </summary>
        private const int DefaultHighlight = 1;

        /// <summary>
        /// Default value that is of index.
        /// </summary>
        private const int DefaultIndex = 0;
        #endregion

        #region Fields

        /// <summary>
        /// A collection of all subpoint number.
        /// </summary>
        private Collection<int> AllTabs = new Collection<int>();

        /// <summary>
        /// A number to judge whether it is need to generate all of the subpoint information.
        /// </summary>
        private Collection<int> AllRules = new Collection<int>();

        /// <summary>
        /// A collection of division Id.
        /// </summary>
        private List<string> DivisionIds = new List<string>();

        /// <summary>
        /// Api defined: Install a new instance of GrammarLinksExplanationClass class
        /// </summary>
        public GrammarLinksExplanationClass()
        {
            // Resource strings are read at construction; TheRule is later used as a format string,
            // with {0} replaced by the one-based subpoint number.
            this.TheSheet = LocalizationUtility.GetResourceString("STR_DISPLAY_COMPLETE_GRAMMAR_FILE");
            this.TheRule = LocalizationUtility.GetResourceString("STR_DISPLAY_ONE_GRAMMAR_EXPLANATION_POINT");
            this.TheTranslate = LocalizationUtility.GetResourceString("STR_TRANSLATION");
        }
        #endregion

        #region Property

        /// <summary>
        /// Gets the SubtitleSplit.
        /// </summary>
        private string SubtitleSplit
        {
            get
            {
                // Read from resources on every access; it is put between the rule label and the
                // subpoint title on the rule buttons.
                return LocalizationUtility.GetResourceString("STR_B_SEMI_COLON");
            }
        }

        /// <summary>
        /// Gets or sets the TheTranslate.
        /// </summary>
        private string TheTranslate { get; set; }

        /// <summary>
        /// Gets or sets the subPointCount.
        /// </summary>
        private int SubPointCount { get; set; }

        /// <summary>
        /// Gets or sets the subPointToBeHighlighted.
        /// </summary>
        private int SubPointsToBeHighlighted { get; set; }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <summary>
        /// The template's root element carries Id: the client control is created on it.
        /// </summary>
        public override string ClientID
        {
            get { return string.IsNullOrEmpty(_id) ? base.ClientID : _id; }
        }

        [ExtenderControlProperty, ClientPropertyName("id")]
        public string Id
        {
            get
            {
                return this._id;
            }

            set
            {
                this._id = value;
            }
        }

        /// <summary>
        /// Gets or sets the TranslateId.
        /// </summary>
        public string TranslateId
        {
            get
            {
                return _translateId;
            }

            set
            {
                _translateId = value;
            }
        }

        /// <summary>
        /// Gets or sets the HiddenId.
        /// </summary>
        public string HiddenId
        {
            get
            {
                return _hiddenId;
            }

            set
            {
                _hiddenId = value;
            }
        }

        /// <summary>
        /// Gets or sets the HiddenText.
        /// </summary>
        public string HiddenText
        {
            get
            {
                return _hiddenText;
            }

            set
            {
                _hiddenText = value;
            }
        }

        /// <summary>
        /// Gets or sets the PointTitle.
        /// </summary>
        public string PointTitle
        {
            get
            {
                return _pointTitle;
            }

            set
            {
                _pointTitle = value;
            }
        }

        /// <summary>
        /// Gets or sets the SubPointsButton.
        /// </summary>
        public string SubPointsButton
        {
            get
            {
                return _subPointsButton;
            }

            set
            {
                _subPointsButton = value;
            }
        }

        /// <summary>
        /// Gets or sets the SubpointsTab.
        /// </summary>
        public string SubPointsTab
        {
            get
            {
                return _subPointsTab;
            }

            set
            {
                _subPointsTab = value;
            }
        }

        /// <summary>
        /// Gets or sets the TheRule.
        /// </summary>
        public string TheRule
        {
            get
            {
                return _theRule;
            }

            set
            {
                _theRule = value;
            }
        }

        /// <summary>
        /// Gets or sets the TheSheet.
        /// </summary>
        public string TheSheet
        {
            get
            {
                return _theSheet;
            }

            set
            {
                _theSheet = value;
            }
        }

        /// <summary>
        /// Gets or sets the SubPointsInformation.
        /// </summary>
        public string SubPointsInformation
        {
            get
            {
                return _subPointsInformation;
            }

            set
            {
                _subPointsInformation = value;
            }
        }

        /// <summary>
        /// Gets or sets the ActivityData.
        /// </summary>
        public ActivityGrammarLink ActivityData { get; set; }

        /// <summary>
        /// Gets or sets the SubActivityData.
        /// </summary>
        public SubActivityGrammarLink SubActivityData { get; set; }

        /// <summary>
        /// Gets or sets the CurrentLanguage.
        /// </summary>
        public LanguageType CurrentLanguage { get; set; }

        /// <summary>
        /// Gets or sets the HaveTranslation.
        /// </summary>
        public bool HaveTranslate { get; set; }

        /// <summary>
        /// Gets or sets the grammarPartCount.
        /// </summary>
        private int GrammaraPartCount { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the open is from primary link.
        /// </summary>
        public bool IsFromPrimaryLink { get; set; }
        #endregion

        #region Private method
        /// <summary>
        /// Generate the html text of the popup menu that is used to modify html and Style properties.
        /// </summary>
        /// <returns>
        /// Returns a string that is of html tag.
        /// </returns>
        private string GetInitString()
        {
            string htmlTag = string.Empty;
            StringBuilder sb = new StringBuilder();
            // Builds an object literal whose quotes are written as the &#34; entity so it can sit
            // inside an HTML attribute. Every value, numbers included, is emitted as a string.
            sb.Append("({");
            sb.Append("&#34;RuleButtonPara&#34;:&#34;rulebtn&#34;,");
            sb.Append("&#34;RuleTabMenuPara&#34;:&#34;ruletab&#34;,");
            sb.Append("&#34;RuleTitlePara&#34;:&#34;ruletitle&#34;,");
            sb.Append("&#34;RuleInfoPara&#34;:&#34;ruleinfo&#34;,");
            // SubPointCount is also the index of the whole-sheet tab, so the client gets the sheet
            // index here.
            sb.Append("&#34;SubPointCount&#34;:&#34;" + this.SubPointCount + "&#34;,");
            sb.Append("&#34;SubPointsToBeHighlighted&#34;:&#34;" + this.SubPointsToBeHighlighted + "&#34;,");
            sb.Append("&#34;TranslatePara&#34;:&#34;translateid&#34;,");
            sb.Append("&#34;CurrentLanguage&#34;:&#34;" + this.CurrentLanguage.ToString() + "&#34;,");
            // DivisionIds is filled while the panels are built, so this must run after
            // CreateSubWholePointHtml or the list is empty.
            sb.Append("&#34;DivisionIds&#34;:&#34;" + GetDivisionIds() + "&#34;,");
            sb.Append("&#34;DivisionUpCss&#34;:&#34;divisionUp&#34;,");
            sb.Append("&#34;DivisionDownCss&#34;:&#34;divisionDown&#34;");
            sb.Append("})");

            htmlTag = sb.ToString();

            return htmlTag;
        }

        /// <summary>
        /// Get the little note information.
        /// </summary>
        /// <param name="subIndex">index of the information.</param>
        /// <param name="transId">translation Id.</param>
        /// <returns>Returns a string.</returns>
        private string GetWholePointInformation(int subIndex, string transId)
        {
            string subTitle = string.Empty;
            string langType = string.Empty;
            // subIndex equal to SubPointCount means the whole-sheet panel, which has no subpoint
            // title and leaves langType empty.
            if (subIndex != this.SubPointCount)
            {
                if (this.CurrentLanguage == LanguageType.CourseLanguage)
                {
                    // The course language view shows the IPA transcription of the title; the
                    // suffix "i" is used for its image ids.
                    subTitle = this.SubActivityData.GrammarPoint.SubPointTitles[subIndex].Transcriptions[TranscriptionType.IPA];
                    langType = InterfaceLanguage;
                }
                else
                {
                    subTitle = this.SubActivityData.GrammarPoint.SubPointTitles[subIndex].Translation;
                    // The interface view shows the translated title with suffix "c", so ids from
                    // the two views do not clash.
                    langType = CourseLanguage;
                }
            }

            string subInformation = string.Empty;
            StringBuilder sb = new StringBuilder();
            sb.Append("<dl>");
            sb.Append("<dt>" + subTitle + "</dt>");
            if (this.HaveTranslate)
            {
                // The anchor is always written with transId, hidden when there is no translation,
                // so the client can find it either way.
                sb.Append("<dd class='popExa'><a class='translate' id ='" + transId + "'><span>" + this.TheTranslate + "</span></a></dd>");
            }
            else
            {
                sb.Append("<dd class='popExa'><a style='display:none' id ='" + transId + "'></a></dd>");
            }

            sb.Append("</dl>");

            sb.Append("<dl class='exampleArea'>");
            ImageEntities imgUrls = GetImageUrl(subIndex, langType);
            foreach (ImageEntity imgUrl in imgUrls.Items)
            {
                string contextId = ContextPrefix + imgUrl.Id;
                string divisionTop = DivisionTopPrefix + imgUrl.Id;
                string divisonBottom = DivisionBottomPrefix + imgUrl.Id;
                string dvTemplate = "<dd class='{0}' id='{1}' relationParts='{2}'></dd>";
                // A marker before a visible image stands for the hidden images that came just
                // before it; its relationParts attribute lists their context ids.
                if (imgUrl.HasBeforeHiddenImage)
                {
                    sb.Append(string.Format(
                        CultureInfo.CurrentCulture,
                        dvTemplate,
                        DivisionDownCss,
                        divisionTop,
                        GetRelationPartIds(imgUrl.RelationPartIds)));

                    DivisionIds.Add(divisionTop);
                }

                sb.Append("<dd>");

                string templeImage = "<div class='{0}' id='{1}'><img src='{2}'></div>";
                // On a subpoint tab, images that do not belong to that subpoint get the hidden
                // class.
                if (imgUrl.IsHiddenImage)
                {
                    sb.Append(string.Format(
                        CultureInfo.CurrentCulture,
                        templeImage,
                        ImageHiddenClass,
                        contextId,
                        imgUrl.ImageUrl));
                }
                else
                {
                    // On the whole sheet, images are dimmed when all subpoints or none are
                    // highlighted; otherwise an image is highlighted only if it belongs to a
                    // highlighted subpoint.
                    if (subIndex == this.SubPointCount)
                    {
                        if (this.SubActivityData.SubPointsToBeHighlighted.Count == this.SubPointCount
                            || this.SubActivityData.SubPointsToBeHighlighted.Count == 0)
                        {
                            sb.Append(string.Format(
                                CultureInfo.CurrentCulture,
                                templeImage,
                                ImageUnhighlightClass,
                                contextId,
                                imgUrl.ImageUrl));
                        }
                        else
                        {
                            bool isHighlightImage = false;
                            foreach (int subLink in this.SubActivityData.SubPointsToBeHighlighted)
                            {
                                // One matching subpoint is enough; the loop keeps going but the
                                // result does not change.
                                if (imgUrl.SubPointList.Contains(subLink))
                                {
                                    isHighlightImage = true;
                                }
                            }

                            if (isHighlightImage)
                            {
                                sb.Append(string.Format(
                                    CultureInfo.CurrentCulture,
                                    templeImage,
                                    ImageClass,
                                    contextId,
                                    imgUrl.ImageUrl));
                            }
                            else
                            {
                                sb.Append(string.Format(
                                    CultureInfo.CurrentCulture,
                                    templeImage,
                                    ImageUnhighlightClass,
                                    contextId,
                                    imgUrl.ImageUrl));
                            }
                        }
                    }
                    else
                    {
                        sb.Append(string.Format(
                            CultureInfo.CurrentCulture,
                            templeImage,
                            ImageClass,
                            contextId,
                            imgUrl.ImageUrl));
                    }
                }

                sb.Append("</dd>");

                // A marker after a visible image stands for the hidden images that follow it.
                if (imgUrl.HasNextHiddenImage)
                {
                    sb.Append(string.Format(
                        CultureInfo.CurrentCulture,
                        dvTemplate,
                        DivisionDownCss,
                        divisonBottom,
                        GetRelationPartIds(imgUrl.RelationPartIds)));

                    DivisionIds.Add(divisonBottom);
                }
            }

            sb.Append("</dl>");
            subInformation = sb.ToString();

            return subInformation;
        }

        /// <summary>
        /// Get the Ids of the images.
        /// </summary>
        /// <param name="ids">A list of id.</param>
        /// <returns>Return a string.</returns>
        private string GetRelationPartIds(Collection<string> ids)
        {
            StringBuilder sb = new StringBuilder();
            // Every item gets ContextPrefix, giving for example
            // grammerContext_10i,grammerContext_11i.
            foreach (string item in ids)
            {
                sb.Append(ContextPrefix + string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", item));
                sb.Append(",");
            }

            // An empty ids collection makes sb.Length zero, and this Remove then throws.
            sb.Remove(sb.Length - ",".Length, ",".Length);

            return sb.ToString();
        }

        /// <summary>
        /// Get the Ids of the divisions.
        /// </summary>
        /// <returns>Returns a string.</returns>
        private string GetDivisionIds()
        {
            StringBuilder sb = new StringBuilder();
            foreach (string item in DivisionIds)
            {
                sb.Append(string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", item));
                sb.Append(",");
            }

            // The length check keeps an empty list from throwing and yields an empty string.
            if (sb.Length > 0)
            {
                sb.Remove(sb.Length - ",".Length, ",".Length);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Get the image url by groups. And identify whether it is a hidden image and the relation image ids.
        /// </summary>
        /// <param name="index">Index of the rule.</param>
        /// <param name="languageType">Language type string.</param>
        /// <returns>Return a ImageEntities.</returns>
        private ImageEntities GetImageUrl(int index, string languageType)
        {
            // Subpoint indexes start at 0 but SubPointList holds numbers that start at 1, so index
            // 0 is matched as rule 1.
            int rule = index + 1;
            ImageEntities imageUrls = new ImageEntities();
            // In the interface language, parts past the end of Translations are skipped, so that
            // view can show fewer images.
            for (int i = 0; i < this.GrammaraPartCount; i++)
            {
                GrammarPart part = null;
                if (this.CurrentLanguage == LanguageType.CourseLanguage)
                {
                    part = this.SubActivityData.GrammarPoint.Parts[i];
                }
                else
                {
                    if (i < this.SubActivityData.GrammarPoint.Translations.Count)
                    {
                        part = this.SubActivityData.GrammarPoint.Translations[i];
                    }
                }

                if (part != null)
                {
                    string url = Selvivik.TellMeMore.Web.Common.MediumUtility.GetGrammarImageAddress(part.Image);
                    // Images are grouped by URL, so a repeated image appears once; its flags come
                    // from the first part that uses it.
                    if (!imageUrls.Contains(url))
                    {
                        ImageEntity imageEntity = new ImageEntity();
                        imageEntity.ImageUrl = url;
                        if (index != this.SubPointCount)
                        {
                            if (part.SubPointList.Contains(rule))
                            {
                                imageEntity.IsHiddenImage = false;
                            }
                            else
                            {
                                imageEntity.IsHiddenImage = true;
                            }
                        }
                        else
                        {
                            // Only the whole-sheet view keeps SubPointList; subpoint views leave
                            // it null and use IsHiddenImage instead.
                            imageEntity.SubPointList = part.SubPointList;
                        }

                        imageUrls.Add(imageEntity);
                    }
                }
            }

            // To identify whether it is a hidden image and set relation images id.
            int count = imageUrls.Items.Count;
            if (count > 0)
            {
                Collection<string> ids = new Collection<string>();
                ImageEntity imageUrlPrevious = imageUrls.Items[DefaultIndex];
                // Id = rule, position, language suffix; for example, rule 2, position 0, course
                // language gives "20i".
                imageUrlPrevious.Id = string.Format(CultureInfo.CurrentCulture, "{0}{1}{2}", rule, DefaultIndex, languageType);
                ids.Add(imageUrlPrevious.Id);
                ImageEntity imageUrlNext = null;
                // DefaultHighlight (1) is used as the start index, since position 0 was handled
                // above.
                for (int i = DefaultHighlight; i < count; i++)
                {
                    imageUrlNext = imageUrls.Items[i];
                    imageUrlNext.Id = string.Format(CultureInfo.CurrentCulture, "{0}{1}{2}", rule, i, languageType);

                    // if it is normal image.
                    if (!imageUrlPrevious.IsHiddenImage)
                    {
                        // if it has a hidden image
                        if (imageUrlNext.IsHiddenImage)
                        {
                            // A run of hidden images after a visible one is tied to that visible
                            // image's bottom marker; imageUrlPrevious stays on the visible one so
                            // every hidden image in the run is added.
                            imageUrlPrevious.HasNextHiddenImage = true;
                            imageUrlPrevious.RelationPartIds.Add(imageUrlNext.Id);
                        }
                        else
                        {
                            imageUrlPrevious = imageUrlNext;
                        }
                    }
                    else
                    {
                        if (!imageUrlNext.IsHiddenImage)
                        {
                            // When a hidden run ends, its ids go to the top marker of the visible
                            // image that follows. The run is tracked from the hidden image where
                            // it began, whose own id is kept only when it is position 0.
                            imageUrlPrevious.HasBeforeHiddenImage = true;
                            CopyImageIds(imageUrlPrevious.RelationPartIds, ids);
                            imageUrlPrevious = imageUrlNext;
                            ids.Clear();
                        }
                        else
                        {
                            ids.Add(imageUrlNext.Id);
                        }
                    }
                }
            }

            return imageUrls;
        }

        /// <summary>
        /// Copy the collection.
        /// </summary>
        /// <param name="originalIds">Relation collection.</param>
        /// <param name="copyIds">Being copy collection.</param>
        /// <returns>No return.</returns>
        private void CopyImageIds(Collection<string> originalIds, Collection<string> copyIds)
        {
            // Items are appended, not replacing what originalIds already holds.
            foreach (string item in copyIds)
            {
                originalIds.Add(item);
            }
        }

        /// <summary>
        /// Generate the rule subpoints context.
        /// </summary>
        /// <returns>Returns a string that is the button html.</returns>
        private string CreateSubPointsButtonHtml()
        {
            StringBuilder htmlTag = new StringBuilder();

            int subIndex = 0;
            string subTitle = string.Empty;
            string rulIdItem = string.Empty;
            // Builds one button per highlighted subpoint, in sorted order; the list is empty for
            // an entire rule.
            foreach (int rule in this.AllGrammarRules)
            {
                // Labels are one-based, so index 0 is shown as rule 1.
                subIndex = rule + 1;
                subTitle = string.Empty;
                if (this.CurrentLanguage == LanguageType.CourseLanguage)
                {
                    subTitle = this.SubActivityData.GrammarPoint.SubPointTitles[rule].Transcriptions[TranscriptionType.IPA];
                }
                else
                {
                    subTitle = this.SubActivityData.GrammarPoint.SubPointTitles[rule].Translation;
                }

                rulIdItem = this.Id + GrammarLinksExplanationClass.RuleButtonPara + rule;
                htmlTag.Append("<li id='" + rulIdItem + "'>");
                htmlTag.Append(this.GetSubtitleRule(subIndex.ToString(System.Globalization.CultureInfo.CurrentCulture)) + SubtitleSplit + subTitle);
                htmlTag.Append("</li>");
            }

            return htmlTag.ToString();
        }

        /// <summary>
        /// Generate the rule index context.
        /// </summary>
        /// <returns>Returns a string that is the tab html.</returns>
        private string CreateSubPointsTabHtml()
        {
            string subTabs = string.Empty;
            StringBuilder htmlTag = new StringBuilder();

            int subIndex = 0;
            string rulIdItem = string.Empty;
            foreach (int p in this.AllGrammarTabs)
            {
                subIndex = p + 1;
                rulIdItem = this.Id + GrammarLinksExplanationClass.RuleTabMenuPara + p;
                htmlTag.Append("<li id='" + rulIdItem + "'><span class='tabText'>");
                // The last tab, index SubPointCount, is the whole sheet and shows TheSheet in
                // place of a numbered rule.
                if (p != this.SubPointCount)
                {
                    htmlTag.Append(this.GetSubtitleRule(subIndex.ToString(System.Globalization.CultureInfo.CurrentCulture)));
                }
                else
                {
                    htmlTag.Append(TheSheet);
                }

                htmlTag.Append("</span></li>");
            }

            subTabs = htmlTag.ToString();

            return subTabs;
        }

        /// <summary>
        /// Generate whole text of the grammarexplanation.
        /// </summary>
        /// <returns>Returns a string.</returns>
        private string CreateSubWholePointHtml()
        {
            string htmlText = string.Empty;

            StringBuilder sb = new StringBuilder();
            string infIdItem = string.Empty;
            string transId = string.Empty;
            // With no selected rules there is only the sheet panel, and it is shown.
            if (this.AllGrammarRules.Count == 0)
            {
                infIdItem = this.Id + GrammarLinksExplanationClass.RuleInfoPara + this.SubPointCount;
                transId = this.Id + TranslateIdPara + this.SubPointCount;
                sb.Append("<div class='explanationDetails'  id='" + infIdItem + "'>");
                sb.Append(GetWholePointInformation(this.SubPointCount, transId));
                sb.Append("</div>");
            }
            else
            {
                // The first tab, the lowest selected rule, is visible; the other panels start
                // hidden.
                int defSub = AllGrammarTabs[0];
                foreach (int p in this.AllGrammarTabs)
                {
                    infIdItem = this.Id + GrammarLinksExplanationClass.RuleInfoPara + p;
                    transId = this.Id + GrammarLinksExplanationClass.TranslateIdPara + p;
                    if (p == defSub)
                    {
                        sb.Append("<div class='explanationDetails'  id='" + infIdItem + "'>");
                    }
                    else
                    {
                        sb.Append("<div class='explanationDetails' id='" + infIdItem + "' style='display:none'>");
                    }

                    sb.Append(GetWholePointInformation(p, transId));
                    sb.Append("</div>");
                }
            }

            htmlText = sb.ToString();
            return htmlText;
        }

        /// <summary>
        /// Get the grammarpoints.
        /// </summary>
        /// <param name="id">An id that is concated.</param>
        /// <returns>Returns a string.</returns>
        private string GetSubtitleRule(string id)
        {
            string subTittle = string.Empty;
            subTittle = string.Format(CultureInfo.CurrentCulture, this.TheRule, id);

            return subTittle;
        }

        /// <summary>
        /// Gets a collection of subpoint number.
        /// </summary>
        private Collection<int> AllGrammarTabs
        {
            get
            {
                // Built once and cached; it holds the selected rule indexes and then the sheet
                // index, so it is never empty.
                if (this.AllTabs.Count == 0)
                {
                    foreach (int p in this.AllGrammarRules)
                    {
                        this.AllTabs.Add(p);
                    }

                    this.AllTabs.Add(SubPointCount);
                }

                return this.AllTabs;
            }
        }

        /// <summary>
        /// Gets a collection of subpoint since 0.
        /// </summary>
        /// <remarks> If it isn't the eneire rule, all of the subpoint is need to be concate to generate the subtitle information.</remarks>
        private Collection<int> AllGrammarRules
        {
            get
            {
                // Cached after the first fill; for an entire rule it stays empty, and it is tested
                // again on each access.
                if (this.AllRules.Count == 0 && !IsEntireRule)
                {
                    foreach (int r in this.SubActivityData.SubPointsToBeHighlighted)
                    {
                        // Highlight numbers start at 1 and are turned into indexes that start at
                        // 0.
                        this.AllRules.Add(r - DefaultHighlight);
                    }

                    /*** sort rule ***/
                    int length = AllRules.Count;
                    int min = 0;
                    for (int i = 0; i < length; i++)
                    {
                        min = i;

                        /*** find the current smallest ***/
                        for (int j = i + 1; j < length; j++)
                        {
                            if (AllRules[j] < AllRules[min])
                            {
                                min = j;
                            }
                        }

                        /*** swap out the initial element ***/
                        int tmp = AllRules[min];
                        AllRules[min] = AllRules[i];
                        AllRules[i] = tmp;
                    }
                }

                return this.AllRules;
            }
        }

        /// <summary>
        /// Gets a value indicating whether is the entire rule.
        /// </summary>
        private bool IsEntireRule
        {
            get
            {
                // A point with one subpoint, or with nothing highlighted, is shown as an entire
                // rule with only the sheet.
                return this.SubActivityData.GrammarPoint.SubPointTitles.Count == 1 || this.SubActivityData.SubPointsToBeHighlighted.Count == 0;
            }
        }

        /// <summary>
        /// Creat the more grammarexplanation page html.
        /// </summary>
        /// <returns> No return.</returns>
        public void CreateGrammarLinkExplanationHtml()
        {
            this.HiddenId = this.Id + HiddenIdPara;
            this.TranslateId = this.Id + TranslateIdPara;

            // Without SubActivityData only the ids and the init string are set; the button, tab
            // and panel HTML stay null.
            if (this.SubActivityData != null)
            {
                this.SubPointCount = this.SubActivityData.GrammarPoint.SubPointTitles.Count;
                this.GrammaraPartCount = this.SubActivityData.GrammarPoint.Parts.Count;
                if (!IsEntireRule)
                {
                    // The client gets the one-based number of the first sorted highlighted
                    // subpoint; for an entire rule it gets SubPointCount + 1.
                    this.SubPointsToBeHighlighted = AllGrammarRules[0] + DefaultHighlight;
                }
                else
                {
                    this.SubPointsToBeHighlighted = this.SubPointCount + DefaultHighlight;
                }

                this.SubPointsButton = CreateSubPointsButtonHtml();
                this.SubPointsTab = CreateSubPointsTabHtml();
                // This must run before GetInitString, because it fills DivisionIds.
                this.SubPointsInformation = CreateSubWholePointHtml();
            }

            this.HiddenText = GetInitString();
        }
        #endregion

        /// <summary>
        /// OnPreRender occurs after the Control object is loaded but prior to rendering.
        /// </summary>
        /// <param name="e">No argument.</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Script descriptors are registered after the base pre-render step.
            this.ScriptManager.RegisterScriptDescriptors(this);
        }
    }
}
