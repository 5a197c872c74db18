/*
 * Attaches to a user control that implements IActivityControl and passes server-side settings,
 * constants and link data to a client behaviour as properties. Links are collected per owner id by
 * SetLinks, which OnPreRender calls for the activity itself. SetLinks keeps two views of each
 * owner's links in step: a filtered dictionary cache with a tag, which is handed to
 * PublicActivityPageData, and parallel owner and link lists, which are serialized to JSON for the
 * client. Postbacks from the behaviour come back through RaisePostBackEvent, which advances the
 * activity or hands the argument to a virtual hook.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Web.UI;
using Selvivik.TellMeMore.BusinessData.Administration;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System.Configuration;
using Selvivik.Web.WebControls;
using System.Web.Script.Serialization;

namespace Selvivik.TellMeMore.Web.Common
{
    [System.Web.UI.ToolboxData("<{0}:ActivityExtender runat=server></{0}:ActivityExtender>")]
    [System.Web.UI.TargetControlType(typeof(UserControl))]
    [AjaxControlToolkit.ClientScriptResource("Selvivik.Web.WebControls.ActivityBehaviorBase", "Selvivik.TellMeMore.Web.Common.ActivityExtender.ActivityBehaviorBase.js")]
    public class ActivityExtender : AjaxExtenderControlBase, IPostBackEventHandler
    {
        #region Fields
        /// <summary>
        /// Produces the JSON strings returned by the Links and LinkOwners client properties.
        /// </summary>
        private JavaScriptSerializer _jsonSerializer = new JavaScriptSerializer();
        /// <summary>
        /// Caller-supplied tag for each link owner id, replaced whenever SetLinks is called again
        /// for that owner; passed to the page data in OnPreRender.
        /// </summary>
        private Dictionary<string, object> _linkTags = new Dictionary<string, object>();
        /// <summary>
        /// Owner id mapped to a dictionary of that owner's links keyed by link activity id, holding
        /// only links that passed the filter in SetLinks.
        /// </summary>
        private Dictionary<string, Dictionary<string, Link>> _linkCache = new Dictionary<string, Dictionary<string, Link>>();
        /// <summary>
        /// Raw link collections as passed to SetLinks, null included; entry i belongs to the owner
        /// at index i of _linkOwners, so both lists must change together.
        /// </summary>
        private Collection<Collection<Link>> _links = new Collection<Collection<Link>>();
        private Collection<string> _linkOwners = new Collection<string>();
        private const string LINK_WINDOW_URL_CONFIG_SETTING_KEY = "LinkWindowUrl";
        #endregion

        #region Properties
        public IActivityControl ActivityControl
        {
            get
            {
                // Yields null when there is no target or the target does not implement
                // IActivityControl; most properties below use the result without a check, so the
                // target is expected to implement it.
                if (TargetControl == null)
                    return null;
                return TargetControl as IActivityControl;
            }
        }
        #endregion

        #region ActivityBehavior properties
       
        /// <summary>
        /// The constant-backed properties give the client behaviour the same query string keys,
        /// iframe id and event names that the server code uses.
        /// </summary>
        [AjaxControlToolkit.ExtenderControlProperty()]
        [AjaxControlToolkit.ClientPropertyName("openerUrlKey")]
        public string OpenerUrlKey { get { return LinkWindowOpenerQueryStringKey; } }

        [AjaxControlToolkit.ClientPropertyName("linkIframeId")]
        [AjaxControlToolkit.ExtenderControlProperty()]
        public string LinkFrameId { get { return LinkActivityFrameId; } }

        [AjaxControlToolkit.ClientPropertyName("linkOwnerIdUrlKey")]
        [AjaxControlToolkit.ExtenderControlProperty()]
        public string LinkOwnerIdUrlKey { get { return LinkOwnerIdQueryStringKey; } }

        [AjaxControlToolkit.ExtenderControlProperty()]
        [AjaxControlToolkit.ClientPropertyName("linkIdUrlKey")]
        public string LinkIdUrlKey { get { return LinkIdQueryStringKey; } }

        [AjaxControlToolkit.ExtenderControlProperty()]
        [AjaxControlToolkit.ClientPropertyName("nextEventName")]
        public string NextEventName { get { return GoToNextInstanceEventName; } }

        [AjaxControlToolkit.ClientPropertyName("nextSubAcitvityEventName")]
        [AjaxControlToolkit.ExtenderControlProperty()]
        public string NextSubActivityControlEventName { get { return NextSubActivityEventName; } }

        [AjaxControlToolkit.ExtenderControlProperty()]
        [AjaxControlToolkit.ClientPropertyName("activityTitleClientId")]
        public string ActivityTitleClientId { get; set;}

        [AjaxControlToolkit.ExtenderControlProperty()]
        [AjaxControlToolkit.ClientPropertyName("allSubActivityId")]
        public string AllSubActivityId 
        { 
            get 
            {
                IActivityControl activityControl = ActivityControl;
                // Builds a JSON-style array by hand, for example ids a and b give ["a","b"] once
                // the trailing comma is removed below; with no ids the result is [].
                if (activityControl.AllSubActivityClientId.Count > 0)
                {
                    StringBuilder stringBuilder = new StringBuilder("[");
                    for (int i = 0; i < activityControl.AllSubActivityClientId.Count; i++)
                    {
                        stringBuilder.Append("\"");
                        stringBuilder.Append(activityControl.AllSubActivityClientId[i]);
                        stringBuilder.Append("\",");
                    }
                    stringBuilder.Remove(stringBuilder.Length - 1, 1);
                    stringBuilder.Append("]");
                    return stringBuilder.ToString();
                }
                return "[]";
            }
        }

        [AjaxControlToolkit.ExtenderControlProperty()]
        [AjaxControlToolkit.ClientPropertyName("showActivityId")]
        public bool ShowActivityId { get { return CommonUtility.ShowActivityId; } }

        [AjaxControlToolkit.ClientPropertyName("activityIdElementId")]
        [AjaxControlToolkit.ExtenderControlProperty()]
        public string ActivityIdElementId { get { return CommonUtility.ActivityIdElementClientId; } }

        [AjaxControlToolkit.ClientPropertyName("activityId")]
        [AjaxControlToolkit.ExtenderControlProperty()]
        public string ActivityId { get { return this.ActivityControl.ActivityId.Value; } }

        [AjaxControlToolkit.ExtenderControlProperty()]
        [AjaxControlToolkit.ClientPropertyName("nextDifferentActivityFeatureId")]
        public string NextDifferentActivityFeatureClientId
        {
            get
            {
                // Kept in control state under a short key, with an empty string when nothing has
                // been set.
                return GetStateValue<string>("NDAFCID", string.Empty);
            }
            set
            {
                SetStateValue<string>("NDAFCID", value);
            }
        }

        [AjaxControlToolkit.ExtenderControlProperty()]
        [AjaxControlToolkit.ClientPropertyName("nextDifferentActivityFeatureCss")]
        public string NextDifferentActivityFeatureCss
        {
            get
            {
                return GetStateValue<string>("NDAFCCss", string.Empty);
            }
            set
            {
                SetStateValue<string>("NDAFCCss", value);
            }
        }

        [AjaxControlToolkit.ExtenderControlProperty()]
        [AjaxControlToolkit.ClientPropertyName("nextDifferentActivityFeatureHighLightCss")]
        public string NextDifferentActivityFeatureHighlightCss
        {
            get
            {
                return GetStateValue<string>("NDAFCHLCss", string.Empty);
            }
            set
            {
                SetStateValue<string>("NDAFCHLCss", value);
            }
        }

        [AjaxControlToolkit.ExtenderControlProperty()]
        [AjaxControlToolkit.ClientPropertyName("uniqueId")]
        public string ActivityUniqueId { get { return this.UniqueID; } }

        [AjaxControlToolkit.ExtenderControlProperty()]
        [AjaxControlToolkit.ClientPropertyName("links")]
        public string Links { get { return _jsonSerializer.Serialize(_links); } }

        [AjaxControlToolkit.ClientPropertyName("linkOwners")]
        [AjaxControlToolkit.ExtenderControlProperty()]
        public string LinkOwners { get { return _jsonSerializer.Serialize(_linkOwners); } }

        /// <summary>
        /// Gets or sets the window URL that will be used to open secondary
        /// activities from links. The value is kept in control's state and
        /// resolved as a client URL of this control when read.
        /// </summary>
        [AjaxControlToolkit.ExtenderControlProperty()]
        [AjaxControlToolkit.ClientPropertyName("linkWindowUrl")]
        public string LinkWindowUrl
        {
            get
            {
                // A null or empty stored value is returned as an empty string without resolving;
                // any other value is resolved relative to this control's location.
                var result = GetStateValue<string>("linkWindowUrl", string.Empty);
                if (string.IsNullOrEmpty(result))
                    return string.Empty;
                return ResolveClientUrl(result);
            }
            set
            {
                SetStateValue<string>("linkWindowUrl", value);
            }
        }
        
        [AjaxControlToolkit.ExtenderControlProperty()]
        [AjaxControlToolkit.ClientPropertyName("pageHistoryId")]
        public string PageHistoryPointKey
        {
            get
            {
                // Returns an empty string when the page is not a BasePage and so has no history
                // manager.
                BasePage page = Page as BasePage;
                if (page != null)
                    return page.HistoryManager.CurrentHistoryPointKey.ToString();
                return string.Empty;
            }
        }

        [AjaxControlToolkit.ExtenderControlProperty()]
        [AjaxControlToolkit.ClientPropertyName("activityControlId")]
        public string ActivityControlId { get; set; }
        #endregion

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // The app setting overwrites any value set earlier; a missing key stores null, and the
            // getter then returns an empty string.
            LinkWindowUrl = ConfigurationManager.AppSettings[LINK_WINDOW_URL_CONFIG_SETTING_KEY];
        }

        protected PublicActivityPageData GetActivityPageData()
        {
            BasePage page = Page as BasePage;
            // Requires the page to be a BasePage, because its history manager is used without a
            // null check; the data is keyed by session id and current history point.
            return new PublicActivityPageData(Page.Session.SessionID, page.HistoryManager.CurrentHistoryPointKey.ToString());
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            PublicActivityPageData activityPageData = GetActivityPageData();
            // Copies the activity's navigation context and tracking id into the page data before
            // the links are stored.
            activityPageData.NavigationContext = this.ActivityControl.StartActivityParameter.Context;
            activityPageData.TrackingId = this.ActivityControl.TrackingId;

            // Registers the activity's own links under its own id with a null tag, replacing any
            // entry made earlier for that id.
            SetLinks(this.ActivityControl.ActivityId, this.ActivityControl.Links, null);

            // After the call above the cache holds at least the activity's entry, so the links and
            // owner tags are pushed to the page data.
            if ((_linkCache != null) && (_linkCache.Count > 0))
            {
                activityPageData.UpdateLinks(_linkCache);
                activityPageData.SetLinkOwnerTags(_linkTags);
            }
        }

        /// <summary>
        /// Whether the extender has been rendered (and its client behaviour registered) in this request.
        /// </summary>
        public bool IsRendered { get; private set; }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            // Set only after the base render finishes, so it stays false if rendering throws.
            IsRendered = true;
        }

        #region SetLinks
        public void SetLinks(SelvivikId linkOwnerId, Collection<Link> links, object tag)
        {
            // linkOwnerId must not be null, since its Value is read at once.
            string linkOwnerIdName = linkOwnerId.Value;

            Dictionary<string, Link> linkDictionary = new Dictionary<string, Link>();
            // A null collection still produces an empty dictionary in the cache, while the raw
            // null goes into _links and is serialized as null.
            if (links != null)
			{
                foreach (Link link in links)
            {
                    // Skips null links and links with a null or empty activity id; when two links
                    // share an activity id, only the first is kept.
                    if ((link != null) && (link.ActivityId != null) && (link.ActivityId != SelvivikId.Empty) && (!linkDictionary.ContainsKey(link.ActivityId.Value)))
                        linkDictionary.Add(link.ActivityId.Value, link);
            }
			}

            // A repeated call for the same owner replaces both the link dictionary and the tag
            // rather than merging them.
            if (_linkCache.ContainsKey(linkOwnerIdName))
            {
                _linkCache[linkOwnerIdName] = linkDictionary;
                _linkTags[linkOwnerIdName] = tag;
            }
            else
            {
                _linkCache.Add(linkOwnerIdName, linkDictionary);
                _linkTags.Add(linkOwnerIdName, tag);
            }

            // populate array of link owner's array of links

            bool found = false;
            // Linear search for the owner's index, so that the raw collection replaces the entry
            // at the same position in _links and the two lists stay aligned.
            for (int i = 0; i < _linkOwners.Count; i++)
            {
                if (_linkOwners[i] == linkOwnerIdName)
                {
                    found = true;
                    _links[i] = links;
                    break;
                }
            }

            // A new owner is appended to both lists together, which keeps index i in one list
            // matching index i in the other.
            if (!found)
            {
                _linkOwners.Add(linkOwnerIdName);
                _links.Add(links);
            }
        }
        #endregion

        #region Next Event Name, Next Activity/Instance
        public const string LinkWindowOpenerQueryStringKey = "openerid";
        public const string LinkOwnerIdQueryStringKey = "linkownerid";
        public const string LinkIdQueryStringKey = "linkid";
        public const string GoToNextInstanceEventName = "goToNext";
        public const string NextSubActivityEventName = "nextSubActivity";
        public const string LinkActivityFrameId = "LinkModeIframe";

        /// <summary>
        /// The argument has the form name|value; for example goToNext calls NextInstance, while
        /// nextSubActivity|2 calls NextSubActivity(2).
        /// </summary>
        public void RaisePostBackEvent(string eventArgument) 
        {
            // A null or empty argument is ignored.
            if (string.IsNullOrEmpty(eventArgument)) { return; }

            string[] server_event = eventArgument.Split('|');
            if (server_event[0] == GoToNextInstanceEventName)
            {
                this.ActivityControl.NextInstance();
            }
            else if (server_event[0] == NextSubActivityEventName)
            {
                // The second part must parse as an integer in the invariant culture, or Convert
                // throws.
                this.ActivityControl.NextSubActivity(Convert.ToInt32(server_event[1], System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            {
                // Any other event name, including unknown ones, goes unchanged to the virtual
                // hook, so subclasses can handle their own client events.
                this.OnRaisePostBackEvent(eventArgument);
            }
        }

        /// <summary>
        /// Does nothing by default; subclasses override it to handle events that are not built in.
        /// </summary>
        public virtual void OnRaisePostBackEvent(string eventArgument)
        {
        }
        #endregion

    }
}
