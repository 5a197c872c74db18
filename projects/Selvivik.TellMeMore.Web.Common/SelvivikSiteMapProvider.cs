using System;
using System.IO;
using System.Xml;
using System.Web;
using System.Web.Security;
using System.Configuration;
using System.Collections;
using System.Globalization;
using System.Collections.Specialized;
using Selvivik.Web;
using static Selvivik.TellMeMore.Paths;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.Security;

namespace Selvivik.TellMeMore.Web.Common
{
	/// <summary>
	/// Defines the WebSitemap.
	/// </summary>
	public class SelvivikSiteMapProvider: StaticSiteMapProvider 
	{
		#region Consts & Fields

		private const string ELEMENT_SITEMAPNODE = "siteMapNode";
		private const string ELEMENT_SITEMAP = "siteMap";

		private const string ATTRIBUTE_TITLE = "title";
		private const string ATTRIBUTE_DESCRIPTION = "description";
		private const string ATTRIBUTE_URL = "url";
		private const string ATTRIBUTE_KEY = "key";
		private const string ATTRIBUTE_RESOURCEKEY= "resourceKey";
		private const string ATTRIBUTE_ROLES = "roles";
		private const string ATTRIBUTE_ENABLELOCALIZATION = "enableLocalization";

		private const string CONFIGURATION_ATTRIBUTE_SITEMAPFILE = "siteMapFile";

		private const string NOT_FIND_SITE_MAP_NODE_KEY_EXCEPTION_MESSAGE = "Can't not find site map node key.";

		/// <summary>
		/// Defines dynamical site map node url parameter key in the qurey string.
		/// </summary>
		public const string DynamicalSiteMapNodeUrlParameterKey = "dsmnuk";

		private SiteMapNode _rootNode; // SiteMap root node
		private string _siteMapFilePath; // SiteMap file path
		private bool _isInitialized;
		private volatile bool _isBuilt; // Set once the whole tree has been built
		#endregion

		#region Ctors
		/// <summary>
		/// Constructs the WebSitemap instance.
		/// </summary>
		public SelvivikSiteMapProvider()
		{}
		#endregion

		#region Properties

		/// <summary>
		/// Gets the initialized flag
		/// </summary>
		public virtual bool IsInitialized
		{
			get
			{
				return _isInitialized;
			}
		}

		/// <summary>
		///  Retrieves the SiteMapNode object that represents the currently requested page.
		/// </summary>
		public override SiteMapNode CurrentNode
		{
			get
			{
				return GetCurrentNode();
			}
		}
		#endregion

		#region Methods

		#region Get Current Sitemap Node

		/// <summary>
		/// Gets the sitemap node which represents the current page.
		/// </summary>
		/// <returns>The sitemap node.</returns>
		private SiteMapNode GetCurrentNode()
		{
			// Is there a cached sitemap item?  
			if (HttpContext.Current.Items.Contains(HttpContext.Current.Request.RawUrl))
			{
				// The current node is resolved once per request and cached in HttpContext.Items
				// under the raw URL; SetCurrentNode writes to the same key.
				return (SiteMapNode)HttpContext.Current.Items[HttpContext.Current.Request.RawUrl];
			}

			// Gets the current Sitemap node
			SiteMapNode n = null;
			
			// Get node from UrlString.
			if (base.CurrentNode == null)
			{
				string dynamcilSiteMapNodeKey = HttpContext.Current.Request.QueryString[DynamicalSiteMapNodeUrlParameterKey];

				if (string.IsNullOrEmpty(dynamcilSiteMapNodeKey))
				{
					// The app-relative path minus its leading "~" is located inside the raw URL so
					// the query string is kept, e.g. "/app/page.aspx?x=1" becomes
					// "~/page.aspx?x=1". When it is not found (an encoded character), the decoded
					// path and the query are used.
					int startIndex = HttpContext.Current.Request.RawUrl.IndexOf(HttpContext.Current.Request.AppRelativeCurrentExecutionFilePath.Substring(1), StringComparison.OrdinalIgnoreCase);
					string url = startIndex < 0
						? HttpContext.Current.Request.AppRelativeCurrentExecutionFilePath + HttpContext.Current.Request.Url.Query
						: string.Format(CultureInfo.InvariantCulture, "~{0}", HttpContext.Current.Request.RawUrl.Substring(startIndex));
					// Matching is prefix-based and depth-first, so the first node in document
					// order whose URL starts the request URL wins, and a parent matching first
					// hides its children.
					n = GetNodeByUrl(SiteMap.RootNode, url);
				}
				else
				{
					n = GetSiteMapNodeByKey(SiteMap.RootNode, dynamcilSiteMapNodeKey);
				}

                // Fall back to the home node
                if (n == null)
                {
                    // Any unresolved page is shown as the Home node; the result can still be null
                    // if no Home key exists.
                    n = GetSiteMapNodeByKey(SiteMap.RootNode, SiteMapNodeKey.Home.ToString());
                }
			}
			else // Get Current node from sitemap.
			{
				n = base.CurrentNode;
			}
			
			// Cache sitemap
			HttpContext.Current.Items.Add(HttpContext.Current.Request.RawUrl, n);

			return n;
		}

		/// <summary>
		/// Gets the sitemap node by pass node url.
		/// </summary>
		/// <param name="parentNode">The parent node</param>
		/// <param name="url">The url.</param>
		/// <returns>The sitemap node</returns>
		private SiteMapNode GetNodeByUrl(SiteMapNode parentNode, string url)
		{	
			if (parentNode == null)
			{
				return null;
			}

			SiteMapNode result = null;

			// A parent whose URL matches is returned without searching its children.
			if (!string.IsNullOrEmpty(parentNode.Url) && url.IndexOf(parentNode.Url, StringComparison.OrdinalIgnoreCase) == 0)
			{
				result = parentNode;
			}
			else if (parentNode.ChildNodes.Count > 0)
			{
				foreach (SiteMapNode node in parentNode.ChildNodes)
				{
					result = GetNodeByUrl(node, url);

					if (result != null)
					{
						break;
					}
				}
			}

			return result;
		}
		#endregion

		#region Load Sitemap Data From XML file
		
		/// <summary>
		/// Loads sitemap file. 
		/// </summary>
		/// <returns>The site map xml document object.</returns>
		private XmlDocument LoadSiteMapXml()
		{
			XmlDocument result = new XmlDocument();
			// A null resolver stops the XML loader from fetching external entities or DTDs.
			result.XmlResolver = null;
			result.Load(_siteMapFilePath);
			return result;
		}

		/// <summary>
		/// Gernerites the sitemap node with the root node
		/// </summary>
		/// <param name="rootElement">The sitemap root node xml element.</param>
		private void GenerateSiteMapNodes(XmlElement rootElement)
		{
			_rootNode = GetSiteMapNodeFromElement(rootElement);
			AddNode(_rootNode);
			CreateChildNodes(rootElement, _rootNode);

			// Related URLs are resolved only after the whole tree exists, because a node may point
			// to one defined later in the file.
			SetRelatedNodes(SiteMap.RootNode as SelvivikSiteMapNode);
		}

		/// <summary>
		/// Sets the related node's url.
		/// </summary>
		private void SetRelatedNodes(SelvivikSiteMapNode node)
		{
			if (node == null)
			{
				return;
			}

			if (!string.IsNullOrEmpty(node.RelatedNodeKey))
			{
				if (string.IsNullOrEmpty(node.Key))
				{
					// Thrown only for a node with a related key but no key of its own; a related
					// key that finds no node leaves the URL unchanged.
					throw new PresentationException(NOT_FIND_SITE_MAP_NODE_KEY_EXCEPTION_MESSAGE);
				}

				SelvivikSiteMapNode relatedNode = GetSiteMapNodeByKey(SiteMap.RootNode, node.RelatedNodeKey);
				if (relatedNode != null)
				{
					node.Url = relatedNode.Url;
				}
			}

			if (node.ChildNodes != null && node.ChildNodes.Count > 0)
			{
				foreach (SiteMapNode childNode in node.ChildNodes)
				{
					SetRelatedNodes(childNode as SelvivikSiteMapNode);
				}
			}
		}

		/// <summary>
		/// Generate the sitemap child node.
		/// </summary>
		/// <param name="parentElement">The xml element to represent the parent node.</param>
		/// <param name="parentNode">The parent node.</param>
		private void CreateChildNodes(XmlElement parentElement, SiteMapNode parentNode)
		{
			XmlElement childElement;
			SiteMapNode childNode;
			
			foreach (XmlNode node in parentElement.ChildNodes)
			{
				if (node.Name == ELEMENT_SITEMAPNODE)
				{
					childElement = node as XmlElement;
					childNode = GetSiteMapNodeFromElement(childElement);
					
					if (childNode != null)
					{
						AddNode(childNode, parentNode);
						// Dynamic URLs are resolved after AddNode; the base provider indexes nodes
						// by URL when they are added, so the replaced URL is not part of that
						// index.
						SolveDynamicalNode(childNode as SelvivikSiteMapNode);
						CreateChildNodes(childElement, childNode);
					}
				}
			}			
		}

		/// <summary>
		/// Gets the sitemap node from an xml element.
		/// </summary>
		/// <param name="element">The xml element which represent the sitemap node</param>
		/// <returns>Returns the site map node which be parsed from the passed xml element.</returns>
		private SiteMapNode GetSiteMapNodeFromElement(XmlElement element)
		{
			// Get url
			string url = element.GetAttribute(ATTRIBUTE_URL);
			
			// Get key
			string key = element.GetAttribute(ATTRIBUTE_KEY);
			// Key falls back to the URL, then to a random GUID, so every node has a non-empty key;
			// GUID keys differ on each build and cannot be looked up by name.
			if (string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(url))
			{
				key = url;
			}
			else if(string.IsNullOrEmpty(key) && string.IsNullOrEmpty(url))
			{
				key = Guid.NewGuid().ToString("N");
			}

			// Get resource key
			string resourceKey = element.GetAttribute(ATTRIBUTE_RESOURCEKEY);
			
			// Get roles
			string roles = element.GetAttribute(ATTRIBUTE_ROLES);

			// Get title
			string title = element.GetAttribute(ATTRIBUTE_TITLE);

			// Get description
			string description = element.GetAttribute(ATTRIBUTE_DESCRIPTION);
			
			// Explicit Resource Keys for this node. All sitemap element attribute can set Explicit Resource Keys
			NameValueCollection explicitResourceKey = null;
			// A title such as "$resources:File,Key,Default" is split here: the text before the
			// first comma becomes the explicit resource key, the rest becomes the fallback title;
			// with no comma the title becomes null.
			HandleResourceAttribute(ref explicitResourceKey, ATTRIBUTE_TITLE, ref title);
			HandleResourceAttribute(ref explicitResourceKey, ATTRIBUTE_DESCRIPTION, ref description);

			// Roles
			ArrayList rolesArray = new ArrayList();
			// An absent roles attribute yields one empty-string role, so the roles list is never
			// empty.
			foreach (string role in roles.Split(','))
			{
				rolesArray.Add(role);
			}

			// Attributes
			NameValueCollection attributes = new NameValueCollection();
			string attributeValue = null;

			foreach (XmlAttribute attribute in element.Attributes)
			{
				attributeValue = attribute.Value;
				attributes[attribute.Name] = attributeValue;

				// Handle resource attribute
				HandleResourceAttribute(ref explicitResourceKey, attribute.Name, ref attributeValue);
			}

			// Create node
			return new SelvivikSiteMapNode(this, key, url, title, description, rolesArray, attributes, explicitResourceKey, resourceKey);
		}

		/// <summary>
		/// deal with dynamical site map node.
		/// </summary>
		/// <param name="node">The site map node.</param>
		private void SolveDynamicalNode(SelvivikSiteMapNode node)
		{
			string dynamicalUrl = string.Empty;

			// Work out the link url from sercer when the link dynamical is true.
			bool isLinkUrlInexistent;
			if (this.GetDynamicalUrl(node, out dynamicalUrl, out isLinkUrlInexistent))
			{
				node.Url = dynamicalUrl;
			}

			node.LinkToInexistentFile = isLinkUrlInexistent;
		}

		/// <summary>
		/// Gets the dynamical url
		/// </summary>
		private bool GetDynamicalUrl(SelvivikSiteMapNode node, out string url, out bool linkToInexistentFile)
		{
			url = string.Empty;
			string key = node.Key;
			linkToInexistentFile = false;

			// Documentation keys flag the node as linking to a missing file when no URL comes
			// back; service keys never set that flag and may return an empty URL.
			if (key == SiteMapNodeKey.LicenseAgreement.ToString())
			{
				url = CommonUtility.GetProductDocumentSitePageUrl(DocumentationType.EndUserLicenseAgreement);

				if (string.IsNullOrEmpty(url))
				{
					linkToInexistentFile = true;
				}

				return true;
			}
			else if (key == SiteMapNodeKey.Guaranty.ToString())
			{
				url = CommonUtility.GetProductDocumentSitePageUrl(DocumentationType.Guarantee);

				if (string.IsNullOrEmpty(url))
				{
					linkToInexistentFile = true;
				}

				return true;
			}
			else if (key == SiteMapNodeKey.Credits.ToString())
			{
				url = CommonUtility.GetProductDocumentSitePageUrl(DocumentationType.Credits);

				if (string.IsNullOrEmpty(url))
				{
					linkToInexistentFile = true;
				}

				return true;
			}
			else if (key == SiteMapNodeKey.LegalMentions.ToString())
			{
				url = CommonUtility.GetProductDocumentSitePageUrl(DocumentationType.LegalInformation);

				if (string.IsNullOrEmpty(url))
				{
					linkToInexistentFile = true;
				}

				return true;
			}
			else if (key == SiteMapNodeKey.ActivationHelp.ToString())
			{
				url = CommonUtility.GetDocumentationUrl(DocumentationType.HowToGetMyActivationKey);

				if (string.IsNullOrEmpty(url))
				{
					linkToInexistentFile = true;
				}

				return true;
			}
			else if (key == SiteMapNodeKey.SpeechRecognition.ToString())
			{
				url = CommonUtility.GetDocumentationUrl(DocumentationType.HelpOnSpeechRecognition);

				if (string.IsNullOrEmpty(url))
				{
					linkToInexistentFile = true;
				}

				return true;
			}
			else if (key == SiteMapNodeKey.QuickStartGuide.ToString())
			{
				url = CommonUtility.GetDocumentationUrl(DocumentationType.QuickStartGuide);

				if (string.IsNullOrEmpty(url))
				{
					linkToInexistentFile = true;
				}

				return true;
			}
			else if (key == SiteMapNodeKey.EuroNews.ToString())
			{
				url = CommonUtility.GetUrlByServiceType(ServiceType.EuroNews);

				return true;
			}
			else if (key == SiteMapNodeKey.CheckForUpdates.ToString())
			{
				url = CommonUtility.GetUrlBySpecificUrlType(SpecificUrlType.Updates);

				return true;
			}
			else if (key == SiteMapNodeKey.AllTime.ToString())
			{
				url = CommonUtility.GetUrlByServiceType(ServiceType.LiveSupport);

				return true;
			}
			else if (key == SiteMapNodeKey.OnlineFaq.ToString())
			{
				url = CommonUtility.GetSpecificActivationUrl(SpecificActivationUrlType.OnlineFaq);

				return true;
			}
			else if (key == SiteMapNodeKey.OnlineStore.ToString())
			{
				url = CommonUtility.GetSpecificActivationUrl(SpecificActivationUrlType.OnlineStore);

				return true;
			}
			else if (key == SiteMapNodeKey.EditorSite.ToString())
			{
				url = CommonUtility.GetSpecificActivationUrl(SpecificActivationUrlType.EditorSite);

				return true;
			}

			return false;
		}

		/// <summary>
		/// handle the resource attribute
		/// </summary>
		private static void HandleResourceAttribute(ref NameValueCollection collection, string attrName, ref string text)
		{
			// Only leading spaces are trimmed before the split; the key part is then fully
			// trimmed. Example: " A, B" gives key "A" and text " B".
			if (!string.IsNullOrEmpty(text))
			{
				string resourceText = text.TrimStart(' ');
				int separatorIndex =  resourceText.IndexOf(',');

				if (separatorIndex != -1)
				{
					text = resourceText.Substring(separatorIndex + 1);
					resourceText = resourceText.Substring(0, separatorIndex);
				}
				else
				{
					text = null;
				}

				if (collection == null)
				{
					collection = new NameValueCollection();
				}

				collection.Add(attrName, resourceText.Trim());
			}
		}

		/// <summary>
		/// gets the sitemap root node.
		/// </summary>
		/// <returns>Return sitemap root node.</returns>
		/// <remarks>Generate the sitemap node after get the web.sitemap file path, not in initial method because no request context can be use while initializing.</remarks>
		protected override SiteMapNode GetRootNodeCore()
		{
			BuildSiteMap();
			return _rootNode;
		}

		/// <summary>
		/// Clear sitemap nodes.
		/// </summary>
		protected override void Clear()
		{
			// Locks on the provider instance, the same lock BuildSiteMap takes, so a build and a
			// clear do not interleave.
			lock(this)
			{
				_isBuilt = false;
				_rootNode = null;
				base.Clear();
			}
		}

		/// <summary>
		/// Gets the runtime site map node url
		/// </summary>
		/// <param name="node">The site map node</param>
		/// <returns>The dynamical url</returns>
		public string GetRuntimeSiteMapNodeUrl(SelvivikSiteMapNode node)
		{
			string url = string.Empty;
			bool isLinkUrlInexistent;
			// The return value is ignored; an empty dynamic URL falls back to the URL stored on
			// the node.
			this.GetDynamicalUrl(node, out url, out isLinkUrlInexistent);

			if (string.IsNullOrEmpty(url))
			{
				url = node.Url;
			}

			return url;
		}

		/// <summary>
		/// Set current node.
		/// </summary>
		public void SetCurrentNode(string siteMapNodeKey)
		{
			SiteMapNode node = GetSiteMapNodeByKey(SiteMap.RootNode, siteMapNodeKey);

			if (node != null)
			{
				// Is there a cached sitemap item?						
				if (HttpContext.Current.Items.Contains(HttpContext.Current.Request.RawUrl))
				{
					HttpContext.Current.Items[HttpContext.Current.Request.RawUrl] = node;
				}
				else
				{
					HttpContext.Current.Items.Add(HttpContext.Current.Request.RawUrl, node);						
				}
			}
		}
		#endregion

		#region SiteMap Provider abstract methods

		#region Initialize
		/// <summary>
		/// Initializes the provider.
		/// </summary>
		public override void Initialize(string name, NameValueCollection attributes)
		{
			if (IsInitialized)
			{
				return;
			}

			base.Initialize(name, attributes);

			if (attributes[CONFIGURATION_ATTRIBUTE_SITEMAPFILE] != null)
			{
				// MapPath needs a live request, so Initialize must run inside a request context.
				_siteMapFilePath = HttpContext.Current.Server.MapPath(attributes[CONFIGURATION_ATTRIBUTE_SITEMAPFILE]);
			}
			else
			{
				throw new ConfigurationErrorsException("siteMapFile attribute is missed in config file.");
			}
			
			_isInitialized = true;
		}
		#endregion

		#region Create and Add SiteMap Node

		/// <summary>
		/// Loads the SiteMapNodes into the provider if they have not already been loaded.
		/// </summary>
		/// <returns>The root node of the provider, or null if the provider does not contain any nodes.</returns>
		public override SiteMapNode BuildSiteMap()
		{
			// Unlocked fast path; once built, the tree is returned without taking the lock, and
			// the second check inside the lock prevents a double build.
			if (_isBuilt)
			{
				return _rootNode;
			}
 
			lock(this)
			{
				if (!IsInitialized)
				{
					throw new InvalidOperationException("BuildSiteMap called incorrectly.");
				}
 
				if (_rootNode == null)
				{
					Clear();
 
					if (!File.Exists(_siteMapFilePath))
					{
						throw new FileNotFoundException(("SiteMap file: '" + _siteMapFilePath + "' not found."));
					}
 
					XmlDocument siteMapXml = LoadSiteMapXml();
					XmlElement siteMap = (XmlElement) siteMapXml.GetElementsByTagName(ELEMENT_SITEMAP)[0];
					// bool.Parse throws when enableLocalization is missing or not "True"/"False",
					// so the attribute is required on the siteMap element.
					this.EnableLocalization = bool.Parse(siteMap.GetAttribute(ATTRIBUTE_ENABLELOCALIZATION));
					// The first siteMapNode in document order is the root; a file without one
					// fails here.
					XmlElement rootElement = (XmlElement)siteMapXml.GetElementsByTagName(ELEMENT_SITEMAPNODE)[0];
                    GenerateSiteMapNodes(rootElement);
					_isBuilt = true;
				}
 
				return _rootNode;
			}
		}
		#endregion

		/// <summary>
		/// Determines whether user can access the site map node.
		/// </summary>
		/// <param name="context">The Current context.</param>
		/// <param name="node">The sitemap node.</param>
		/// <returns>If User has the corresponding roles then return true else return false.</returns>
		public override bool IsAccessibleToUser(HttpContext context, SiteMapNode node)
		{
			bool result = false;

			// A node is accessible if any one role grants access; "*" grants everyone, and with no
			// SelvivikRoleProvider every listed role, including the empty one, grants access.
			if (base.IsAccessibleToUser(context, node) && node.Roles != null)
			{
				foreach (string role in node.Roles)
				{
					if (role == "*")
					{
						result = true;
						continue;
					}

					SelvivikRoleProvider roleProvider = Roles.Provider as SelvivikRoleProvider;
					if (roleProvider != null)
					{
						// Each role entry is split on commas again, so one entry can name several
						// roles.
						if (!roleProvider.IsUserCanAccess(role.Split(',')))
						{
							continue;
						}
					}

					result = true;
				}
			}

			return result;
		}

		/// <summary>
		/// Gets the sitemap node from the root node by the root node key.
		/// </summary>
		/// <param name="rootKey">The root Node key.</param>
		/// <returns>Returns the sitemap based on the root in the top level menu.</returns>
		/// <remarks>Mainly for MenuControl working.</remarks>
		public static SelvivikSiteMapNode GetSiteMapNodeGroupRoot(SiteMapNodeKey rootKey)
		{
			return GetSiteMapNodeByKey(System.Web.SiteMap.RootNode, rootKey.ToString());
		}

		/// <summary>
		/// Returns the site map node which has the same key as the passing key in the passing parent node.
		/// </summary>
		/// <remarks>Do not support ?? parameter.</remarks>
		public static SelvivikSiteMapNode GetSiteMapNodeByKey(System.Web.SiteMapNode parentNode, string key)
		{
			if (parentNode == null)
			{
				return null;
			}

			// Key comparison is ordinal and case-sensitive; the search is depth-first and returns
			// the first match in document order, or null if none or if the match is not a
			// SelvivikSiteMapNode.
			if (parentNode.Key == key)
			{
				return parentNode as SelvivikSiteMapNode;
			}

			if (parentNode.ChildNodes.Count == 0)
			{
				return null;
			}

			SelvivikSiteMapNode node = null;
			foreach (SiteMapNode currentNode in parentNode.ChildNodes)
			{
				node = GetSiteMapNodeByKey(currentNode, key);

				if (node != null)
				{
					break;
				}
			}

			return node;
		}
		#endregion
		#endregion
	}
}
