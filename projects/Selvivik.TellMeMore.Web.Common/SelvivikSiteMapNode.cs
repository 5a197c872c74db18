using System;
using System.Web;
using System.Text;
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Collections.Specialized;
using Selvivik.Web;
using Selvivik.Types;
using static Selvivik.TellMeMore.Paths;
using Selvivik.TellMeMore.Security;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.BusinessProcesses.Administration.Solution;
using Selvivik.TellMeMore.BusinessProcesses.NavigationModes;
using Selvivik.TellMeMore.BusinessData.Product;

namespace Selvivik.TellMeMore.Web.Common
{
	/// <summary>
	/// Define the selvivik sitemap node.
	/// </summary>
	public class SelvivikSiteMapNode : SiteMapNode
	{
		// Constants
		private const string RESOURCE_KEY_TITLE = "title";
		private const string RESOURCE_KEY_DESCRIPTION = "description";
		private const string IMPLICIT_LOCALIZATION_SEPARATOR = ".";

		/// <summary>
		/// Defines the attribute name of the dynamic node type.
		/// </summary>
		private const string DYNAMIC_NODE_TYPE_ATTRIBUTE = "dynamicNodeType";
		/// <summary>
		/// Defines the attribute name of the skinId.
		/// </summary>
		private const string SKIN_ID_ATTRIBUTE = "skinId";
		/// <summary>
		/// Defines the attribute name of the index.
		/// </summary>
		private const string INDEX_ATTRIBUTE = "index";
		/// <summary>
		/// Defines the attribute name of pdf file flag.
		/// </summary>
		private const string IS_PDF_FILE_ATTRIBUTE = "isPdfFile";
		/// <summary>
		/// Defines the attribute name of the show in site page attributes.
		/// </summary>
		private const string SHOW_IN_SITE_PAGE_ATTRIBUTE = "showInSitePage";
		/// <summary>
		/// Defines the attribute name of the BreadcrumbRootNode.
		/// </summary>
		private const string BREADCRUMB_ROOT_NODE_ATTRIBUTE = "breadcrumbRootNode";
		/// <summary>
		/// Defines the attribute name of the VirtualChildNodeKey.
		/// </summary>
		private const string VIRTUAL_CHILD_NODE_KEY_ATTRIBUTE = "virtualChildNodeKey";
		/// <summary>
		/// Defines the attribute name of the titlePrefix.
		/// </summary>
		private const string TITLE_PREFIX_ATTRIBUTE = "titlePrefix";
		/// <summary>
		/// Defines the attribute name of the titlePrefix separater.
		/// </summary>
		private const char TITLE_PREFIX_ATTRIBUTE_SEPARATER = ',';
		/// <summary>
		/// Defines the attribute name of the titleSeparator.
		/// </summary>
		private const string TITLE_SEPARATOR_ATTRIBUTE = "titleSeparator";
		/// <summary>
		/// Defines the attribute name of the 'target' for <a>.
		/// </summary>
		private const string A_TARGET_ATTRIBUTE_NAME = "aTarget";
		/// <summary>
		/// Defines the attribute name of the related site map node key.
		/// </summary>
		public const string RelatedSiteMapNodeKeyAttributeName = "relatedNode";

		private NameValueCollection _explicitResourceKeys;

		/// <summary>
		/// Initializes a new instance of the SelvivikSiteMapNode class using the specified properties.
		/// </summary>
		/// <param name="provider">The name of the StaticSiteMapProvider that is associated with this node.</param>
		/// <param name="key">A string that identifies this node; must be unique among all nodes maintained by provider.</param>
		/// <param name="address">The URL that is associated with this node.</param>
		/// <param name="title">The title that is associated with this node.</param>
		/// <param name="description">The description that is associated with this node.</param>
		/// <param name="roles">The security roles that are associated with this node.</param>
		/// <param name="attributes">The specified attributes are combined with the other properties and stored in the Attributes collection.</param>
		/// <param name="explicitResourceKeys">The assembly resources that are associated with this node and any attributes of this node that contains explicitly serialized local resources.</param>
		/// <param name="implicitResourceKey">The key that is used to find the assembly resources that are associated with this node.</param>
		public SelvivikSiteMapNode(System.Web.SiteMapProvider provider, string key, string address, string title, string description, IList roles, NameValueCollection attributes, NameValueCollection explicitResourceKeys, string implicitResourceKey) : base(provider, key, address, title, description, roles, attributes, explicitResourceKeys, implicitResourceKey)
		{
			// The raw collection is kept because the base class does not hand it back;
			// GetExplicitResourceString reads the first value stored per attribute name.
			_explicitResourceKeys = explicitResourceKeys;
		}

		#region Properties
		/// <summary>
		/// Returns the BreadcrumbRootNode attribute of the node.
		/// </summary>
		public string BreadcrumbRootNode
		{
			get
			{
				string str = this.Attributes[BREADCRUMB_ROOT_NODE_ATTRIBUTE];
				if (string.IsNullOrEmpty(str))
				{
					return string.Empty;
				}
				else
				{
					return str;
				}
			}
		}

		/// <summary>
		/// Returns the target of the link.
		/// </summary>
		public string LinkTarget
		{
			get
			{
				string result = this.Attributes[A_TARGET_ATTRIBUTE_NAME];
				
				if (string.IsNullOrEmpty(result))
				{
					return string.Empty;
				}
				else
				{
					return result;
				}
			}
		}

		/// <summary>
		/// Returns the VirtualChildNodeKey attribute of the node.
		/// </summary>
		public string VirtualChildNodeKey
		{
			get
			{
				string str = this.Attributes[VIRTUAL_CHILD_NODE_KEY_ATTRIBUTE];
				if (string.IsNullOrEmpty(str))
				{
					return string.Empty;
				}
				else
				{
					return str;
				}
			}
		}

		/// <summary>
		/// Returns the related node key.
		/// </summary>
		public string RelatedNodeKey
		{
			get
			{
				string relatedNodeKey = this.Attributes[RelatedSiteMapNodeKeyAttributeName];

				if (string.IsNullOrEmpty(relatedNodeKey))
				{
					return string.Empty;
				}
				else
				{
					return relatedNodeKey;
				}
			}
		}

		/// <summary>
		/// Returns the title of the node.
		/// If the site map is localized then this property try to get string from assembly resources.
		/// </summary>
		public override string Title
		{
			get
			{
				return this.GetTitle();
			}
			set
			{
				base.Title = value;
			}
		}

		/// <summary>
		/// Get the title with its title prefix.
		/// </summary>
		public string TitleWithPrefix
		{
			get
			{
				return this.GetTitleWithPrefix();
			}			
		}

		/// <summary>
		/// Returns the description of the node.
		/// </summary>
		public override string Description
		{
			get
			{
				// Lookup order is implicit resource, then explicit resource, then the raw
				// attribute text, then empty string; a resource found earlier wins even if the
				// attribute text is set.
				if (this.Provider.EnableLocalization)
				{
					// Implicit localization
					string result2 = this.GetImplicitResourceString(RESOURCE_KEY_DESCRIPTION);
					if (result2 != null)
					{
						return result2;
					}

					// Explicit resource keys
					result2 = this.GetExplicitResourceString(RESOURCE_KEY_DESCRIPTION);
					if (result2 != null)
					{
						return result2;
					}
				}

				if (base.Description != null)
				{
					return base.Description;
				}
				
				return String.Empty;
			}
			set
			{
				base.Description = value;
			}
		}

		/// <summary>
		/// Returns the SkinId attribute of the node.
		/// </summary>
		public string SkinId
		{
			get
			{
				string skinId = this.Attributes[SKIN_ID_ATTRIBUTE];
				if (string.IsNullOrEmpty(skinId))
				{
					return string.Empty;
				}
				else
				{
					return skinId;
				}
			}
		}

		/// <summary>
		/// Returns the Index attribute of the node.
		/// </summary>
		public string Index
		{
			get
			{
				string index = this.Attributes[INDEX_ATTRIBUTE];
				if (string.IsNullOrEmpty(index))
				{
					return string.Empty;
				}
				else
				{
					return index;
				}
			}
		}

		/// <summary>
		/// Returns or sets the flag that indicate the link url is not a existent file.
		/// </summary>
		public bool LinkToInexistentFile
		{
			get;
			set;
		}

		/// <summary>
		/// Returns the show in site page flag of the node.
		/// </summary>
		public bool ShowInSitePage
		{
			get
			{
				// Convert.ToBoolean returns false for a missing attribute (null) but throws
				// FormatException for any text other than a boolean literal.
				return System.Convert.ToBoolean(this.Attributes[SHOW_IN_SITE_PAGE_ATTRIBUTE], CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// Gets a bool value that inform the site map node is a pdf file.
		/// </summary>
		public bool IsPdfFile
		{
			get
			{
				string attributeValue = this.Attributes[IS_PDF_FILE_ATTRIBUTE];
				if (string.IsNullOrEmpty(attributeValue))
				{
					return false;
				}

				// Case-insensitive match against "True", so "true", "TRUE" and "True" all count;
				// any other text, including "1" or "yes", gives false.
				if (attributeValue.ToUpper(CultureInfo.InvariantCulture) == true.ToString().ToUpper(CultureInfo.InvariantCulture))
				{
					return true;
				}

				return false;
			}
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Retrun node' resource string with title prefix.
		/// </summary>
		protected string GetTitleWithPrefix()
		{
			// Same lookup as GetTitle, but prefixes are added only to a localized title; the raw
			// attribute title is returned without any prefix.
			if (this.Provider.EnableLocalization)
			{
				// Implicit localization
				string result1 =  this.GetImplicitResourceString(RESOURCE_KEY_TITLE);
				if (result1 == null)
				{
					// Explicit resource keys
					result1 = this.GetExplicitResourceString(RESOURCE_KEY_TITLE);
				}
			
				if (result1 != null)
				{
					string titlePrefix = this.Attributes[TITLE_PREFIX_ATTRIBUTE];
					if (!string.IsNullOrEmpty(titlePrefix))
					{
						StringBuilder sb = new StringBuilder();

						// Empty entries from the comma split are skipped, so "a,,b" yields two
						// prefixes. Example: titlePrefix "P1,P2" with titleSeparator " - " gives
						// "res(P1) - res(P2) - Title".
						string[] titlePrefixArray = titlePrefix.Split(TITLE_PREFIX_ATTRIBUTE_SEPARATER);
						string value = null;
						for (int i = 0; i < titlePrefixArray.Length; i++)
						{
							value = titlePrefixArray[i];

							if (!string.IsNullOrEmpty(value))
							{
								sb.Append(LocalizationUtility.GetResourceString(value));
								// The separator is appended after every prefix, including the
								// last, so it also sits between the prefixes and the title; a
								// missing separator attribute appends nothing.
								sb.Append(this.Attributes[TITLE_SEPARATOR_ATTRIBUTE]);
							}
						}

						sb.Append(result1);
						result1 = sb.ToString();
					}

					return result1;
				}
			}

			if (base.Title != null)
			{
				return base.Title;
			}
			
			return String.Empty;
		}

		/// <summary>
		/// Retrun node' resource string.
		/// </summary>
		protected string GetTitle()
		{
			if (this.Provider.EnableLocalization)
			{
				// Implicit localization
				string result1 =  this.GetImplicitResourceString(RESOURCE_KEY_TITLE);
				if (result1 == null)
				{
					// Explicit resource keys
					result1 = this.GetExplicitResourceString(RESOURCE_KEY_TITLE);
				}
			
				if (result1 != null)
				{
					return result1;
				}
			}

			if (base.Title != null)
			{
				return base.Title;
			}
			
			return String.Empty;
		}

		/// <summary>
		/// Return nodes' property value from assembly resources with implicit localization.
		/// </summary>
		protected string GetImplicitResourceString(string attributeName)
		{
			string result = null;
			
			// Implicit localization
			if (!string.IsNullOrEmpty(this.ResourceKey))
			{
				// Resource key is built as ResourceKey + "." + property name, e.g. ResourceKey
				// "Home" gives "Home.title".
				result = LocalizationUtility.GetResourceString(this.ResourceKey + IMPLICIT_LOCALIZATION_SEPARATOR + attributeName);
			}

			return result;
		}

		/// <summary>
		/// Return nodes' property value from assembly resources with explicit localization.
		/// </summary>
		private string GetExplicitResourceString(string attributeName)
		{
			string result = null;

			// Explicit resource keys
			if (_explicitResourceKeys != null)
			{
				string[] resourceKeyValues = _explicitResourceKeys.GetValues(attributeName);
				if (resourceKeyValues == null || resourceKeyValues.Length == 0)
				{
					return result;
				}
			
				// Only the first value is used when the same attribute name was added more than
				// once.
				result = LocalizationUtility.GetResourceString(resourceKeyValues[0]);
			}

			return result;
		}

		#endregion

		#region Public Methods
		/// <summary>
		/// Returns the attrubute value.
		/// </summary>
		public string GetAttribute(string attributeName)
		{
			if (string.IsNullOrEmpty(attributeName))
			{
				return String.Empty;
			}
			else
			{
				return this.Attributes[attributeName];
			}
		}

		/// <summary>
		/// Judge whether the sitemap node is visible.
		/// </summary>
		public static bool GetSiteMapNodeVisible(SelvivikSiteMapNode node, ProductSettings productSettings)
		{
			// A node whose document link could not be resolved at build time is hidden before any
			// key-specific rule is checked.
			if (node.LinkToInexistentFile)
			{
				return false;
			}

			// Each key matches at most one branch; keys not listed fall through to visible.
			string key = node.Key;

			// Course Language
            if (key == SiteMapNodeKey.CourseLanguageChoice.ToString())
            {
				// Anonymous users never see the language choice; signed-in users see it only when
				// at least two disciplines exist.
				if (!String.IsNullOrEmpty(UserContext.UserId))
				{
					Collection<Selvivik.Types.Discipline> disciplines = BpSolution.Instance.GetDisciplineList();

					if (disciplines.Count < 2)
					{
						return false;
					}
				}
				else
					return false;
            }
			// Euronews
			else if (key == SiteMapNodeKey.EuroNews.ToString() && !productSettings.ShowEuroNews)
			{
				return false;
			}
			// Free Mode
			else if (key == SiteMapNodeKey.FreeMode.ToString() || key == SiteMapNodeKey.FreeModeSynthesis.ToString())
			{
					string userId = UserContext.UserId;
					string sessionId = UserSession.GetSession(SessionType.ActiveSession);

					// Free mode needs the product flag, a signed-in user and an active session;
					// only then is the business layer asked whether access is allowed.
					if (!productSettings.FreeModeIsAvailable || string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(sessionId))
					{
						return false;
					}

					// One of these two returns is always taken because the outer branch matched
					// one of the two keys.
					if (key == SiteMapNodeKey.FreeMode.ToString())
						return BpFreeMode.Instance.CanAccessFreeMode(new SelvivikId(userId), new SelvivikId(sessionId));
					else if (key == SiteMapNodeKey.FreeModeSynthesis.ToString())
						return BpFreeMode.Instance.CanAccessSynthesis(new SelvivikId(userId), new SelvivikId(sessionId));
			}
			// Guided Mode
            else if (key == SiteMapNodeKey.GuidedMode.ToString() && !productSettings.GuidedModeIsAvailable)
            {
                return false;
            }
			else if (key == SiteMapNodeKey.GuidedModeSynthesis.ToString())
			{
				string userId = UserContext.UserId;
				string sessionId = UserSession.GetSession(SessionType.ActiveSession);

				// Synthesis needs the same preconditions as free mode before the business layer
				// check.
				if (!productSettings.GuidedModeIsAvailable || string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(sessionId))
				{
					return false;
				}

				return BpGuidedMode.Instance.CanAccessGuidedModeSynthesis(new SelvivikId(userId), new SelvivikId(sessionId));
			}
			// Reference Materials
			else if (key == SiteMapNodeKey.Conjugation.ToString() && !productSettings.ShowLibraryConjugatedVerbs)
            {
                return false;
            }
			else if (key == SiteMapNodeKey.Civilization.ToString() && !productSettings.ShowLibraryCulture)
			{
				return false;
			}
			else if (key == SiteMapNodeKey.Glossary.ToString() && !productSettings.ShowLibraryGlossary)
			{
				return false;
			}
			else if (key == SiteMapNodeKey.GrammarExplanations.ToString() && !productSettings.ShowLibraryGrammar)
            {
                return false;
            }
			else if (key == SiteMapNodeKey.Atlas.ToString() && !productSettings.ShowLibraryMaps)
            {
                return false;
            }
			// Testing
			else if (key == SiteMapNodeKey.ProgressTest.ToString() && !productSettings.ShowProgressionTest)
			{
				return false;
			}
			else if (key == SiteMapNodeKey.CertificationTest.ToString() && !productSettings.ShowProficiencyTest)
            {
                return false;
            }
			// Support
			else if (key == SiteMapNodeKey.AllTime.ToString() && !productSettings.ShowLiveSupport)
			{
				return false;
			}
			else if (key == SiteMapNodeKey.OnlineFaq.ToString() && !productSettings.ShowOnlineFaqs)
			{
				return false;
			}
			else if (key == SiteMapNodeKey.RecuperationKey.ToString() && !productSettings.ShowOnlineRegistration)
            {
                return false;
            }
			// Advanced
			else if (key == SiteMapNodeKey.OnlineStore.ToString() && !productSettings.ShowOnlineStore)
            {
                return false;
            }
			else if (key == SiteMapNodeKey.EditorSite.ToString() && !productSettings.ShowInternetSite)
            {
                return false;
            }
			else if (key == SiteMapNodeKey.CheckForUpdates.ToString() && !productSettings.ShowUpdateSite)
            {
                return false;
            }

			return true;
		}
		#endregion
	}
}
