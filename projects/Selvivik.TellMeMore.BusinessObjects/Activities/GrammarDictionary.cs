/*
 * Collects grammar-point links from sentences and from link lists, keyed by each point's
 * ActivityId, and turns them back into a short list of primary links. AddSentenceLinks and
 * AddV5LinksAndRemoveFromList feed AddLink, which fills four shared collections: merged
 * sub-points, titles, the sentence indexes that use each point, and the ordered ids flagged as V5.
 * FillPrimaryLinkList then picks up to four points, V5 ones first, and GetLink rebuilds a Link for
 * each from the stored title and sub-points. TagLinksOfSentence merges a sentence's duplicate
 * grammar links and marks each as referenced or secondary against the chosen primary links.
 */
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.GrammarLink;
using Selvivik.TellMeMore.BusinessData.Content.Writing;
using Selvivik.Types;
using System;
using System.Collections.Generic;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// class that extract links from activity 
    /// </summary>
    public class GrammarDictionary
    {
        #region Fields

        /// <summary>
        /// Per grammar point, the union of sub-point indexes seen across all its links; the first
        /// link's GrammarLinkSubPoints object is stored and later ones are merged into it.
        /// </summary>
        Dictionary<SelvivikId, GrammarLinkSubPoints> _subPointDictionary;
        /// <summary>
        /// Per grammar point, the distinct sub-activity (sentence) indexes in which it occurs; V5
        /// links are recorded under index 0.
        /// </summary>
        Dictionary<SelvivikId, System.Collections.ObjectModel.Collection<Int32>> _sentenceDictionary;
        /// <summary>
        /// Per grammar point, the title of the first link added for it; later titles are ignored.
        /// </summary>
        Dictionary<SelvivikId, String> _titleDictionary;
        /// <summary>
        /// Ids of points added as V5 links, in first-added order and without duplicates;
        /// FillPrimaryLinkList serves them first.
        /// </summary>
        System.Collections.ObjectModel.Collection<SelvivikId> _V5Links;

        #endregion

        #region Constructors

        public GrammarDictionary()
        {
            // Clear allocates all four collections; without this call every member would run into
            // null fields.
            this.Clear();
        }

        #endregion

        #region Properties

        public Int32 MaxSentenceCount
        {
            get
            {
                // The largest number of distinct sentences any single point occurs in, or 0 when
                // nothing was added. Example: point A in sentences {0, 2} and point B in {1} gives
                // 2.
                Int32 result = 0;
                foreach (SelvivikId grammarId in _sentenceDictionary.Keys)
                {
                    System.Collections.ObjectModel.Collection<Int32> list = _sentenceDictionary[grammarId];
                    if (list.Count > result)
                    {
                        result = list.Count;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// returns the number of V5 links
        /// </summary>
        public Int32 V5LinkCount
        {
            get { return _V5Links.Count; }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Adds the grammar links of the sentence that match the grammar section to the dictionaries
        /// </summary>
        /// <param name="sentence"></param>
        /// <param name="subActivityIndex"></param>
        /// <param name="grammarSection"></param>
        public bool AddSentenceLinks(Sentence sentence, Int32 subActivityIndex, TellMeMore.Types.GrammarSection grammarSection)
        {
            // Returns true when at least one grammar link of the sentence passed the section
            // filter and was added; non-grammar links are skipped.
            bool result = false;
            foreach (LinkPosition linkPosition in sentence.Links)
            {
                if (linkPosition.Link.ActivityType == Selvivik.TellMeMore.Types.ActivityType.Grammar)
                {
                    Link link = linkPosition.Link;
                    // GrammarSection.Any accepts every grammar link; otherwise the section's
                    // integer value must equal the link's ExtraData.
                    if (grammarSection == Selvivik.TellMeMore.Types.GrammarSection.Any || (Int32)grammarSection == link.ExtraData)
                    {
                        AddLink(link, subActivityIndex, false);
                        result = true;
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Returns the number of sentences in which a point Id is used
        /// </summary>
        /// <param name="pointId"></param>
        /// <returns></returns>
        public Int32 GetSentenceCount(SelvivikId pointId)
        {
            Int32 result = 0;

            // A point that was never added gives 0 instead of throwing.
            if (_sentenceDictionary.ContainsKey(pointId))
            {
                System.Collections.ObjectModel.Collection<Int32> list = _sentenceDictionary[pointId];
                result = list.Count;
            }

            return result;
        }

        /// <summary>
        /// Builds the link based on the given parameters
        /// </summary>
        /// <param name="pointId"></param>
        /// <returns></returns>
        public Link GetLink(SelvivikId pointId)
        {
            // The point must have been added through AddLink first, otherwise the dictionary
            // lookups below throw KeyNotFoundException. The new link always targets sub-activity
            // index 0 and is marked ReferencedLink.
            Link link = new Link();
            link.ActivityType = Selvivik.TellMeMore.Types.ActivityType.Grammar;
            link.ActivityId = pointId;
            link.SubActivityIndexes.Add(0);
            // The link receives the same sub-point object that the dictionary holds, so later
            // merges made by AddLink also show up in links already built.
            link.AdditionalLinkData = _subPointDictionary[pointId]; ;
            link.LevelOfLink = LinkLevel.ReferencedLink;
            link.Title = _titleDictionary[pointId];
            return link;
        }

        /// <summary>
        /// Removes the grammar links from link list and adds the ones matching the grammar section to the dictionaries as v5 links
        /// </summary>
        /// <param name="links"></param>
        public void AddV5LinksAndRemoveFromList(System.Collections.ObjectModel.Collection<Link> links, Selvivik.TellMeMore.Types.GrammarSection grammarSection)
        {
            // Walks backwards so RemoveAt does not shift items still to be visited.
            for (Int32 index = links.Count - 1; index >= 0; index--)
            {
                Link link = links[index];
                if (link.ActivityType == Selvivik.TellMeMore.Types.ActivityType.Grammar)
                {
                    if (grammarSection == Selvivik.TellMeMore.Types.GrammarSection.Any || (Int32)grammarSection == link.ExtraData)
                    {
                        AddLink(link, 0, true);
                    }

                    // Every grammar link is removed from the list, including those rejected by the
                    // section filter, which are dropped without being recorded.
                    links.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Fills the link list
        /// </summary>
        /// <param name="linkList"></param>
        /// <param name="sentenceCount"></param>
        public void FillPrimaryLinkList(System.Collections.ObjectModel.Collection<Link> linkList, Int32 sentenceCount)
        {
            // One call adds at most four links, counted regardless of what linkList already holds.
            const Int32 maxIndex = 4;
            Int32 index = 0;
            foreach (SelvivikId pointId in _V5Links)
            {
                if (_subPointDictionary.ContainsKey(pointId))
                {
                    linkList.Add(GetLink(pointId));
                    index++;
                }
                if (index >= maxIndex)
                {
                    break;
                }
            }
            // Remaining slots go to non-V5 points. A sentenceCount of -1 accepts any point;
            // otherwise only points used in exactly that many sentences qualify, taken in
            // Dictionary enumeration order, which the Dictionary type does not define. Example:
            // with 3 V5 points and sentenceCount 2, one more point used in exactly 2 sentences is
            // added.
            if (index < maxIndex)
            {
                foreach (SelvivikId pointId in _subPointDictionary.Keys)
                {
                    if (!_V5Links.Contains(pointId))
                    {
                        if (sentenceCount == -1 || this.GetSentenceCount(pointId) == sentenceCount)
                        {
                            linkList.Add(GetLink(pointId));
                            index++;
                        }
                        if (index >= maxIndex)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// set the ActivityLevel for all links in sentence
        /// </summary>
        public void TagLinksOfSentence(System.Collections.ObjectModel.Collection<Link> primaryLinks, Sentence sentence)
        {
            // Merging first collapses duplicate grammar links, so each position is tagged once and
            // carries its combined sub-points.
            this.MergeLinksOfSentence(sentence);
            foreach (LinkPosition linkPosition in sentence.Links)
            {
                if (linkPosition.Link.ActivityType == Selvivik.TellMeMore.Types.ActivityType.Grammar)
                {
                    Link link = linkPosition.Link;
                    // Every grammar link defaults to SecondaryLink and is raised to ReferencedLink
                    // only if a primary grammar link has the same ActivityId.
                    link.LevelOfLink = LinkLevel.SecondaryLink;
                    foreach (Link primaryLink in primaryLinks)
                    {
                        if (primaryLink.ActivityType == Selvivik.TellMeMore.Types.ActivityType.Grammar && primaryLink.ActivityId == link.ActivityId)
                        {
                            link.LevelOfLink = LinkLevel.ReferencedLink;
                            break;
                        }
                    }
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// takes all links of sentence, merge redundancy while storing all sub points
        /// </summary>
        /// <param name="sentence"></param>
        private void MergeLinksOfSentence(Sentence sentence)
        {
            // Builds a new list in the original order and replaces sentence.Links with it;
            // non-grammar links are always kept.
            System.Collections.ObjectModel.Collection<LinkPosition> mergedList = new System.Collections.ObjectModel.Collection<LinkPosition>();
            foreach (LinkPosition linkPosition in sentence.Links)
            {
                if (linkPosition.Link.ActivityType == Selvivik.TellMeMore.Types.ActivityType.Grammar)
                {
                    Boolean found = false;
                    foreach (LinkPosition mergedLinkPosition in mergedList)
                    {
                        // Two grammar links are duplicates when they span the same BeginIndex and
                        // EndIndex and point to the same ActivityId. Example: two links on
                        // positions 3 to 7 for one point, with sub-points {1} and {2}, become one
                        // link with {1, 2}.
                        if (mergedLinkPosition.BeginIndex == linkPosition.BeginIndex && mergedLinkPosition.EndIndex == linkPosition.EndIndex && mergedLinkPosition.Link.ActivityId == linkPosition.Link.ActivityId)
                        {
                            found = true;
                            // The later duplicate's sub-points are added to the
                            // GrammarLinkSubPoints object of the first kept link, which is changed
                            // in place; the later link is dropped.
                            GrammarLinkSubPoints subPoints = (GrammarLinkSubPoints)linkPosition.Link.AdditionalLinkData;
                            foreach (Int32 subIndex in subPoints.SubPointList)
                            {
                                if (!((GrammarLinkSubPoints)mergedLinkPosition.Link.AdditionalLinkData).SubPointList.Contains(subIndex))
                                {
                                    ((GrammarLinkSubPoints)mergedLinkPosition.Link.AdditionalLinkData).SubPointList.Add(subIndex);
                                }
                            }
                            break;
                        }
                    }
                    if (!found)
                    {
                        mergedList.Add(linkPosition);
                    }
                }
                else
                {
                    mergedList.Add(linkPosition);
                }
            }
            sentence.Links = mergedList;
        }

        /// <summary>
        /// clears all dictionnaries
        /// </summary>
        public void Clear()
        {
            _subPointDictionary = new Dictionary<SelvivikId, GrammarLinkSubPoints>();
            _sentenceDictionary = new Dictionary<SelvivikId, System.Collections.ObjectModel.Collection<Int32>>();
            _titleDictionary = new Dictionary<SelvivikId, String>();
            _V5Links = new System.Collections.ObjectModel.Collection<SelvivikId>();
        }

        /// <summary>
        /// add link to dictionnaries
        /// </summary>
        /// <param name="link"></param>
        /// <param name="subActivityIndex"></param>
        internal void AddLink(Link link, Int32 subActivityIndex, bool IsV5Link)
        {
            // A point is listed as V5 once, at its first V5 addition; later non-V5 additions of
            // the same point leave it listed.
            if (IsV5Link && !_V5Links.Contains(link.ActivityId))
            {
                _V5Links.Add(link.ActivityId);
            }

            // Title dictionary
            if (!_titleDictionary.ContainsKey(link.ActivityId))
            {
                _titleDictionary.Add(link.ActivityId, link.Title);
            }

            // SubPoint dictionary
            if (link.AdditionalLinkData == null)
            {
                // No sub points
                link.AdditionalLinkData = new GrammarLinkSubPoints();
            }
            // AdditionalLinkData is not null here, because a missing value was just replaced on
            // the caller's own link by an empty GrammarLinkSubPoints. The first link for a point
            // stores its own object, and later links of that point extend it.
            if (!_subPointDictionary.ContainsKey(link.ActivityId))
            {
                _subPointDictionary.Add(link.ActivityId, (GrammarLinkSubPoints)link.AdditionalLinkData);
            }
            else if (_subPointDictionary.ContainsKey(link.ActivityId))
            {
                GrammarLinkSubPoints subPoints = _subPointDictionary[link.ActivityId];
                if (subPoints != null)
                {
                    foreach (Int32 subIndex in ((GrammarLinkSubPoints)link.AdditionalLinkData).SubPointList)
                    {
                        if (!subPoints.SubPointList.Contains(subIndex))
                        {
                            subPoints.SubPointList.Add(subIndex);
                        }
                    }
                }
            }
 
            // grammar-sentence dictionary
            System.Collections.ObjectModel.Collection<Int32> sentenceIdsForGrammarLink;
            // Sentence indexes stay distinct: adding the same point twice from sentence 4 leaves a
            // single entry 4.
            if (!_sentenceDictionary.ContainsKey(link.ActivityId))
            {
                // Add to dictionary
                sentenceIdsForGrammarLink = new System.Collections.ObjectModel.Collection<Int32>();
                sentenceIdsForGrammarLink.Add(subActivityIndex);
                _sentenceDictionary.Add(link.ActivityId, sentenceIdsForGrammarLink);
            }
            else
            {
                sentenceIdsForGrammarLink = _sentenceDictionary[link.ActivityId];
                // Add to list of sentences referencing that pont
                if (sentenceIdsForGrammarLink != null && !sentenceIdsForGrammarLink.Contains(subActivityIndex))
                {
                    sentenceIdsForGrammarLink.Add(subActivityIndex);
                }
            }
        }

        #endregion

    }
}
