using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Web.UI;
using AjaxControlToolkit;
using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.BusinessData.Content.Crosswords;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web.WebControls;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// Renders one clue list in word-number order. Each item carries data attributes and IDs that
    /// the client script uses to select, highlight and play clues.
    /// </summary>
    [ToolboxData("<{0}:WordList runat=server></{0}:WordList>")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.WordList", "Selvivik.TellMeMore.WebControls.Learning.Crosswords.WordList.Script.WordList.js")]
    public class Wordlist : AjaxScriptControlBase
    {
        /// <summary>
        /// List of words to display as hints in the word list.
        /// </summary>
        private Collection<Word> _words = new Collection<Word>();

        private string _crosswordsControlId;

        private string _soundImageIdArray;

        private string _wordItemIdArray;

        private CrosswordsDisplayMode _activityMode;

        #region Constants Struction

        /// <summary>
        /// CSS class name
        /// </summary>
        private struct CssClassName
        {
            /// <summary>
            /// WordList
            /// </summary>
            public const string wordList = "soundList";

            /// <summary>
            /// WordItemHighlight
            /// </summary>
            public const string WordItemHighlight = "highLight";
           
            /// <summary>
            /// WordItemSelected
            /// </summary>
            public const string WordItemSelected = "selected";

            /// <summary>
            /// WordItemNormal
            /// </summary>
            public const string WordItemNormal = "";
           
            /// <summary>
            /// WordItemHover
            /// </summary>
            public const string WordItemHover = "hover";

            /// <summary>
            /// WordItemDisable
            /// </summary>
            public const string WordItemDisable = "disable";
        }

        /// <summary>
        /// Object id prefix
        /// </summary>
        private struct ObjectIdPrefix
        {
            /// <summary>
            /// WordItemSoundImagePrefix
            /// </summary>
            public const string wordItemSoundImagePrefix = "s";

            /// <summary>
            /// wordItemPrefix
            /// </summary>
            public const string wordItemPrefix = "i";
        }
        #endregion

        /// <summary>
        /// Gets and sets the namingcontainer id of the CrosswordsControl. 
        /// </summary>
        [ClientPropertyName("crosswordsControlID")]
        [ExtenderControlProperty]
        public string CrosswordsControlId
        {
            set { this._crosswordsControlId = value; }
            get { return this._crosswordsControlId; }
        }

        /// <summary>
        /// Gets and sets the sound Image's namingcontainer id of the HintListControl. 
        /// </summary>
        [ClientPropertyName("soundImageIDArray")]
        [ExtenderControlProperty]
        public string SoundImageIdArray
        {
            set { this._soundImageIdArray = value; }
            get { return this._soundImageIdArray; }
        }

        /// <summary>
        /// Gets and sets the words Id's array.
        /// </summary>
        [ClientPropertyName("wordItemIDArray")]
        [ExtenderControlProperty]
        public string WordItemIdArray
        {
            set { this._wordItemIdArray = value; }
            get { return this._wordItemIdArray; }
        }

        /// <summary>
        /// Gets words.
        /// </summary>
        public Collection<Word> Words
        {
            get { return this._words; }
        }

        /// <summary>
        /// Gets the WordsNumber.
        /// </summary>
        public Collection<int> WordsNumber
        {
            set;

            get;
        }

        /// <summary>
        /// Gets the name of Css used for displaying the highlight word.
        /// </summary>
        [ClientPropertyName("wordItemHighlightCss")]
        [ExtenderControlProperty]
        public string WordItemHighlightCss
        {
            get { return CssClassName.WordItemHighlight; }
        }

        /// <summary>
        /// Gets the name of Css used for displaying the selected word.
        /// </summary>
        [ClientPropertyName("wordItemSelectedCss")]
        [ExtenderControlProperty]
        public string WordItemSelectedCss
        {
            get { return CssClassName.WordItemSelected; }
        }

        /// <summary>
        /// Gets the name of Css used for displaying the normal word.
        /// </summary>
        [ClientPropertyName("wordItemNormalCss")]
        [ExtenderControlProperty]
        public string WordItemNormalCss
        {
            get { return CssClassName.WordItemNormal; }
        }

        /// <summary>
        /// Gets and sets the wordList title.
        /// </summary>
        public string WordlistTitle
        {
            set;

            get;
        }


        /// <summary>
        /// Gets the name of Css used for displaying the hover word.
        /// </summary>
        [ClientPropertyName("wordItemHoverCss")]
        [ExtenderControlProperty]
        public string WordItemHoverCss
        {
            get { return CssClassName.WordItemHover; }
        }

        /// <summary>
        /// Gets the name of Css used for displaying the word disable.
        /// </summary>
        [ClientPropertyName("wordItemDisableCss")]
        [ExtenderControlProperty]
        public string WordItemDisableCss
        {
            get { return CssClassName.WordItemDisable; }
        }

        /// <summary>
        /// Gets and sets the namingcontainer id of the CrosswordsGrid. 
        /// </summary>
        [ClientPropertyName("crosswordsGridID")]
        [ExtenderControlProperty]
        public string CrosswordsGridId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the pronounciation-writing value.
        /// </summary>
        public CrosswordsDisplayMode ActivityMode
        {
            get { return this._activityMode; }
            set { this._activityMode = value; }
        }

        /// <summary>
        /// Gets the pronounciation-writing value.
        /// </summary>
        [ClientPropertyName("displayType")]
        [ExtenderControlProperty]
        public string DisplayType
        {
            // The client receives the enum member name as text, so renaming a
            // CrosswordsDisplayMode member changes what the script sees.
            get { return this.ActivityMode.ToString(); }
        }

        /// <summary>
        /// Gets the audioReference.
        /// </summary>
        /// <param name="mediumReference">Medium reference.</param>
        private string GetAudioReference(string mediumReference)
        {
            // Wraps the reference in an audio Medium so MediumUtility can resolve it into a
            // playable URL.
            Medium medium = new Medium();
            medium.MediumType = MediumType.Audio;
            medium.Reference = mediumReference;

            return MediumUtility.GetMediumUrlAddress(medium);
        }

        /// <summary>
        /// Gets the value of System.Web.UI.HtmlTextWriterTag.Div as the tag of the control.
        /// </summary>
        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        /// <summary>
        /// Renders the control to the specified HTML writer.
        /// </summary>
        /// <param name="writer">The writer.</param>
        protected override void Render(HtmlTextWriter writer)
        {
            this.RenderBase(writer);
        }

        /// <summary>
        /// Adds control attributes to render.
        /// </summary>
        /// <param name="writer">The writer.</param>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.wordList);
        }

        /// <summary>
        /// Raises the System.Web.UI.Control.PreRender event.
        /// </summary>
        /// <param name="e">Event data.</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            if (this.Words != null)
            {
                // Holds the numbers 1..Count, one per word in this list. An empty list gives an
                // empty collection.
                this.WordsNumber = new Collection<int>();
                for (int i = 0; i < this.Words.Count; i++)
                {
                    this.WordsNumber.Add(i + 1);
                }
            }
        }

        /// <summary>
        /// Renders the contents of the control to the specified HTML writer.
        /// </summary>
        /// <param name="writer">The writer.</param>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            //Create title
            writer.RenderBeginTag(HtmlTextWriterTag.H3);
            writer.Write(WordlistTitle);
            writer.RenderEndTag();
            
            writer.RenderBeginTag(HtmlTextWriterTag.Ul);

            if (this.Words != null)
            {
                // Items are emitted in number order, not collection order, by looking up the word
                // whose WordNumber equals i+1. Example: numbers [2,1,3] render positions 1, 0, 2.
                // A word whose number is outside 1..Count is never rendered, and when two words
                // share a number, only the first is rendered.
                for (int i = 0; i < this.Words.Count; i++)
                {
                    for (int j = 0; j < this.Words.Count; j++)
                    {
                        if (this.Words[j].WordNumber == i + 1)
                        {
                            Word tempWord = this.Words[j];
                            // The ID suffix is the word's position j in Words, not its displayed
                            // number. So "i1" can appear first in the list.
                            string itemId = this.ClientID + ObjectIdPrefix.wordItemPrefix + j.ToString(System.Globalization.CultureInfo.CurrentUICulture);
                            string audioUrl = null;
                            string soundImageId = null;
                            if (this.ActivityMode == CrosswordsDisplayMode.CrosswordAudioDiffusion)
                            {
                                // In audio mode every word needs WordInformation.Audio to be
                                // present.
                                audioUrl = this.GetAudioReference(this.Words[j].WordInformation.Audio.Reference);
                                soundImageId = this.ClientID + ObjectIdPrefix.wordItemSoundImagePrefix + j.ToString(System.Globalization.CultureInfo.CurrentUICulture);
                                // IDs are collected with a trailing comma, which is removed after
                                // the loop.
                                this.SoundImageIdArray += soundImageId + ",";
                            }

                            this.WordItemIdArray += itemId + ",";
                            writer.AddAttribute(HtmlTextWriterAttribute.Id, itemId);
                            // The item starts with no class. The client script sets the highlight,
                            // selected, hover or disable classes, and the "normal" class is also
                            // empty.
                            writer.AddAttribute(HtmlTextWriterAttribute.Class, string.Empty);
                            // An index of -1 tells the script that the word does not run in that
                            // direction.
                            if (this.Words[j].OrientationOfText == TextOrientation.Horizontal)
                            {
                                writer.AddAttribute("horizontalWordIndex", this.Words[j].Index.ToString(System.Globalization.CultureInfo.CurrentUICulture));
                                writer.AddAttribute("verticalWordIndex", "-1");
                            }
                            else
                            {
                                writer.AddAttribute("horizontalWordIndex", "-1");
                                writer.AddAttribute("verticalWordIndex", this.Words[j].Index.ToString(System.Globalization.CultureInfo.CurrentUICulture));
                            }
                            writer.AddAttribute("wordIndex", this.Words[j].Index.ToString(System.Globalization.CultureInfo.CurrentUICulture));                           
                           
                            writer.AddAttribute("selectItemClass", string.Empty);
                            // Every item starts as not completed. The client flips this flag as
                            // the learner fills the word.
                            writer.AddAttribute("isWordCompleted", "0");
                            writer.AddAttribute("audioUrl", audioUrl);
                            writer.RenderBeginTag(HtmlTextWriterTag.Li);

                            writer.RenderBeginTag(HtmlTextWriterTag.Q);
                            // The visible number is formatted with InvariantCulture, so it always
                            // uses plain digits, e.g. "3.".
                            writer.Write((i + 1).ToString(System.Globalization.CultureInfo.InvariantCulture) + ".");
                            writer.RenderEndTag();

                            if (this.ActivityMode == CrosswordsDisplayMode.CrosswordAudioDiffusion)
                            {
                                writer.AddAttribute("audioUrls", audioUrl);
                                writer.AddAttribute("wordIndex", this.Words[j].Index.ToString(System.Globalization.CultureInfo.CurrentUICulture));
                                writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Id, soundImageId);
                                writer.AddAttribute("tooltipclass", "tooltip");
                                writer.AddAttribute("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_LISTEN"));
                                // An empty anchor that serves as the listen button. Its ID is
                                // listed in SoundImageIdArray, and its tooltip text comes from
                                // resources.
                                writer.RenderBeginTag(HtmlTextWriterTag.A);
                                writer.RenderEndTag();

                                writer.RenderBeginTag(HtmlTextWriterTag.B);
                                // AudioDiffusionWord is used as a format string, and {0} receives
                                // the displayed number. Literal braces in it must be doubled, or
                                // string.Format throws.
                                writer.Write(string.Format(System.Globalization.CultureInfo.CurrentUICulture,this.Words[j].AudioDiffusionWord, i + 1));
                                writer.RenderEndTag();

                                //Craete space control
                                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                                // A non-breaking space keeps the spacer div from collapsing to
                                // zero height.
                                writer.Write("&nbsp;");
                                writer.RenderEndTag();
                            }
                            else
                            {
                                writer.RenderBeginTag(HtmlTextWriterTag.B);
                                writer.Write(tempWord.WordInformation.Translation);
                                writer.RenderEndTag();

                                //Craete space control
                                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                                writer.Write("&nbsp;");
                                writer.RenderEndTag();
                            }

                            writer.RenderEndTag();
                            break;
                        }
                    }
                }

                writer.RenderEndTag();

                // Only trims when at least one item was rendered. In audio mode, each rendered
                // item also added a sound image ID, so SoundImageIdArray is not empty there and
                // the trim cannot go out of range.
                if (!string.IsNullOrEmpty(this.WordItemIdArray))
                {
                    this.WordItemIdArray = this.WordItemIdArray.Substring(0, this.WordItemIdArray.Length - 1);

                    if (this.ActivityMode == CrosswordsDisplayMode.CrosswordAudioDiffusion)
                    {
                        this.SoundImageIdArray = this.SoundImageIdArray.Substring(0, this.SoundImageIdArray.Length - 1);
                    }
                }
            }
        }
    }
}
