/*
 * Resolves localized strings through the cache manager and builds per-language fallback lists from
 * the database. A lookup by name checks the cache first; on a miss for a language that has never
 * been loaded, it deserializes that language's Global.xml, adds it to the cache and reads the
 * cache again. A lookup by id first maps the id to a name using an id cache, which is built once
 * from a shared global.xml, and then runs the lookup by name. Fallback lists come from the cache
 * or, when that is empty, from the p_languages_alternatives query, which is mapped into a
 * dictionary and stored in the cache. Failures are rethrown as DataAccessException, and the
 * factory creates a new instance with one of three transaction options.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using Selvivik.Log;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using static Selvivik.TellMeMore.Paths;
using Selvivik.TellMeMore.Resources.Types;
using Selvivik.Types;
using Manager = Selvivik.TellMeMore.Cache.Manager;

namespace Selvivik.TellMeMore.DataAccess.Resources {
	/// <summary>
	/// Data Access implementation for a resource
	/// </summary>
	public sealed class DaResource : DaTool, IDaResource {
		/// <summary>
		/// Customer key under which every resource set is cached; it is also the file-name stem in
		/// the per-language path.
		/// </summary>
		private const string CustomerName = "Global";
		private const string LanNumberFileName = "Global.xml";
        /// <summary>
        /// Ordering by languageID keeps each language's rows together, which
        /// ExecuteAlternativeMapping depends on; language_order keeps each fallback list in
        /// priority order.
        /// </summary>
        private const string SELECT = "SELECT * FROM p_languages_alternatives ORDER BY languageID, language_order";
        #region Public Static Methods
        private static string SelectQuery() {
            return SELECT;
        }

	    /// <summary>
		/// Loads resources
		/// </summary>
		/// <param name="filename">The file name to load.</param>
		/// <returns>A ResourceElementCollection object</returns>
		public static ResourceElementCollection LoadResources(string filename) {
			// Collapses doubled backslashes, so "site\\res" becomes "site\res" when the path
			// pieces both carried a separator.
			filename = filename.Replace("\\\\", "\\");
			ResourceElementCollection resourceCollection = null;
			FileStream fs = null;
			XmlSerializer resourceSerializer = null;
			TextReader resourcefilereader = null;
			try
			{
				// A missing file is not an error: the method returns null, and callers read null
				// as no resources for that file.
				if (File.Exists(filename))
				{
					fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
					resourceSerializer = new XmlSerializer(typeof (ResourceElementCollection));
					resourceCollection =
						(ResourceElementCollection)
						resourceSerializer.Deserialize(resourcefilereader = new StreamReader(fs));
				}
			}
			catch (Exception ex)
			{
				// Both I/O failures and XML deserialization failures end up here and carry the
				// file name in the message.
				throw (new DataAccessException(filename + " was not found or cannot deserialize.", ex));
			}
			finally
			{
				// Runs on success and on failure, so the reader and stream are released even when
				// Deserialize throws.
				resourceSerializer = null;
				if (resourcefilereader != null)
				{
					resourcefilereader.Close();
					resourcefilereader.Dispose();
				}
				resourcefilereader = null;
				if (fs != null)
					fs.Dispose();
				fs = null;
			}
			return resourceCollection;
		}

	    #endregion Public Static Methods

		#region IDaResource Members

	    [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
		string IDaResource.GetResource(string languageId, string resourceName) {
			string resource = null;
			try {
			    // An empty language gives a visible marker such as "#EMPTY_Title#" instead of an
			    // exception.
			    if (String.IsNullOrEmpty(languageId)) {
					LogDAFactory.Current.Warning("The language Id provided is null or empty !!!");
				    return "#EMPTY_" + resourceName + "#";
			    }
			    LogDAFactory.Current.Debug("Try to find string " + resourceName + " for language " + languageId);

			    // Verify if the application setting in the config file is ON or OFF (case insensitive)
			    if (ConfigurationManager.AppSettings["ResourceEnable"].StartsWith("f", StringComparison.InvariantCultureIgnoreCase)) {
			        LogDAFactory.Current.Debug("Resource is disabled");
			        return @"#" + languageId + "_" + resourceName + "#";
			    }

			    resource = Manager.Resource.GetResource(languageId, CustomerName, resourceName);
			    if (!String.IsNullOrEmpty(resource)) {
                    LogDAFactory.Current.Debug("Value is good : " + resourceName + " is " + resource);
				    return resource;
			    }
			    LogDAFactory.Current.Debug("Initial value in cache is empty !!!");
			    // If this language's set is already cached, a miss means the name isn't in it, so
			    // the empty value is returned without rereading the file.
			    if (
			        Manager.Resource.ResourceCacheExists(languageId, CustomerName)) {
			        return resource;
			    }

			    LogDAFactory.Current.Debug("The resource doesn't exists for language " + languageId + " and name " + resourceName);
			    string websitePath = Selvivik.TellMeMore.Paths.WebSite(true);
			    // With WebSite "C:\Site\", ResourcesPath "Resources\" and language "fr-FR", this
			    // gives "C:\Site\Resources\fr-FR\Global.xml"; the pieces are joined as they are,
			    // so the separators must come from the settings.
			    string filename = String.Format(CultureInfo.InvariantCulture, "{0}{1}{2}\\{3}.xml", websitePath, ConfigurationManager.AppSettings["ResourcesPath"], languageId, CustomerName);
                LogDAFactory.Current.Debug("reading " + filename);
                ResourceElementCollection resourceCollection = LoadResources(filename);

			    // Nothing is cached here, so a later call for this language tries the file again.
			    if (resourceCollection == null) {
			        LogDAFactory.Current.Debug("ResourceElementCollection is null or empty for language " + languageId + " and customer name Global");
			        return resource;
			    }

			    LogDAFactory.Current.Debug("adding the resources in the Cache");
			    // The whole collection is stored under the customer key; the result below is read
			    // back from the cache, not from the file.
			    Manager.Resource.AddResources(CustomerName, resourceCollection);

			    resource = Manager.Resource.GetResource(languageId, CustomerName, resourceName);
			} catch (CacheException exception) {
				throw new DataAccessException("Error while accessing to the Cache.", exception);
			} catch (Exception exception) {
				throw new DataAccessException("Error while executing IDaResource.GetResource", exception);
			}
			return resource;
		}

	    [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
		string IDaResource.GetResource(string languageId, int resourceId) {
            // Checked before the language test, so a disabled setting returns "#fr-FR_42#" even
            // when the language is empty.
            if (ConfigurationManager.AppSettings["ResourceEnable"].StartsWith("f", StringComparison.InvariantCultureIgnoreCase))
            {
                return @"#" + languageId + "_" + resourceId.ToString(CultureInfo.InvariantCulture) + "#";
            }
		    string resource = null;
		    string resourceName = null;
			try {
			    if (String.IsNullOrEmpty(languageId)) {
					LogDAFactory.Current.Warning("The language Id provided is null or empty !!!");
					return "#EMPTY_" + resourceName + "#";
				}

				resourceName = Manager.Resource.GetResourceName(resourceId);
				if (
				    String.IsNullOrEmpty(resourceName) && !Manager.Resource.ResourceIdsCacheExists()) {
					LogDAFactory.Current.Debug("The ResourceIds Cache needs to be built");
                    string websitePath = Selvivik.TellMeMore.Paths.WebSite(true);
                    // Ids come from one global.xml directly under ResourcesPath rather than from a
                    // language folder, so the id-to-name map is shared by all languages.
                    string filename = String.Format(CultureInfo.InvariantCulture, "{0}{1}global.xml", websitePath, ConfigurationManager.AppSettings["ResourcesPath"], languageId);
                    LogDAFactory.Current.Debug("reading " + filename);
                    ResourceElementCollection resourceCollection = LoadResources(filename);
					// If the file is absent, LoadResources returns null and reading Elements
					// throws; the general catch then turns that into a DataAccessException.
					Manager.Resource.AddResourceIds(resourceCollection.Elements);
					resourceName = Manager.Resource.GetResourceName(resourceId);
				}

				if (!String.IsNullOrEmpty(resourceName)) {
					// Explicit interface members can only be called through the interface, hence
					// the cast on this.
					resource = ((IDaResource)this).GetResource(languageId, resourceName);
				}
			} catch (CacheException exception) {
				throw new DataAccessException("Error while accessing to the Cache.", exception);
			} catch (Exception exception) {
				throw new DataAccessException("Error while executing IDaResource.GetResource from Id " + resourceId.ToString(CultureInfo.InvariantCulture) + " and language " + languageId, exception);
			}
		    return resource;
		}

		Collection<string> IDaResource.GetFallbackLanguages(string languageId) {
			Collection<string> fallLangList = null;
			try {
				fallLangList = Manager.Resource.GetFallbackLanguage(languageId);
				// The database is queried only when this language has no entry and the fallback
				// cache has never been filled.
				if (fallLangList == null && !Manager.Resource.FallbackLanguagesCacheExists()) {
					Dictionary<string, Collection<string>> fallbackLangs = ((IDaResource)this).GetAlternativeLanguages();
					Manager.Resource.AddFallbackLanguages(fallbackLangs);
					fallLangList = Manager.Resource.GetFallbackLanguage(languageId);
				}
			} catch (DataAccessTransactionException exception) {
				throw new DataAccessException("Transaction error.", exception);
			} catch (DataAccessConnectionException exception) {
				throw new DataAccessException("Connection error.", exception);
			} catch (DataAccessException) {
				throw;
			} catch (CacheException exception) {
				throw new DataAccessException("Error while accessing to the Cache.", exception);
			} catch (Exception ex) {
				throw new DataAccessException("Error while executing IDaResource.GetFallbackLanguages", ex);
			}
			return fallLangList;
		}

	    [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
		Dictionary<string, Collection<string>> IDaResource.GetAlternativeLanguages() {
			Dictionary<string, Collection<string>> alternativeLanguages = new Dictionary<string, Collection<string>>();

			LogDAFactory.Current.Debug("Entering IDaResource.GetAlternativeLanguages");
			DbConnection cxn = null;
			try {
				// The connection is opened before the cache check, so the finally block closes it
				// on both paths.
				cxn = base.SelectAndOpenConnection();
				if (!Manager.Resource.FallbackLanguagesCacheExists()) {
					DataView dv = null;
					using (DbCommand cmd = DefineQuery(cxn, SelectQuery())) {
						LogDAFactory.Current.Debug("Get the list of Alternative Languages");
						dv = base.ExecuteDataView(cmd);
						alternativeLanguages = ExecuteAlternativeMapping(dv);
						dv = null;
					}
				} else {
					// When the cache is already filled, the cached dictionary is returned and the
					// query is skipped.
					alternativeLanguages = Manager.Resource.GetFallbackLanguages();
				}
			} catch (DataAccessTransactionException) {
				throw;
			} catch (DataAccessConnectionException) {
				throw;
			} catch (DataAccessException) {
				throw;
			} catch (Exception ex) {
				throw new DataAccessException("Error while trying to build the list of alternative languages", ex);
			} finally {
				CloseDBConnection(cxn);
				LogDAFactory.Current.Debug("Ending IDaResource.GetAlternativeLanguages");
			}
			return alternativeLanguages;
		}

		#endregion

		#region IDaDataReader Members

		Dictionary<string, Collection<string>> IDaDataReader<Dictionary<string, Collection<string>>>.LoadById(SelvivikId objectId) {
			throw new DataAccessException("Method not implemented");
		}

		Collection<Dictionary<string, Collection<string>>> IDaDataReader<Dictionary<string, Collection<string>>>.SelectAll() {
			throw new DataAccessException("Method not implemented");
		}

		#endregion

		#region Private Static Methods
		private static Dictionary<string, Collection<string>> ExecuteAlternativeMapping(DataView dv) {
			Dictionary<string, Collection<string>> alternativeLanguages = new Dictionary<string, Collection<string>>();
			// Starting value that a real languageID won't equal, so the first row always opens a
			// new list.
			String previousLang = "00-00";
			try {
				if (dv != null && dv.Table != null && dv.Table.Rows != null) {
					foreach (DataRow thisRow in dv.Table.Rows) {
						String language = thisRow["languageID"].ToString();
						// Depends on rows grouped by language; if a language reappeared after
						// another one, Add would throw on the duplicate key, and the catch below
						// would wrap that.
						if (language != previousLang) {
							previousLang = language;
							alternativeLanguages.Add(previousLang, new Collection<string>());
						}
						// Rows (fr-FR, fr-CA), (fr-FR, en-US), (de-DE, en-US) give {"fr-FR":
						// [fr-CA, en-US], "de-DE": [en-US]}.
						String alternativeLanguageId = thisRow["alternative_languageId"].ToString();
						alternativeLanguages[previousLang].Add(alternativeLanguageId);
					}
				}
				// The empty-string key holds the default list en-US then en-GB and is added even
				// when dv is null.
				alternativeLanguages.Add(string.Empty, new Collection<string>());
				alternativeLanguages[string.Empty].Add("en-US");
				alternativeLanguages[string.Empty].Add("en-GB");
			} catch (DataAccessException) {
				throw;
			} catch (Exception ex) {
				throw new DataAccessException("Error while trying to execute the mapping of the list of alternative languages", ex);
			}
			return alternativeLanguages;
		}

		#endregion

		#region Constructors
		/// <summary>
		/// The transaction choice is handed to DaTool, which owns the connection and transaction
		/// handling.
		/// </summary>
		public DaResource(bool needTransaction)
			: base(needTransaction) {
		}

		public DaResource(DbTransaction reusableTransaction)
			: base(reusableTransaction) {
		}

		public DaResource() {
		}

		#endregion
	}

	/// <summary>
	/// Provides method(s) to deliver DAO objects
	/// </summary>
	/// <seealso cref="IDaResource"/>
	public static class DaResourceFactory {
		/// <summary>
		/// Creates the DAO factory.
		/// </summary>
		/// <returns></returns>
		public static IDaResource CreateFactory() {
			// Each call returns a new instance, so no connection or transaction state is shared
			// between callers.
			return new DaResource();
		}

		/// <summary>
		/// Creates the DAO factory.
		/// </summary>
		/// <param name="needTransaction">if set to <c>true</c> [need transaction].</param>
		/// <returns></returns>
		public static IDaResource CreateFactory(bool needTransaction) {
			return new DaResource(needTransaction);
		}

		/// <summary>
		/// Creates the DAO factory.
		/// </summary>
		/// <param name="reusableTransaction">The reusable transaction.</param>
		/// <returns></returns>
		public static IDaResource CreateFactory(DbTransaction reusableTransaction) {
			return new DaResource(reusableTransaction);
		}
	}
}
