using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Types;
using Selvivik.Web;

namespace Selvivik.TellMeMore.BusinessProcesses.Navigation
{
    /// <summary>
    /// Tracking state of the running activity sent back with an activity callback.
    /// </summary>
    [Serializable]
    public class ActivityTrackingResponse
    {
        public string CorrectionPercentText { get; set; }

        public bool Completed { get; set; }

        public bool UserHasIncorrectAnswer { get; set; }
    }

    /// <summary>
    /// The response of a sub activity callback: the base response plus the tracking state, the
    /// "go to next type of activity" highlight and the links set while processing the callback.
    /// </summary>
    [Serializable]
    public class ActivityCallbackResponse : CallbackResponse
    {
        #region private field
        private ActivityTrackingResponse _tracking = new ActivityTrackingResponse();
        private Dictionary<string, object> _linkTags = new Dictionary<string, object>();
        private Dictionary<string, Dictionary<string, Link>> _linkCache = new Dictionary<string, Dictionary<string, Link>>();
        private Collection<Collection<Link>> _links = new Collection<Collection<Link>>();
        private Collection<string> _linkOwners = new Collection<string>();
        #endregion

        #region public property
        public ActivityTrackingResponse Tracking
        {
            get { return _tracking; }
        }

        public bool HighlightNextDifferentTypeActivity { get; set; }

        /// <summary>
        /// Links of each owner, in the same order as LinkOwners (same layout as ActivityExtender.Links).
        /// </summary>
        public Collection<Collection<Link>> Links
        {
            get { return _links; }
        }

        public Collection<string> LinkOwners
        {
            get { return _linkOwners; }
        }
        #endregion

        #region public method
        /// <summary>
        /// Records the links of one link owner, like ActivityExtender.SetLinks does for a page.
        /// </summary>
        public void SetLinks(SelvivikId linkOwnerId, Collection<Link> links, object tag)
        {
            string linkOwnerIdName = linkOwnerId.Value;

            Dictionary<string, Link> linkDictionary = new Dictionary<string, Link>();
            if (links != null)
            {
                foreach (Link link in links)
                {
                    if ((link != null) && (link.ActivityId != null) && (link.ActivityId != SelvivikId.Empty) && (!linkDictionary.ContainsKey(link.ActivityId.Value)))
                        linkDictionary.Add(link.ActivityId.Value, link);
                }
            }

            _linkCache[linkOwnerIdName] = linkDictionary;
            _linkTags[linkOwnerIdName] = tag;

            int index = _linkOwners.IndexOf(linkOwnerIdName);
            if (index >= 0)
            {
                _links[index] = links;
            }
            else
            {
                _linkOwners.Add(linkOwnerIdName);
                _links.Add(links);
            }
        }

        /// <summary>
        /// Stores the links set during the callback in the page data, so that the link window finds them.
        /// </summary>
        public void UpdatePublicActivityPageData(PublicActivityPageData pageData)
        {
            if (_linkCache.Count > 0)
            {
                pageData.UpdateLinks(_linkCache);
                pageData.SetLinkOwnerTags(_linkTags);
            }
        }
        #endregion
    }
}
