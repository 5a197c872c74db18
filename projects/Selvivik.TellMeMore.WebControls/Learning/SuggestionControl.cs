/*
 * Server-side half of a foldable suggestion list with a client-side script component. It sends the
 * client element ids derived from ClientID, CSS class names for fold, title and sound states,
 * placeholder tokens and one pre-rendered item template. The template comes from filling a
 * SuggestionItemControl with the tokens and rendering it through HtmlTemplateUtility. The client
 * receives markup that has tokens where real ids and values go, plus the tokens themselves. Some
 * properties, such as Display and HeaderText, are server-only and carry no client attributes.
 * Descriptors are registered with the ScriptManager during pre-render.
 */
using System;
using System.Web.UI;

using AjaxControlToolkit;

using Selvivik.Utility;
using Selvivik.Web;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ToolboxData("<{0}:SuggestionControl runat=server></{0}:SuggestionControl>")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.SuggestionControl.SuggestionControl.htm", "Selvivik.TellMeMore.WebControls")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.SuggestionControl", "Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.SuggestionControl.SuggestionControl.js")]
    public class SuggestionControl : AjaxScriptControlBase
    {
        /// <summary>
        /// Placeholder tokens used both inside the rendered item template and as client property
        /// values, so the two always match. They share their text with the tokens of the script
        /// panel control.
        /// </summary>
        private const string ItemIdTemplateFlag = "#itemId#";
        private const string SoundIdTemplateFlag = "#soundId#";       
        private const string ItemValueTemplateFlag = "#itemValue#";
        /// <summary>
        /// Fold and unfold classes and their selected variants use the same two names, so selection
        /// adds no distinct class for the fold element.
        /// </summary>
        private const string FoldCssName = "close";
        private const string UnfoldCssName = "open";
        private const string FoldSelectedCssName = "close";
        private const string UnfoldSelectedCssName = "open";

        /// <summary>
        /// Sound classes for the item states. The normal state has its own constant rather than
        /// reusing another one.
        /// </summary>
        private const string ItemSoundSelectedCss = "selected";
        private const string ItemSoundHoverCss = "hover";
        private const string ItemSoundNormalCss = "";

        /// <summary>
        /// Title classes differ by fold state only in the normal case. Selected and hover use the
        /// same names whether folded or unfolded.
        /// </summary>
        private const string TitleFoldSelectedCssName = "selected";
        private const string TitleFoldHoverCssName = "hover";
        private const string TitleFoldNormalCssName = "opacity";

        private const string TitleUnfoldSelectedCssName = "selected";
        private const string TitleUnfoldHoverCssName = "hover";
        private const string TitleUnfoldNormalCssName = "";

        public SuggestionControl()
        {            
        }

        #region ClientProperties      
        /// <summary>
        /// The client object id equals ClientID, and the ids below are built from it, so a change
        /// of ClientID moves all of them together.
        /// </summary>
        [ExtenderControlProperty()]
        [ClientPropertyName("id")]
        public string JSObjectId
        {
            get
            {
                return this.ClientID;
            }
        }

        /// <summary>
        /// Each derived id is ClientID plus a fixed suffix. For example, ClientID ctl00_s gives
        /// ctl00_s_i here, ctl00_s_f for the fold, ctl00_s_h for the header and ctl00_s_ht for the
        /// header text.
        /// </summary>
        [ExtenderControlProperty()]
        [ClientPropertyName("itemContainerId")]
        public string ItemContainerId
        {
            get
            {
                return this.ClientID + "_i";
            }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("foldId")]
        public string FoldId
        {
            get
            {
                return this.ClientID + "_f";
            }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("headerId")]
        public string HeaderId
        {
            get
            {
                return this.ClientID + "_h";
            }
        }
        
        [ExtenderControlProperty()]
        [ClientPropertyName("headerTextId")]
        public string HeaderTextId
        {
            get
            {
                return this.ClientID + "_ht";
            }
        }

        /// <summary>
        /// Sent to the client as visible. VisibleString below turns it into a CSS visibility value.
        /// </summary>
        [ExtenderControlProperty()]
        [ClientPropertyName("visible")]
        public bool VisibleControl { get; set; }

        public string VisibleString
        {
            get
            {
                if (this.VisibleControl)
                    return "visible";
                return "hidden";
            }
        }

        /// <summary>
        /// Server-only flag with no client attribute. DisplayControl turns it into a CSS display
        /// value.
        /// </summary>
        public bool Display { get; set; }

        /// <summary>
        /// False gives none and true gives block. The check is the negated form of the one used by
        /// the script panel's DisplayString.
        /// </summary>
        public string DisplayControl
        {
            get
            {
                if (!this.Display)
                    return "none";
                return "block";
            }
        }

        /// <summary>
        /// The token getters pass the private constants through unchanged, and GetItemHtmlTemplate
        /// reads them from here.
        /// </summary>
        [ClientPropertyName("itemIdTemplate")]
        [ExtenderControlProperty()]        
        public string ItemIdTemplate
        {
            get { return ItemIdTemplateFlag; }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("soundIdTemplate")]        
        public string SoundIdTemplate
        {
            get { return SoundIdTemplateFlag; }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("itemValueTemplate")]        
        public string ItemValueTemplate
        {
            get { return ItemValueTemplateFlag; }
        }

        [ClientPropertyName("foldCss")]
        [ExtenderControlProperty()]
        public string FoldCss
        {
            get { return FoldCssName; }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("unfoldCss")]        
        public string UnfoldCss
        {
            get { return UnfoldCssName; }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("soundSelectedCss")]        
        public string SoundSelectedCss
        {
            get { return ItemSoundSelectedCss; }
        }

        [ClientPropertyName("soundHoverCss")]
        [ExtenderControlProperty()]
        public string SoundHoverCss
        {
            get { return ItemSoundHoverCss; }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("soundNormalCss")]        
        public string SoundNormalCss
        {
            get { return ItemSoundNormalCss; }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("titleFoldSelectedCss")]        
        public string TitleFoldSelectedCss
        {
            get { return TitleFoldSelectedCssName; }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("titleFoldNormalCss")]        
        public string TitleFoldNormalCss
        {
            get { return TitleFoldNormalCssName; }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("titleFoldHoverCss")]        
        public string TitleFoldHoverCss
        {
            get { return TitleFoldHoverCssName; }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("titleUnfoldSelectedCss")]        
        public string TitleUnfoldSelectedCss
        {
            get { return TitleUnfoldSelectedCssName; }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("titleUnfoldNormalCss")]        
        public string TitleUnfoldNormalCss
        {
            get { return TitleUnfoldNormalCssName; }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("titleUnfoldHoverCss")]        
        public string TitleUnfoldHoverCss
        {
            get { return TitleUnfoldHoverCssName; }
        }

        [ClientPropertyName("foldSelectedCss")]
        [ExtenderControlProperty()]
        public string FoldSelectedCss
        {
            get { return FoldSelectedCssName; }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("unfoldSelectedCss")]        
        public string UnfoldSelectedCss
        {
            get { return UnfoldSelectedCssName; }
        }

        /// <summary>
        /// Renders a new item template on every read. Only a single item template is sent, unlike
        /// the four templates of the script panel.
        /// </summary>
        [ExtenderControlProperty()]
        [ClientPropertyName("suggestionTemplate")]        
        public string SuggestionTemplate
        {
            get { return this.GetItemHtmlTemplate(); }
        }

        /// <summary>
        /// Server-only header text with no client attribute.
        /// </summary>
        public string HeaderText { get; set; }
        #endregion ClientProperties

        #region HtmlGetters
        /// <summary>
        /// Sets the item, sound and value tokens in place of real data. For example, ItemValue
        /// becomes the literal #itemValue#, so wherever the template uses ItemValue the rendered
        /// string holds that token.
        /// </summary>
        private string GetItemHtmlTemplate()
        {
            var result = new SuggestionItemControl();

            result.ItemId = this.ItemIdTemplate;
            result.SoundId = this.SoundIdTemplate;
            result.ItemValue = this.ItemValueTemplate;

            return HtmlTemplateUtility.Render(result);
        }
        #endregion HtmlGetters

        #region Overrides
        protected override void OnPreRender(EventArgs e)
        {
            // The base runs first, and then the descriptors are registered. Without the
            // registration call, no client component is emitted for the suggestion list.
            base.OnPreRender(e);
            this.ScriptManager.RegisterScriptDescriptors(this);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
        }
        #endregion Overrides
    }

    /// <summary>
    /// Item template control whose three string properties take the placeholder tokens when
    /// GetItemHtmlTemplate renders it.
    /// </summary>
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.SuggestionItemControl.SuggestionItemControl.htm", "Selvivik.TellMeMore.WebControls")]
    public class SuggestionItemControl : AjaxScriptControlBase
    {
        public SuggestionItemControl()
        {
        }

        public string ItemId { get; set; }
        public string SoundId { get; set; }
        public string ItemValue { get; set; }
    }
}
