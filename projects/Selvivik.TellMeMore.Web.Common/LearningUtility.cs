/*
 * Turns a sentence into HTML in which each contextual form (a word with glossary data) is wrapped
 * in a span whose attributes carry its grammatical categories, comments, translations, audio URL
 * and pronunciation and conjugation flags. The richest public overload builds four layers of
 * slices over the sentence's neutral transcription: word spans, grammar-link spans, bold and
 * italic. SentenceSlices.Join then merges them into the final markup. While building, it adds to
 * per-request counters kept in HttpContext.Current.Items, so the page can read how many words
 * offer audio, pronunciation, conjugation or grammar links. An optional SetLinksMethod callback
 * receives the activity links for each word or link span.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using System.Web;
using Selvivik.Log;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Selvivik.Utility;

namespace Selvivik.TellMeMore.Web.Common
{
    public static class LearningUtility
    {
        #region Datas And Memebers
        /// <summary>
        /// Lazily creates one counter dictionary per request in HttpContext.Current.Items and seeds
        /// the four keys with zero, so callers can use "+= 1" without a missing-key exception.
        /// Repeated calls within a request return the same instance. HttpContext.Current must be
        /// non-null.
        /// </summary>
        public static Dictionary<string, int> GetHelpOnWordInfoOnPage()
        {
            Dictionary<string, int> countdic = HttpContext.Current.Items[HelpOnWordInfoOnPageKey] as Dictionary<string, int>;
            if (countdic == null)
            {
                countdic = new Dictionary<string, int>();
                HttpContext.Current.Items[HelpOnWordInfoOnPageKey] = countdic;
                countdic[AudioKey] = 0;
                countdic[PronunciationKey] = 0;
                countdic[GrammarLinksKey] = 0;
                countdic[ConjugationKey] = 0;
            }
            return countdic;
        }

        /// <summary>
        /// Drops the stored dictionary, so the next GetHelpOnWordInfoOnPage call in the same
        /// request starts again from zero counts.
        /// </summary>
        public static void ClearHelpOnWordInfoOnPage()
        {
            HttpContext.Current.Items[HelpOnWordInfoOnPageKey] = null;
        }
        public const string AudioKey = "Audio";
        public const string PronunciationKey = "Pronunciation";
        public const string GrammarLinksKey = "GrammarLinks";
        public const string ConjugationKey = "Conjugation";
        public const string HelpOnWordFlagKey = "ThisIsFromHelpOnWord";

        private const string HelpOnWordInfoOnPageKey = " HelpOnWordInfoOnPage";
        #endregion Datas And Memebers

        #region Private Methods
        /// <summary>
        /// HTML-encodes text with apostrophes ending up as &amp;#39;, so the value can sit inside
        /// the single-quoted attributes of the begin-tag formats below. Null or empty text is
        /// returned unchanged, with newIndexes left null.
        /// </summary>
        private static string FormatHtmlAttribute(string text, bool needNewIndex, out int[] newIndexes)
        {
            newIndexes = null;
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            string result;
            // When indexes are wanted, each character is encoded on its own so newIndexes[k] gives
            // the output offset of source character k. For "a<b" this gives "a&lt;b" with indexes
            // [0,1,5].
            if (needNewIndex)
            {
                string tempString;
                int currentIndex = 0;
                int textLenth = text.Length;
                newIndexes = new int[textLenth];
                StringBuilder result1 = new StringBuilder();
                for (int i = 0; i < textLenth; ++i)
                {
                    newIndexes[currentIndex++] = result1.Length;
                    tempString = HttpUtility.HtmlEncode(text[i].ToString()).Replace("'", "&#39;");
                    result1.Append(tempString);
                }
                result = result1.ToString();
            }
            else
            {
                result = HttpUtility.HtmlEncode(text).Replace("'", "&#39;");
            }
            return result;
        }
        /// <summary>
        /// Core builder. It walks the sentence's contextual forms in BeginIndex order, copies the
        /// text between forms unchanged, and wraps each form's text in a span built from 11 format
        /// arguments. It records each form's position and arguments in sentenceSlices for later
        /// merging, updates the request counters and optionally reports links. newIndexes maps each
        /// source character to its offset in the returned HTML. An empty id or empty text returns
        /// string.Empty with both outs null.
        /// </summary>
        private static string GetSentenceHtml(SelvivikId sentenceId, string sentenceText, string translationLanguage, bool needNewIndex, out int[] newIndexes, out SentenceSlices sentenceSlices, SetLinksMethod setLinksMethod)
        {
            newIndexes = null;
            sentenceSlices = null;
            if (sentenceId.Equals(SelvivikId.Empty) || string.IsNullOrEmpty(sentenceText))
            {
                return string.Empty;
            }
            int subLength;
            int sourceRangeBegin = 0;
            const int ArgsNumber = 11;
            int sentenceTextLength = sentenceText.Length;
            int[] tempIndexes;
            newIndexes = new int[sentenceTextLength];
            sentenceSlices = new SentenceSlices();
            StringBuilder resultBuilder = new StringBuilder();

            StringBuilder tempsb = new StringBuilder();
            StringBuilder tempsb1 = new StringBuilder();
            StringBuilder tempsb2 = new StringBuilder();

            List<ContextualFormPosition> contextualFormPositions = new List<ContextualFormPosition>();
            // Positions depend on the translation language, because the glossary data fetched for
            // each form is language specific.
            foreach (ContextualFormPosition contextualFormPosition in BpContextualForms.Instance.GetPositionsOfContextualForms(sentenceId, translationLanguage))
            {
                contextualFormPositions.Add(contextualFormPosition);
            }
            Comparison<ContextualFormPosition> comparison = delegate (ContextualFormPosition postionsA, ContextualFormPosition positionB)
            {
                return postionsA.BeginIndex - positionB.BeginIndex;
            };
            // Sorting by BeginIndex lets the loop slice left to right with sourceRangeBegin as the
            // end of what has been consumed; for example, forms at 4-7 and 0-2 are processed as
            // 0-2 then 4-7.
            contextualFormPositions.Sort(comparison);
            // Argument {0} is never referenced, which is why tempstr[0] stays null. {1}-{3} are
            // encoded category, comment and translation strings, {4} the audio URL, {5}/{6}
            // booleans, {7} the xid pair, {8} the sentence id, {9} optional extra attributes and
            // {10} the neutral transcription.
            sentenceSlices.BeginTagFormat = "<span cate='{1}' comt='{2}' trans='{3}' nf='{10}' audio='{4}' pron='{5}' conj='{6}' xid='{7}' sid='{8}' {9}>";
            sentenceSlices.EndTagFormat = "</span>";
            sentenceSlices.BeginTagArgs = new Collection<object[]>();
            sentenceSlices.Positions = new Collection<IPosition>();
            Dictionary<string, int> info = GetHelpOnWordInfoOnPage();
            for (int i = 0; i < contextualFormPositions.Count; ++i)
            {
                ContextualFormPosition contextualFormPosition = contextualFormPositions[i];
                sentenceSlices.Positions.Add(new SentencePosition(contextualFormPosition.BeginIndex, contextualFormPosition.EndIndex));
                // Length of the plain gap between the end of the previous form and this one. For
                // example, if the previous form ended at 2, sourceRangeBegin is 3, and a form at 5
                // gives subLength 2, copying characters 3 and 4.
                subLength = contextualFormPosition.BeginIndex - sourceRangeBegin;
                if ((needNewIndex) && (sourceRangeBegin < sentenceTextLength))
                {
                    // Gap characters are copied unchanged, so each maps one to one onto
                    // consecutive output offsets starting at the current builder length.
                    for (int j = 0, faultyDataStart = resultBuilder.Length; j < subLength; ++j)
                    {
                        newIndexes[sourceRangeBegin++] = faultyDataStart + j;
                    }
                }
                resultBuilder.Append(sentenceText.Substring(contextualFormPosition.BeginIndex - subLength, subLength));

                GlossarizedContextualForm tmpContextualForm = BpContextualForms.Instance.GetGlossarizedContextualForm(sentenceId, contextualFormPosition.FormId, translationLanguage);
                tempsb.Remove(0, tempsb.Length);
                // The categories string starts with a space and each abbreviation is followed by
                // one, e.g. " n f " for two categories.
                tempsb.Append(" ");
                
                foreach (GrammaticalCategory category in tmpContextualForm.NeutralForm.GrammaticalCategories)
                {
                    tempsb.Append(category.Abbreviation);
                    tempsb.Append(" ");
                }
                tempsb1.Remove(0, tempsb1.Length);
                // Comments are joined with single spaces and no trailing space.
                int ind = 0, lth = tmpContextualForm.NeutralForm.Comments.Values.Count;
                foreach (string comment in tmpContextualForm.NeutralForm.Comments.Values)
                {
                    tempsb1.Append(comment);
                    if (++ind < lth)
                        tempsb1.Append(" ");

                }
                tempsb2.Remove(0, tempsb2.Length);
                // Translations are joined with "; "; with none, the localized
                // STR_NO_TRANSLATION_BIS text is used instead.
                if (tmpContextualForm.NeutralForm.Translations.Count > 0)
                {
                    int i1, cnt;
                    for (i1 = 0, cnt = tmpContextualForm.NeutralForm.Translations.Count; i1 < cnt; i1++)
                    {
                        tempsb2.Append(tmpContextualForm.NeutralForm.Translations[i1]);
                        if (i1 + 1 < cnt)
                        {
                            tempsb2.Append("; ");
                        }
                    }
                }
                else
                {
                    tempsb2.Append(LocalizationUtility.GetResourceString("STR_NO_TRANSLATION_BIS"));
                }

                object[] tempstr = new object[ArgsNumber];
                bool havepron = !SelvivikId.IsNullOrEmpty(tmpContextualForm.WordPronunciationId);
                // The audio URL comes back empty when the medium has no type or reference, and
                // only a non-empty URL counts toward the audio total.
                string mediumurl = MediumUtility.GetMediumUrlAddress(tmpContextualForm.Audio);
                if (!string.IsNullOrEmpty(mediumurl))
                {
                    info[AudioKey] += 1;
                }
                if (havepron)
                {
                    info[PronunciationKey] += 1;
                }
                if (tmpContextualForm.NeutralForm.CanBeConjugated)
                {
                    info[ConjugationKey] += 1;
                }
                tempstr[0] = null;
                tempstr[1] = FormatHtmlAttribute(tempsb.ToString(), false, out tempIndexes);
                tempstr[2] = FormatHtmlAttribute(tempsb1.ToString(), false, out tempIndexes);
                tempstr[3] = FormatHtmlAttribute(tempsb2.ToString(), false, out tempIndexes);
                tempstr[4] = mediumurl;
                tempstr[5] = havepron;
                tempstr[6] = tmpContextualForm.NeutralForm.CanBeConjugated;
                // Conjugation id and pronunciation id are packed into one attribute, separated by
                // "*".
                tempstr[7] = tmpContextualForm.NeutralForm.ConjugationId + "*" + tmpContextualForm.WordPronunciationId;
                tempstr[8] = sentenceId;
                // Slot {9} adds the attributes that mark the span as a word with help; a null
                // argument renders as nothing.
                tempstr[9] = (tempsb2.Length > 0 || tempsb.Length > 0 || !string.IsNullOrEmpty(tempstr[4] as string)) ? "isword='true' class='wordWithHelp'" : null;
                tempstr[10] = FormatHtmlAttribute(tmpContextualForm.NeutralForm.Transcriptions[TranscriptionType.Neutral], false, out tempIndexes);
                // The argument array is kept so SentenceSlices.Join can rebuild the same begin tag
                // when merging layers.
                sentenceSlices.BeginTagArgs.Add(tempstr);


                // Booleans in slots {5} and {6} render through ToString as True or False.
                resultBuilder.AppendFormat(CultureInfo.CurrentUICulture, sentenceSlices.BeginTagFormat, tempstr);
                // EndIndex is inclusive, so a form at 4-7 spans 4 characters.
                subLength = contextualFormPosition.EndIndex - contextualFormPosition.BeginIndex + 1;
                subLength = subLength > sentenceText.Length ? sentenceText.Length : subLength;
                // When indexes are requested, tempIndexes gives each form character's offset
                // inside the encoded text.
                string formatstr = FormatHtmlAttribute(sentenceText.Substring(contextualFormPosition.BeginIndex, subLength), needNewIndex, out tempIndexes);
                if ((needNewIndex) && (sourceRangeBegin < sentenceTextLength))
                {
                    // faultyDataStart is taken before formatstr is appended, so adding
                    // tempIndexes[j] gives the absolute offset. For example, a builder length of
                    // 120 and form "a<b" map to 120, 121 and 125.
                    for (int j = 0, faultyDataStart = resultBuilder.Length; j < subLength; ++j)
                    {
                        newIndexes[sourceRangeBegin++] = faultyDataStart + tempIndexes[j];
                    }
                }
                resultBuilder.Append(formatstr);
                resultBuilder.Append(sentenceSlices.EndTagFormat);

                // The next gap starts just after the inclusive end of this form.
                sourceRangeBegin = contextualFormPosition.EndIndex + 1;

                // The callback is called at most twice per form: with the conjugation id and a
                // HOW_Conjugated_Verb link, and with the pronunciation id and a
                // HOW_Pronunciation_Word link. Each tag carries the sentence text and the
                // help-on-word flag key.
                if (setLinksMethod != null)
                {
                    // Set links for the word.
                    Collection<Link> links = new Collection<Link>();
                    if (tmpContextualForm.NeutralForm.CanBeConjugated)
                    {
                        Link link = new Link();
                        link.ActivityId = new SelvivikId("HOW_Conjugated_Verb");
                        link.ActivityType = ActivityType.HOW_Conjugated_Verb;
                        links.Add(link);
                        setLinksMethod(tmpContextualForm.NeutralForm.ConjugationId, links, AddToTag("SentenceText", sentenceText));
                    }

                    if (havepron)
                    {
                        links = new Collection<Link>();
                        Link link = new Link();
                        link.ActivityId = new SelvivikId("HOW_Pronunciation_Word");
                        link.ActivityType = ActivityType.HOW_Pronunciation_Word;
                        links.Add(link);
                        setLinksMethod(tmpContextualForm.WordPronunciationId, links, AddToTag("SentenceText", sentenceText));
                    }
                }
            }
            // Text after the last form, or the whole sentence when there are no forms, is copied
            // unchanged and mapped one to one.
            if (sourceRangeBegin < sentenceText.Length)
            {
                string temp = sentenceText.Substring(sourceRangeBegin);
                if ((needNewIndex) && (sourceRangeBegin < sentenceTextLength))
                {
                    subLength = temp.Length;
                    for (int i = 0, faultyDataStart = resultBuilder.Length; i < subLength; ++i)
                    {
                        newIndexes[sourceRangeBegin++] = faultyDataStart + i;
                    }
                }
                resultBuilder.Append(temp);
            }
            return resultBuilder.ToString();
        }

        /// <summary>
        /// Builds a fresh tag dictionary holding the optional key/value and always
        /// HelpOnWordFlagKey with a null value. A null key yields only the flag entry.
        /// </summary>
        private static Dictionary<string, object> AddToTag(string key, object value)
        {
            Dictionary<string, object> tag = new Dictionary<string, object>();
            if (key != null)
            {
                tag[key] = value;
            }
            tag[HelpOnWordFlagKey] = null;
            return tag;
        }
        #endregion Private Methods

        #region Public Methods
        /// <summary>
        /// Forwards with no link callback.
        /// </summary>
        [Obsolete(@"Please use GetSentenceHtml with SetLinksMethod parameter.")]
        public static string GetSentenceHtml(Sentence sentence, string translationLanguage)
        {
            return GetSentenceHtml(sentence, translationLanguage, null);
        }
        [Obsolete(@"Please use GetSentenceHtml with SetLinksMethod parameter.")]
        public static string GetSentenceHtml(SelvivikId sentenceId, string sentenceText, string translationLanguage)
        {
            // The four-argument overload it reaches always asks for indexes and then discards
            // them.
            return GetSentenceHtml(sentenceId, sentenceText, translationLanguage, null);
        }
        [Obsolete(@"Please use GetSentenceHtml with SetLinksMethod parameter.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters",
        Justification = "It should use out in this occasion.")]
        public static string GetSentenceHtml(SelvivikId sentenceId, string sentenceText, string translationLanguage, bool needNewIndex, out int[] newIndexes)
        {
            return GetSentenceHtml(sentenceId, sentenceText, translationLanguage, needNewIndex, out newIndexes, null);
        }

        [Obsolete(@"Please use GetSentenceHtml with 3 parameters(Sentence, translationLanguage, SetLinksMethod).")]
        public static string GetSentenceHtml(SelvivikId sentenceId, string sentenceText, string translationLanguage, SetLinksMethod setLinksMethod)
        {
            int[] newIndexes;
            // Index mapping is computed but thrown away; only the HTML is returned.
            return GetSentenceHtml(sentenceId, sentenceText, translationLanguage, true, out newIndexes, setLinksMethod);
        }

        [Obsolete(@"Please use GetSentenceHtml with 3 parameters(Sentence, translationLanguage, SetLinksMethod).")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters",
        Justification = "It should use out in this occasion.")]
        public static string GetSentenceHtml(SelvivikId sentenceId, string sentenceText, string translationLanguage, bool needNewIndex, out int[] newIndexes, SetLinksMethod setLinksMethod)
        {
            SentenceSlices ss;
            // The word-layer slices are discarded.
            return GetSentenceHtml(sentenceId, sentenceText, translationLanguage, needNewIndex, out newIndexes, out ss, setLinksMethod);
        }

        public static string GetSentenceHtml(Sentence sentence, string translationLanguage, SetLinksMethod setLinksMethod)
        {
            SentenceSlices[] sentenceSlicesArray;
            // The slice layers are discarded and only the merged HTML is returned.
            return GetSentenceHtml(sentence, translationLanguage, out sentenceSlicesArray, setLinksMethod);
        }
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", Justification = "It should use out in this occasion.")]
        public static string GetSentenceHtml(Sentence sentence, string translationLanguage, out SentenceSlices[] sentenceSlicesArray, SetLinksMethod setLinksMethod)
        {
            // The same per-request counter dictionary used for words also receives the
            // grammar-link total.
            Dictionary<string, int> info = GetHelpOnWordInfoOnPage();
            // Layer order is fixed: 0 word spans, 1 grammar-link spans, 2 bold, 3 italic.
            sentenceSlicesArray = new SentenceSlices[4];
            string neutralTranscription;
            // If the sentence has no neutral transcription, the value stays null and the
            // word-layer call returns with null slices.
            sentence.Transcriptions.TryGetValue(TranscriptionType.Neutral, out neutralTranscription);
            SentenceSlices sentenceSlices;
            int[] newIndexes;

            // Get html for words.
            GetSentenceHtml(sentence.Id, neutralTranscription, translationLanguage, false, out newIndexes, out sentenceSlices, setLinksMethod);
            // Only the slices from the word layer are kept; the HTML string it returns is ignored,
            // because Join regenerates the markup from all layers.
            sentenceSlicesArray[0] = sentenceSlices;

            // Set for links.
            const int ArgsNumber = 2;
            object[] tagArg;
            string currentLink = null;
            string prevLink = null;
            sentenceSlices = new SentenceSlices();
            sentenceSlicesArray[1] = sentenceSlices;
            sentenceSlices.BeginTagFormat = @"<span class='wordWithGrammarLink' isgmr='true' sid='{0}' lid='{1}'>";
            sentenceSlices.EndTagFormat = @"</span>";
            sentenceSlices.BeginTagArgs = new Collection<object[]>();
            sentenceSlices.Positions = new Collection<IPosition>();
            Collection<Link> links = new Collection<Link>();
            List<LinkPosition> linkpositions = new List<LinkPosition>();
            foreach (LinkPosition linkPosition in sentence.Links)
            {
                linkpositions.Add(linkPosition);
            }
            Comparison<LinkPosition> comparison = delegate (LinkPosition postionsA, LinkPosition positionB)
            {
                return postionsA.BeginIndex - positionB.BeginIndex;
            };
            // Sorting by BeginIndex lets consecutive entries for the same span be gathered into
            // one callback.
            linkpositions.Sort(comparison);
            foreach (LinkPosition linkPosition in linkpositions)
            {
                // Links with LinkLevel.None get no span, no count and no callback.
                if (linkPosition.Link.LevelOfLink == LinkLevel.None)
                {
                    continue;
                }
                ++info[GrammarLinksKey];
                sentenceSlices.Positions.Add(new SentencePosition(linkPosition.BeginIndex, linkPosition.EndIndex));

                // The span id is the sentence id value, begin and end joined by "_", e.g.
                // "S1_4_9"; it serves both as the sid attribute and as the callback id.
                currentLink = sentence.Id.Value + "_" + linkPosition.BeginIndex + "_" + linkPosition.EndIndex;
                tagArg = new object[ArgsNumber];
                tagArg[0] = currentLink;
                tagArg[1] = linkPosition.Link.ActivityId;
                sentenceSlices.BeginTagArgs.Add(tagArg);

                if (setLinksMethod != null)
                {
                    // When the span changes, the links gathered for the previous span are sent and
                    // a new collection is started. For example, spans A, A, B produce one call for
                    // A with two links here, and B is sent after the loop.
                    if (prevLink != null && currentLink != prevLink)
                    {
                        // Set links for the word
                        setLinksMethod(new SelvivikId(prevLink), links, AddToTag(null, null));
                        links = new Collection<Link>();
                    }
                    prevLink = currentLink;
                    links.Add(linkPosition.Link);
                }
            }

            // Sends the last group; currentLink is non-null only if at least one link passed the
            // None filter.
            if (setLinksMethod != null && currentLink != null)
            {
                // Set links for the word
                setLinksMethod(new SelvivikId(currentLink), links, AddToTag(null, null));
            }

            // setting for style
            SentenceSlices boldSs = new SentenceSlices();
            SentenceSlices italicSs = new SentenceSlices();
            sentenceSlicesArray[2] = boldSs;
            sentenceSlicesArray[3] = italicSs;
            boldSs.BeginTagFormat = @"<b>";
            boldSs.EndTagFormat = @"</b>";
            boldSs.Positions = new Collection<IPosition>();
            italicSs.BeginTagFormat = @"<i>";
            italicSs.EndTagFormat = @"</i>";
            italicSs.Positions = new Collection<IPosition>();
            // Highlighting types other than Bold and Italic are ignored.
            foreach (Highlighting highlighting in sentence.Highlighting)
            {
                if (highlighting.TypeOfHighlighting == HighlightingType.Bold)
                {
                    boldSs.Positions.Add(new SentencePosition(highlighting.BeginIndex, highlighting.EndIndex));
                }
                else if (highlighting.TypeOfHighlighting == HighlightingType.Italic)
                {
                    italicSs.Positions.Add(new SentencePosition(highlighting.BeginIndex, highlighting.EndIndex));
                }
            }

            // Merges all four layers over the neutral transcription into the returned HTML.
            return SentenceSlices.Join(neutralTranscription, sentenceSlicesArray);
        }
        #endregion Public Methods

    }
}
