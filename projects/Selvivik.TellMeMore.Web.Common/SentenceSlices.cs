namespace Selvivik.TellMeMore.Web.Common
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Text;
    using System.Web.UI;

    /// <summary>
    /// Represents a slice of words in a sentence.
    /// </summary>
    public struct SentencePosition : IPosition
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SentencePosition" /> struct.
        /// </summary>
        /// <param name="beginIndex">Index of the begin.</param>
        /// <param name="endIndex">Index of the end.</param>
        public SentencePosition(int beginIndex, int endIndex)
            : this()
        {
            this.BeginIndex = beginIndex;
            this.EndIndex = endIndex;
        }

        /// <summary>
        /// Gets or sets the index of the begin.
        /// </summary>
        /// <value>
        /// The index of the begin.
        /// </value>
        public int BeginIndex { get; set; }

        /// <summary>
        /// Gets or sets the index of the end.
        /// </summary>
        /// <value>
        /// The index of the end.
        /// </value>
        public int EndIndex { get; set; }
    }

    /// <summary>
    /// Sentence rendering data.
    /// </summary>
    public class SentenceSlices
    {
        /// <summary>
        /// Gets or sets the index of the positions.
        /// </summary>
        /// <value>
        /// The index of the positions.
        /// </value>
        public Collection<IPosition> Positions { get; set; }

        /// <summary>
        /// Gets or sets the index of the current.
        /// </summary>
        /// <value>
        /// The index of the current.
        /// </value>
        internal int CurrentIndex { get; set; }

        /// <summary>
        /// Gets or sets the begin tag format.
        /// </summary>
        /// <value>
        /// The format of the begin tag.
        /// </value>
        public string BeginTagFormat { get; set; }

        /// <summary>
        /// Gets or sets the end tag format.
        /// </summary>
        /// <value>
        /// The format of the end tag.
        /// </value>
        public string EndTagFormat { get; set; }

        /// <summary>
        /// Gets or sets the begin tag args.
        /// </summary>
        /// <value>
        /// The begin tag args.
        /// </value>
        public Collection<object[]> BeginTagArgs { get; set; }

        /// <summary>
        /// Gets or sets the end tag args.
        /// </summary>
        /// <value>
        /// The end tag args.
        /// </value>
        public Collection<object[]> EndTagArgs { get; set; }

        /// <summary>
        /// Gets or sets the priority.
        /// </summary>
        /// <value>
        /// The higher the priority is tags closer as text are put in.
        /// </value>
        public int Priority { get; set; }

        /// <summary>
        /// Appends the sentence slices to the end of text.
        /// </summary>
        /// <param name="sentence">The sentence.</param>
        /// <param name="sentenceSlices">The sentence slices.</param>
        /// <returns>The new sentence attached rendering tags.</returns>
        public static string Join(string sentence, params SentenceSlices[] sentenceSlices)
        {
            return Join(sentence, null, sentenceSlices);
        }

        /// <summary>
        /// Appends the sentence slices to the end of text.
        /// </summary>
        /// <param name="sentence">The sentence.</param>
        /// <param name="processSentenceCharacterMethod">The process sentence character method.</param>
        /// <param name="sentenceSlices">The sentence slices.</param>
        /// <returns>
        /// The new sentence attached rendering tags.
        /// </returns>
        public static string Join(string sentence, ProcessSentenceCharacterMethod processSentenceCharacterMethod, params SentenceSlices[] sentenceSlices)
        {
            var result = new StringBuilder();
            var slicesOrderByBeginExt = new List<SentenceSlices>();
            var slicesOrderByEndAsc = new List<SentenceSlices>();

            // Runs one step past the last character so tags that end after the final character or
            // begin at the end are still written.
            for (int characterIndex = 0, len = sentence.Length; characterIndex <= len; characterIndex += 1)
            {
                //// Phase 1
                slicesOrderByBeginExt.Clear();
                foreach (var element in sentenceSlices)
                {
                    if (element != null)
                    {
                        for (int positionIndex = 0; positionIndex < element.Positions.Count; positionIndex++)
                        {
                            // An end tag is due at the index after the slice's last character;
                            // only the first matching position of each slice is used, recorded in
                            // CurrentIndex.
                            if (element.Positions[positionIndex].BeginIndex <= element.Positions[positionIndex].EndIndex && element.Positions[positionIndex].EndIndex + 1 == characterIndex)
                            {
                                element.CurrentIndex = positionIndex;
                                slicesOrderByBeginExt.Add(element);
                                break;
                            }
                        }
                    }
                }

                if (slicesOrderByBeginExt.Count > 0)
                {
                    // Sorted by begin index, then priority, then format; rendered back to front so
                    // slices opened later close first and tags nest correctly.
                    slicesOrderByBeginExt.Sort((A, B) =>
                        {
                            int result1 = A.Positions[A.CurrentIndex].BeginIndex - B.Positions[B.CurrentIndex].BeginIndex;
                            if (result1 == 0)
                            {
                                result1 = A.Priority - B.Priority;
                                if (result1 == 0)
                                {
                                    result1 = string.Compare(A.BeginTagFormat, B.BeginTagFormat, StringComparison.Ordinal);
                                }
                            }

                            return result1;
                        });

                    for (int renderIndex = slicesOrderByBeginExt.Count - 1; renderIndex >= 0; renderIndex--)
                    {
                        var element = slicesOrderByBeginExt[renderIndex];
                        if (element.EndTagArgs != null)
                        {
                            result.Append(string.Format(CultureInfo.CurrentUICulture, element.EndTagFormat, element.EndTagArgs[element.CurrentIndex]));
                        }
                        else
                        {
                            result.Append(element.EndTagFormat);
                        }
                    }
                }

                //// Phase 2
                slicesOrderByEndAsc.Clear();
                foreach (var element in sentenceSlices)
                {
                    if (element != null)
                    {
                        for (int positionIndex = 0; positionIndex < element.Positions.Count; positionIndex++)
                        {
                            // Example: with a slice over 2..5 and another starting at 4 and ending
                            // at 7, at index 4 the first crosses the second, so the second's begin
                            // moves to 6 and it opens there instead.
                            if (element.Positions[positionIndex].BeginIndex <= element.Positions[positionIndex].EndIndex && element.Positions[positionIndex].BeginIndex == characterIndex)
                            {
                                var renderingNodes = new List<SentenceSlices>();
                                foreach (var node in sentenceSlices)
                                {
                                    if (node == null)
                                    {
                                        continue;
                                    }

                                    for (int i = 0; i < node.Positions.Count; i++)
                                    {
                                        // Looks for slices already open across this index that
                                        // would be crossed by the new one.
                                        if (node.Positions[i].BeginIndex < characterIndex && characterIndex <= node.Positions[i].EndIndex)
                                        {
                                            if (node.Positions[i].BeginIndex >= element.Positions[positionIndex].EndIndex || element.Positions[positionIndex].EndIndex > node.Positions[i].EndIndex)
                                            {
                                                node.CurrentIndex = i;
                                                renderingNodes.Add(node);
                                                break;
                                            }
                                        }
                                    }
                                }

                                int newCharacterIndex = characterIndex;
                                if (renderingNodes.Count > 0)
                                {
                                    renderingNodes.Sort((A, B) => A.Positions[A.CurrentIndex].EndIndex - B.Positions[B.CurrentIndex].EndIndex);
                                    var lastSlice = renderingNodes[renderingNodes.Count - 1];
                                    newCharacterIndex = lastSlice.Positions[lastSlice.CurrentIndex].EndIndex + 1;
                                }

                                if (newCharacterIndex == characterIndex)
                                {
                                    element.CurrentIndex = positionIndex;
                                    slicesOrderByEndAsc.Add(element);
                                    break;
                                }
                                else
                                {
                                    // Mutates the caller's position so the start tag is tried
                                    // again at the later index; as SentencePosition is a struct,
                                    // the write reaches the stored item only if IPosition is
                                    // boxed, which the collection holds it as.
                                    element.Positions[positionIndex].BeginIndex = newCharacterIndex;
                                    break;
                                }
                            }
                        }
                    }
                }

                if (slicesOrderByEndAsc.Count > 0)
                {
                    // Opened in reverse order of ending, so the slice ending last opens first and
                    // encloses the rest; ties use inverted priority and format to mirror the
                    // closing order.
                    slicesOrderByEndAsc.Sort((A, B) =>
                        {
                            int result1 = A.Positions[A.CurrentIndex].EndIndex - B.Positions[B.CurrentIndex].EndIndex;
                            if (result1 == 0)
                            {
                                result1 = B.Priority - A.Priority;
                                if (result1 == 0)
                                {
                                    result1 = string.Compare(B.BeginTagFormat, A.BeginTagFormat, StringComparison.Ordinal);
                                }
                            }

                            return result1;
                        });

                    for (int renderIndex = slicesOrderByEndAsc.Count - 1; renderIndex >= 0; renderIndex--)
                    {
                        var element = slicesOrderByEndAsc[renderIndex];
                        if (element.BeginTagArgs != null)
                        {
                            // Tag args are indexed by position index, so each args collection must
                            // have one entry per position.
                            result.Append(string.Format(CultureInfo.CurrentUICulture, element.BeginTagFormat, element.BeginTagArgs[element.CurrentIndex]));
                        }
                        else
                        {
                            result.Append(element.BeginTagFormat);
                        }
                    }
                }

                // The extra final step writes only tags, no character.
                if (characterIndex < len)
                {
                    if (processSentenceCharacterMethod != null)
                    {
                        result.Append(processSentenceCharacterMethod(sentence[characterIndex]));
                    }
                    else
                    {
                        result.Append(sentence[characterIndex]);
                    }
                }
            }

            return result.ToString();
        }
    }
}
