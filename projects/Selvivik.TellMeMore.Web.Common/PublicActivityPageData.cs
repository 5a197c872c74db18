namespace Selvivik.TellMeMore.Web.Common
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Web;

    using Selvivik.Log;
    using Selvivik.TellMeMore.BusinessData.Activities.Presentation;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.BusinessData.Navigation.Context;
    using Selvivik.TellMeMore.Localization;
    using static Selvivik.TellMeMore.Paths;
    using Selvivik.TellMeMore.Types;
    using Selvivik.Types;
    using Selvivik.Utility;
    using Selvivik.Web;
    using Selvivik.Web.WebControls;

    /// <summary>
    /// Represents the public data of an activity page
    /// </summary>
    [Serializable]
    public class PublicActivityPageData : PublicPageData
    {
        /// <summary>
        /// The constant key for the link data
        /// </summary>
        public const string LinksKey = "__Links"; // Dictionary<string, Dictionary<string, Link>>

        /// <summary>
        /// The constant key for the link owner tags
        /// </summary>
        public const string LinkOwnerTagsKey = "__LinkOwnerTags"; // Dictionary<string, object>

        /// <summary>
        /// The constant key for the tracking id
        /// </summary>
        public const string TrackingIdKey = "__TrackingId";

        /// <summary>
        /// The constant key for the sequence cell id
        /// </summary>
        public const string SequenceCellKey = "__SequenceCell";

        /// <summary>
        /// The constant key for the navigation context
        /// </summary>
        public const string NavigationContextKey = "__NavigationContext";

        /// <summary>
        /// The constant key for the user level id
        /// </summary>
        public const string UserLevelKey = "__UserLevel";

        /// <summary>
        /// The constant key for the load sequences parameter
        /// </summary>
        public const string LoadSequenceParameterKey = "__SequenceParameter";

        /// <summary>
        /// The constant key for the load learning paths parameter
        /// </summary>
        public const string LoadLearningPathParameterKey = "__LearningPathParameter";

        /// <summary>
        /// The constant key for the current workshop page
        /// </summary>
        public const string CurrentWorkshopPageKey = "__CurrentWorkshopPage";

        /// <summary>
        /// The constant key for the sub activity count
        /// </summary>
        public const string SubActivityCountKey = "__SubActivityCount";

        /// <summary>
        /// The constant key for the sub activity results
        /// </summary>
        public const string SubActivityResultListKey = "__SubActivityResultList"; // Dictionary<int, bool>

        /// <summary>
        /// The constant key for the finished sub activity counter
        /// </summary>
        public const string FinishedSubActivityCountKey = "__FinishedSubActivityCount";

        /// <summary>
        /// Gets or sets the tracking id.
        /// </summary>
        /// <value>
        /// The tracking id.
        /// </value>
        public SelvivikId TrackingId
        {
            // The id is stored as its string value, so reading always builds a new SelvivikId; a
            // missing entry yields an id over the empty string.
            get
            {
                return new SelvivikId(this.GetData<string>(TrackingIdKey, string.Empty));                
            }

            set
            {
                // A null id is written as the empty id's value, so the getter never has to handle
                // a stored null.
                if (value == null)
                {
                    value = SelvivikId.Empty;
                }

                this.SetData(TrackingIdKey, value.Value);
            }
        }

        /// <summary>
        /// Gets or sets the sub activity count.
        /// </summary>
        /// <value>
        /// The amount of sub activities.
        /// </value>
        public int SubActivityCount
        {
            // Zero is returned until a count has been stored.
            get { return this.GetData<int>(SubActivityCountKey, 0); }
            set { this.SetData(SubActivityCountKey, (value)); }
        }

        /// <summary>
        /// Gets or sets the current workshop page.
        /// </summary>
        /// <value>
        /// The current workshop page.
        /// </value>
        public string CurrentWorkshopPage
        {
            get { return this.GetData<string>(CurrentWorkshopPageKey, string.Empty); }
            set { this.SetData(CurrentWorkshopPageKey, (value)); }
        }

        /// <summary>
        /// Gets or sets the load sequences parameter.
        /// </summary>
        /// <value>
        /// The load sequences parameter.
        /// </value>
        public DynamicControlLoaderParameter LoadSequencesParameter
        {
            get { return this.GetData<DynamicControlLoaderParameter>(LoadSequenceParameterKey, null); }
            set { this.SetData(LoadSequenceParameterKey, value); }
        }

        /// <summary>
        /// Gets or sets the load learning paths parameter.
        /// </summary>
        /// <value>
        /// The load learning paths parameter.
        /// </value>
        public DynamicControlLoaderParameter LoadLearningPathParameter
        {
            get { return this.GetData<DynamicControlLoaderParameter>(LoadLearningPathParameterKey, null); }
            set { this.SetData(LoadLearningPathParameterKey, (value)); }
        }

        /// <summary>
        /// Gets or sets the user level id.
        /// </summary>
        /// <value>
        /// The user level id.
        /// </value>
        public SelvivikId UserLevel
        {
            get
            {
                return new SelvivikId(this.GetData<string>(UserLevelKey, string.Empty));
            }

            set
            {
                if (value == null)
                {
                    value = SelvivikId.Empty;
                }

                this.SetData(UserLevelKey, value.Value);
            }
        }

        /// <summary>
        /// Gets or sets the navigation context.
        /// </summary>
        /// <value>
        /// The navigation context.
        /// </value>
        public BusinessData.Navigation.Context.NavigationContext NavigationContext
        {
            // Returns null until a context has been stored for this page.
            get { return this.GetData<NavigationContext>(NavigationContextKey, null); }
            set { this.SetData(NavigationContextKey, (value)); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PublicActivityPageData"/> class.
        /// </summary>
        /// <param name="primaryKey">The primary key.</param>
        /// <param name="pageHistoryPointKey">The page history point key.</param>
        public PublicActivityPageData(string primaryKey, string pageHistoryPointKey)
            : base(primaryKey,  pageHistoryPointKey)
        {
        }
        
        /// <summary>
        /// Parses the publicPageData to the action type
        /// </summary>
        /// <param name="publicPageData">The public page data</param>
        /// <returns>Converted PublicActivityPageData</returns>
        public static PublicActivityPageData Parse(PublicPageData publicPageData)
        {
            // Only the keys are carried over; the new object reads the same stored entries through
            // them rather than copying any values.
            return new PublicActivityPageData(publicPageData.PrimaryKey, publicPageData.PageHistoryPointKey);
        }

        /// <summary>
        /// Sets the sub activity result. Used in Multi Workshop.
        /// </summary>
        /// <param name="subActivityDataIndex">Index of the sub activity data.</param>
        /// <param name="correct">Whether the result of the sub activity was correct or not.</param>
        public void SetSubActivityResult(int subActivityDataIndex, bool correct)
        {
            // The dictionary is created and stored on first use, so later calls update the same
            // entry.
            var result = this.GetData<Dictionary<int, bool>>(SubActivityResultListKey, null);
            if (result == null)
            {
                result = new Dictionary<int, bool>();
                this.SetData(SubActivityResultListKey, result);
            }

            if (result.ContainsKey(subActivityDataIndex))
            {
                result[subActivityDataIndex] = correct;
            }
            else
            {
                result.Add(subActivityDataIndex, correct);
            }

            // Stored again after the change so the update is written back even if GetData hands
            // out a copy.
            this.SetData(SubActivityResultListKey, result);
        }

        /// <summary>
        /// Gets the sub activity results.
        /// </summary>
        /// <returns>
        /// A dictinary with the sub activity results.
        /// </returns>
        public Dictionary<int, bool> GetSubActivityResults()
        {
            // When nothing is stored a fresh empty dictionary is returned but not saved, so adding
            // to it has no effect on the page data.
            return this.GetData<Dictionary<int, bool>>(SubActivityResultListKey, new Dictionary<int, bool>());
        }

        /// <summary>
        /// Initializes the sub activity result. Used in Multi Workshop.
        /// </summary>
        public void InitializeSubActivityResult()
        {
            // Replaces any earlier results with an empty set, discarding results of a previous
            // run.
            this.SetData(SubActivityResultListKey, new Dictionary<int, bool>());
        }

        /// <summary>
        /// Gets all links.
        /// </summary>
        /// <returns>A dictionary of all available links of current page.</returns>
        public Dictionary<string, Dictionary<string, Link>> GetAllLinks()
        {
            // The empty dictionary is saved on first access, so callers can always add to the
            // returned instance.
            var result = this.GetData<Dictionary<string, Dictionary<string, Link>>>(LinksKey, null);
            if (result == null)
            {
                result = new Dictionary<string, Dictionary<string, Link>>();
                this.SetData(LinksKey, result);
            }

            return result;
        }

        /// <summary>
        /// Gets the link by owner id.
        /// </summary>
        /// <param name="ownerId">The owner id.</param>
        /// <returns>A dictionary of the link or null if not.</returns>
        public Dictionary<string, Link> GetLinkByOwnerId(string ownerId)
        {
            var allLinks = this.GetAllLinks();
            // A null owner id throws from ContainsKey rather than returning null.
            if (allLinks == null || !allLinks.ContainsKey(ownerId))
            {
                return null;
            }
            
            return allLinks[ownerId];
        }

        /// <summary>
        /// Gets the link.
        /// </summary>
        /// <param name="ownerId">The owner id.</param>
        /// <param name="linkId">The link id.</param>
        /// <returns>The found link or null if not</returns>
        public Link GetLink(string ownerId, string linkId)
        {
            var linksById = this.GetLinkByOwnerId(ownerId);
            if (linksById == null)
            {
                return null;
            }

            // Returns null both for an unknown owner and for an unknown link id under a known
            // owner.
            return linksById.ContainsKey(linkId) ? linksById[linkId] : null;
        }

        /// <summary>
        /// Removes the links.
        /// </summary>
        /// <param name="ownerId">The owner id.</param>
        public void RemoveLink(string ownerId)
        {
            // Removing an owner also drops its tag so the two stores stay in step; either may be
            // absent without error.
            var allLinks = this.GetAllLinks();
            if (allLinks != null && allLinks.ContainsKey(ownerId))
            {
                allLinks.Remove(ownerId);
                this.SetData(LinksKey, allLinks);
            }

            var allLinkOwnerTags = this.GetData<Dictionary<string, object>>(LinkOwnerTagsKey, null);
            if (allLinkOwnerTags != null && allLinkOwnerTags.ContainsKey(ownerId))
            {
                allLinkOwnerTags.Remove(ownerId);
                this.SetData(LinkOwnerTagsKey, allLinkOwnerTags);
            }
        }

        /// <summary>
        /// Updates the links by owner id.
        /// </summary>
        /// <param name="ownerId">The owner id.</param>
        /// <param name="links">The links which should be used.</param>
        public void UpdateLinks(string ownerId, Dictionary<string, Link> links)
        {
            var allLinks = this.GetAllLinks();

            // Replaces the whole link set of the owner; a null set is stored as given.
            if (allLinks.ContainsKey(ownerId))
            {
                allLinks[ownerId] = links;
            }
            else
            {
                allLinks.Add(ownerId, links);
            }

            this.SetData(LinksKey, allLinks);
        }

        /// <summary>
        /// Updates all links
        /// </summary>
        /// <param name="links">The links which should be used to update the page.</param>
        public void UpdateLinks(Dictionary<string, Dictionary<string, Link>> links)
        {
            var allLinks = this.GetAllLinks();

            // Merges by owner: owners in the argument overwrite, owners not in it are kept.
            foreach (var item in links.Keys)
            {
                if (allLinks.ContainsKey(item))
                {
                    allLinks[item] = links[item];
                }
                else
                {
                    allLinks.Add(item, links[item]);
                }
            }

            this.SetData(LinksKey, allLinks);
        }

        /// <summary>
        /// Adds the link.
        /// </summary>
        /// <param name="ownerId">The owner id.</param>
        /// <param name="link">The link which should be added.</param>
        public void AddLink(string ownerId, Link link)
        {
            var allLinks = this.GetAllLinks();
            if (allLinks == null)
            {
                allLinks = new Dictionary<string, Dictionary<string, Link>>();
            }

            Dictionary<string, Link> linksById = null;
            if (allLinks.ContainsKey(ownerId))
            {
                linksById = allLinks[ownerId];
            }
            else
            {
                linksById = new Dictionary<string, Link>();
                allLinks.Add(ownerId, linksById);
            }

            // Links are keyed by the value of their activity id, so a second link to the same
            // activity replaces the first.
            var activityId = link.ActivityId.Value;
            if (linksById.ContainsKey(activityId))
            {
                linksById[activityId] = link;
            }
            else
            {
                linksById.Add(activityId, link);
            }

            this.SetData(LinksKey, allLinks);
        }

        /// <summary>
        /// Sets the link owner tag.
        /// </summary>
        /// <param name="linkOwnerId">The link owner id.</param>
        /// <param name="tag">The tag.</param>
        public void SetLinkOwnerTag(string linkOwnerId, object tag)
        {
            // Tags for a null or empty owner id are silently dropped.
            if (string.IsNullOrEmpty(linkOwnerId))
            {
                return;
            }

            var allTags = this.GetData<Dictionary<string, object>>(LinkOwnerTagsKey, null);
            if (allTags == null)
            {
                allTags = new Dictionary<string, object>();
            }

            if (allTags.ContainsKey(linkOwnerId))
            {
                allTags[linkOwnerId] = tag;
            }
            else
            {
                allTags.Add(linkOwnerId, tag);
            }

            this.SetData(LinkOwnerTagsKey, allTags);
        }

        /// <summary>
        /// Sets the link owner tags.
        /// </summary>
        /// <param name="ownerTags">The link owner tags.</param>
        public void SetLinkOwnerTags(Dictionary<string, object> ownerTags)
        {
            // A null or empty set leaves the stored tags untouched.
            if (ownerTags == null || ownerTags.Count == 0)
            {
                return;
            }

            var allTags = this.GetData<Dictionary<string, object>>(LinkOwnerTagsKey, null);
            if (allTags == null)
            {
                allTags = new Dictionary<string, object>();
            }

            // Merges by owner: existing tags for other owners are kept.
            foreach (var item in ownerTags.Keys)
            {
                if (allTags.ContainsKey(item))
                {
                    allTags[item] = ownerTags[item];
                }
                else
                {
                    allTags.Add(item, ownerTags[item]);
                }
            }

            this.SetData(LinkOwnerTagsKey, allTags);
        }

        /// <summary>
        /// Gets the link owner tag.
        /// </summary>
        /// <param name="linkOwnerId">The link owner id.</param>
        /// <returns>The tag of the link owner.</returns>
        public object GetLinkOwnerTag(string linkOwnerId)
        {
            // Returns null both when the owner has no tag and when its tag is null.
            var allTags = this.GetData<Dictionary<string, object>>(LinkOwnerTagsKey, null);
            if (allTags != null && allTags.ContainsKey(linkOwnerId))
            {
                return allTags[linkOwnerId];
            }

            return null;
        }
    }
}
