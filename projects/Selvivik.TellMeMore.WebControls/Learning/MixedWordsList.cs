/*
 * Renders the words of a mixed-words exercise as numbered list items spread over at most two
 * columns. Each item has help text and, in audio-diffusion mode, a sound link. OnPreRender splits
 * Words into WordsGroup, and RenderContents writes one div with an unordered list per group, so
 * Words must be filled before PreRender. Each item carries data attributes (index, completion
 * flag, audio URL, correct and wrong help HTML) for the client script. The CSS class names are
 * exposed to that script as read-only properties.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Web.UI;
using AjaxControlToolkit;
using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web.WebControls;
using System.Web.Script.Serialization;


namespace Selvivik.TellMeMore.WebControls.Learning
{
    [ToolboxData("<{0}:WordList runat=server></{0}:WordList>"),
    ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.MixedWordsList",
      "Selvivik.TellMeMore.WebControls.Learning.MixedWords.MixedWordsList.Script.MixedWordsList.js")]
    public class MixedWordsList : AjaxScriptControlBase
    {
        #region PRIVATE VARIABLES

        private struct CssClassName
        {
            public const string WordListArea = "listArea";
            public const string WordLists = "list";
            public const string WordList = "soundList";
            public const string WordItemHighlight = "highLight";
            public const string WordItemSelected = "selected";
            public const string WordItemNormal = "";
            public const string WordItemHover = "hover";
            /// <summary>
            /// Format strings that wrap a transcription for the help messages, e.g. "dog" becomes
            /// &lt;span class='green'&gt;dog&lt;/span&gt;.
            /// </summary>
            public const string GreenWord = "<span class='green'>{0}</span>";
            public const string BoldWord = "<span class='bold'>{0}</span>";
        };

        //Mark the word to be played
        private const string WordPlayString = "$find('{0}').wordPlay('{1}')";
        //Signed of breaking line
        private const string SplitDot = ".";
        #endregion

        #region CONSTRUCTOR

        public MixedWordsList()
        {
            // Both collections start empty, so WordCount and the grouping work before any words
            // are assigned.
            Words = new Collection<Word>();
            WordsGroup = new Collection<Collection<Word>>();
        }
        #endregion

        #region PUBLIC PROPERTIES

        [ExtenderControlProperty,
        ClientPropertyName("wordItemHighlightCss")]
        public string WordItemHighlightCss
        {
            get
            {
                return CssClassName.WordItemHighlight;
            }
        }

        [ExtenderControlProperty,
        ClientPropertyName("wordItemSelectedCss")]
        public string WordItemSelectedCss
        {
            get
            {
                return CssClassName.WordItemSelected;
            }
        }

        [ExtenderControlProperty,
       ClientPropertyName("wordItemNormalCss")]
        public string WordItemNormalCss
        {
            get
            {
                return CssClassName.WordItemNormal;
            }
        }

        [ExtenderControlProperty,
       ClientPropertyName("wordItemHoverCss")]
        public string WordItemHoverCss
        {
            get
            {
                return CssClassName.WordItemHover;
            }
        }

        /// <summary>
        /// Sent to the client as displayType. It also decides whether audio URLs and sound links
        /// are produced.
        /// </summary>
        [ExtenderControlProperty,
        ClientPropertyName("displayType")]
        public MixedWordsDisplayMode ActivityMode
        {
            get;
            set;
        }

        [ExtenderControlProperty,
        ClientPropertyName("wordCount")]
        public int WordCount
        {
            get
            {
                // Reads Words directly, so it throws if Words has been set to null.
                return Words.Count;
            }
        }

        [ExtenderControlProperty,
       ClientPropertyName("wordGridClientId")]
        public string WordGridClientId
        {
            get; set;
        }

        [ExtenderControlProperty,
        ClientPropertyName("subActivityClientId")]
        public string SubActivityClientId { get; set; }

        public Collection<Word> Words
        {
            get;
            set;
        }

        public Collection<Collection<Word>> WordsGroup { set; get; }

        /// <summary>
        /// LinkMethod and TransLanguage are passed unchanged to LearningUtility.GetSentenceHtml for
        /// every word.
        /// </summary>
        public SetLinksMethod LinkMethod { get; set; }

        public string TransLanguage { get; set; }
        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Get audio reference.
        /// </summary>
        private string GetAudioReference(string mediumReference)
        {
            // Wraps the reference in a WAV Medium so MediumUtility can build its URL.
            var medium = new Medium();
            medium.MediumType = MediumType.SoundWav;
            medium.Reference = mediumReference;

            return MediumUtility.GetMediumUrlAddress(medium);
        }        
        #endregion

        #region PROTECTED METHODS
        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            RenderBase(writer);
        }

        /// <summary>
        /// Load attributes to control.
        /// </summary>
        /// <param name="writer">HtmlTextWriter</param>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);

            // The outer div from TagKey gets the listArea class after the base attributes.
            writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.WordListArea);
        }

        /// <summary>
        /// This method can split words into a few parts.
        /// </summary>
        /// <param name="e">Event args</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Column height is half the count rounded up, and the group count is the word count
            // divided by that height, rounded up. 5 words give row 3 and group 2, 4 words give 2
            // and 2, 1 word gives 1 and 1, and 0 words give no groups, so there are never more
            // than two columns.
            int wordCount = Words.Count;
            var row = wordCount % 2 == 0 ? wordCount / 2 : wordCount / 2 + 1;
            var group = row == 0 ? 0 : (wordCount % row == 0 ? wordCount / row : wordCount / row + 1);

            for (int index = 0; index < group; index++)
            {
                var items = new Collection<Word>();
                // Every group but the last takes exactly row words and the last takes the rest:
                // with 5 words the first gets indices 0 to 2 and the second gets 3 and 4.
                if (index < group - 1)
                {
                    for (int i = 0; i < row; i++)
                    {
                        int j = i + index * row;
                        items.Add(Words[j]);
                    }
                   
                }
                else
                {
                    for (int i = index * row; i < wordCount; i++)
                    {
                        items.Add(Words[i]);
                    }
                }

                // Groups are appended in index order, which is the order RenderContents writes
                // them.
                WordsGroup.Add(items);
            }

        }

        /// <summary>
        /// Load the elements of the control.
        /// </summary>
        /// <param name="writer">HtmlTextWriter</param>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            // With null Words nothing is written inside the outer div.
            if (Words != null)
            {
                //Words
                writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.WordLists);
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                // Renders from WordsGroup, not Words, so the output is empty unless OnPreRender
                // has already built the groups.
                foreach (Collection<Word> items in WordsGroup)
                {
                    //Word
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClassName.WordList);
                    writer.RenderBeginTag(HtmlTextWriterTag.Div);
                    writer.RenderBeginTag(HtmlTextWriterTag.Ul);
                    // For each word the item id is ClientID followed by the word's Index.
                    // AudioDiffusionWord is used as a format string whose {0} receives the 1-based
                    // position. The sentence HTML from LearningUtility is built around the Model
                    // transcription.
                    for (int i = 0; i < items.Count; i++)
                    {
                        //create object of item in wordlist
                        Word item = items[i];

                        //create object of item in wordlist's id
                        string id = ClientID + item.Index;

                        //create the address of the audio
                        string wordAudioAddress = " ";

                        //wordPlay Title
                        string wordPlay = string.Format(CultureInfo.CurrentUICulture,
                                                        item.AudioDiffusionWord, (item.Index + 1));
                        //transcription word
                        string transcription = item.WordInformation.Transcriptions[Selvivik.TellMeMore.BusinessData.Content.Global.TranscriptionType.Model];

                        //word link
                        string sentence = LearningUtility.GetSentenceHtml(item.WordInformation.Id,
                                                transcription, TransLanguage, LinkMethod);

                        //format the word with the interval Sign
                        string wordWithBreakSymbol = sentence.Replace(">" + transcription + "<",
                                                                      ">" + wordPlay + "<");                        

                        //add word colour to help message
                        string greenWord = string.Format(
                            CultureInfo.CurrentUICulture, CssClassName.GreenWord, transcription);

                        // Replaces only text that is exactly the transcription between a > and a
                        // <: sentence <a ...>dog</a> yields <a ...><span
                        // class='green'>dog</span></a>. With no such match, the help text equals
                        // the sentence.
                        string correctWordHelpMessage = sentence.Replace(">" + transcription + "<",
                                                                         ">" + greenWord + "<");

                        //add word bold style to help message
                        string boldWord = string.Format(
                            CultureInfo.CurrentUICulture, CssClassName.BoldWord, transcription);

                        // The same replacement with the bold span gives the helpWordWrong text.
                        string wrongWordHelpMessage = sentence.Replace(">" + transcription + "<",
                                                                       ">" + boldWord + "<");

                        // The audio URL is looked up only in audio-diffusion mode; otherwise
                        // audioUrl stays a single space.
                        if (ActivityMode == MixedWordsDisplayMode.MixedWordsAudioDiffusion)
                        {
                            //Spell Audio
                            wordAudioAddress = GetAudioReference(item.WordInformation.Audio.Reference);
                        }

                        //create item
                        writer.AddAttribute(HtmlTextWriterAttribute.Id, id);
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, string.Empty);
                        writer.AddAttribute("wordIndex", item.Index.ToString(CultureInfo.CurrentUICulture));
                        // Every item starts marked as not completed.
                        writer.AddAttribute("isWordCompleted", "0");
                        writer.AddAttribute("audioUrl", wordAudioAddress);
                        writer.AddAttribute("helpWordCorrect", correctWordHelpMessage);
                        writer.AddAttribute("helpWordWrong", wrongWordHelpMessage);
                        writer.RenderBeginTag(HtmlTextWriterTag.Li);

                        //mark the spell sequence of my words
                        writer.RenderBeginTag(HtmlTextWriterTag.Q);
                        // Writes the position with invariant digits and a dot, e.g. Index 0 gives
                        // "1.".
                        writer.Write((item.Index + 1).ToString(CultureInfo.InvariantCulture) + SplitDot);
                        writer.RenderEndTag();

                        //mart the word sound
                        if (ActivityMode == MixedWordsDisplayMode.MixedWordsAudioDiffusion)
                        {
                            // Inline handler using ASP.NET AJAX $find: for ClientID "list1" and
                            // Index 3 it emits $find('list1').wordPlay('3'). The anchor itself has
                            // no content.
                            writer.AddAttribute("onmousedown",
                                string.Format(
                                CultureInfo.CurrentCulture, WordPlayString, ClientID, item.Index));
                            writer.RenderBeginTag(HtmlTextWriterTag.A);
                            writer.RenderEndTag();
                        }

                        //show spell or word sequence
                        writer.RenderBeginTag(HtmlTextWriterTag.B);
                        // Audio-diffusion mode shows the sentence with the transcription replaced
                        // by the formatted play title; other modes show the sentence unchanged.
                        if (ActivityMode == MixedWordsDisplayMode.MixedWordsAudioDiffusion)
                        {
                            writer.Write(wordWithBreakSymbol);
                        }
                        else
                        {                            
                            writer.Write(sentence);
                        }
                        writer.RenderEndTag();

                        writer.RenderEndTag();
                    }

                    // These two closes end the ul and its soundList div, and the last close below
                    // ends the list div.
                    writer.RenderEndTag();
                    writer.RenderEndTag();
                }

                writer.RenderEndTag();
            }
        }
        #endregion
    }
}
