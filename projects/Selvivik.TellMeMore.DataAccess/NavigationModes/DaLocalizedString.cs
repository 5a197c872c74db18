/*
 * Reads and writes localized texts stored as rows of p_localized_strings, where one string id
 * groups one or more entries and each entry maps language ids to text. Reads check the cache
 * first; on a miss the rows are loaded in localized_order, grouped by ExecuteMapping into one
 * dictionary per order value, and stored in the cache. They are then copied into the caller's
 * collection, optionally filtered to the required languages. Writes give a collection of
 * dictionaries one new GUID id and insert one row per language, with each dictionary's position as
 * its order. The generic reader and access members inherited from the base interfaces all throw,
 * so callers use FillInLocalizedString and AddLocalizedText.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using Selvivik.Log;
using Selvivik.TellMeMore.Cache;
using Selvivik.TellMeMore.Cache.Exceptions;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.TellMeMore.DataAccess.Resources;
using static Selvivik.TellMeMore.Paths;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using System.Globalization;
using Manager = Selvivik.TellMeMore.Cache.Manager;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes
{
	/// <summary>
	/// Manage the access (Add, Get the content) to the localized strings
	/// </summary>
	public sealed class DaLocalizedString : DaTool, IDaLocalizedString
	{
		#region const

		/// <summary>
		/// The ascending ORDER BY matters: ExecuteMapping starts a new dictionary whenever
		/// localized_order changes, so rows of one order value must be adjacent.
		/// </summary>
		private const string SELECT_ANY_LANG = "SELECT string_value, languageID, localized_order FROM p_localized_strings WHERE localized_stringID = @id ORDER BY localized_order ASC";

		/// <summary>
		/// Run once per language of each dictionary, so one call of AddLocalizedTextDictionaries
		/// can issue many inserts sharing one localized_stringID.
		/// </summary>
		private const string INSERT = "INSERT INTO p_localized_strings(localized_stringID, localized_order, languageID, string_value) VALUES (@localized_stringID, @localized_order, @languageID, @string_value)";

		#endregion

		#region QUERIES

		private static string SelectAnyLanguageQuery()
		{
			return SELECT_ANY_LANG;
		}

		private static string InsertQuery()
		{
			return INSERT;
		}

		#endregion

		#region NOT IMPLEMENTED METHOD

		/// <summary>
		/// These generic interface members are implemented explicitly and only throw
		/// DataAccessException; reading goes through FillInLocalizedString and writing through
		/// AddLocalizedText, which returns the generated id.
		/// </summary>
		LocalizedTextDictionary IDaDataReader<LocalizedTextDictionary>.LoadById(SelvivikId objectId)
		{
			throw new DataAccessException("Method not implemented");
		}

		Collection<LocalizedTextDictionary> IDaDataReader<LocalizedTextDictionary>.SelectAll()
		{
			throw new DataAccessException("Method not implemented");
		}

		void IDaDataAccess<LocalizedTextDictionary>.Add(LocalizedTextDictionary localizedDictionary)
		{
			throw new DataAccessException("Method not implemented. Please use the AddLocalizedText method returning an SelvivikId");
		}


		void IDaDataAccess<LocalizedTextDictionary>.Add(Collection<LocalizedTextDictionary> localizedDictionaryCollection)
		{
			throw new DataAccessException("Method not implemented. Please use the AddLocalizedText method returning an SelvivikId");
		}

		void IDaDataAccess<LocalizedTextDictionary>.Change(LocalizedTextDictionary localizedDictionary)
		{
			throw new DataAccessException("Method not implemented");
		}

		void IDaDataAccess<LocalizedTextDictionary>.Delete(SelvivikId localizedStringId)
		{
			throw new DataAccessException("Method not implemented");
		}

		#endregion

		#region IDaLocalizedString Members

		/// <summary>
		/// Each FillInLocalizedString overload does nothing when the id is null or renders as an
		/// empty string, leaving the target untouched.
		/// </summary>
		void IDaLocalizedString.FillInLocalizedString(Collection<LocalizedTextDictionary> localizedStrings, SelvivikId localizedStringId, Collection<string> requiredLanguages)
		{
			if (localizedStringId != null && !string.IsNullOrEmpty(localizedStringId.ToString()))
			{
				GetLocalizedStringCollection(localizedStrings, localizedStringId, requiredLanguages);
			}
		}

		/// <summary>
		/// Passing null as the language list makes GetLocalizedStringCollection copy every language
		/// of every entry.
		/// </summary>
		void IDaLocalizedString.FillInLocalizedString(Collection<LocalizedTextDictionary> localizedStrings, SelvivikId localizedStringId)
		{
			if (localizedStringId != null && !string.IsNullOrEmpty(localizedStringId.ToString()))
			{
				GetLocalizedStringCollection(localizedStrings, localizedStringId, null);
			}
		}

		/// <summary>
		/// The single-dictionary overloads go through GetLocalizedStrings, which keeps only the
		/// first entry found for the id.
		/// </summary>
		void IDaLocalizedString.FillInLocalizedString(LocalizedTextDictionary localizedString, SelvivikId localizedStringId, Collection<string> requiredLanguages)
		{
			if (localizedStringId != null && !string.IsNullOrEmpty(localizedStringId.ToString()))
			{
				GetLocalizedStrings(localizedString, localizedStringId, requiredLanguages);
			}
		}

		void IDaLocalizedString.FillInLocalizedString(LocalizedTextDictionary localizedString, SelvivikId localizedStringId)
		{
			if (localizedStringId != null && !string.IsNullOrEmpty(localizedStringId.ToString()))
			{
				GetLocalizedStrings(localizedString, localizedStringId, null);
			}
		}
		
		SelvivikId IDaLocalizedString.AddLocalizedText(LocalizedTextDictionary localizedTextDictionary)
		{
			// Wrapping the dictionary in a one-element collection gives it localized_order 0 when
			// inserted.
			Collection<LocalizedTextDictionary> localizedTextDictionaryCollection = new Collection<LocalizedTextDictionary>();
			localizedTextDictionaryCollection.Add(localizedTextDictionary);

			try
			{
				return AddLocalizedTextDictionaries(localizedTextDictionaryCollection);
			}
			catch (DataAccessTransactionException)
			{
				throw;
			}
			catch (DataAccessConnectionException)
			{
				throw;
			}
			catch (DataAccessException)
			{
				throw;
			}
			catch (Exception e)
			{
				// Data access exceptions pass through unchanged; anything else is wrapped so
				// callers only see DataAccessException types.
				throw new DataAccessException("Unexpected Error in IDaLocalizedString.AddLocalizedText", e);
			}
		}


		/// <summary>
		/// Returns null without touching the database when the collection is null, empty, or holds
		/// any empty dictionary.
		/// </summary>
		SelvivikId IDaLocalizedString.AddLocalizedText(Collection<LocalizedTextDictionary> localizedTextDictionaryCollection)
		{
			try
			{
				return AddLocalizedTextDictionaries(localizedTextDictionaryCollection);
			}
			catch (DataAccessTransactionException)
			{
				throw;
			}
			catch (DataAccessConnectionException)
			{
				throw;
			}
			catch (DataAccessException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new DataAccessException("Unexpected Error in IDaLocalizedString.AddLocalizedText", e);
			}
		}
		
		/// <summary>
		/// Fills the caller's dictionary from the first entry only; extra entries are reported as a
		/// warning, not an error.
		/// </summary>
		private void GetLocalizedStrings(LocalizedTextDictionary localizedString, SelvivikId localizedStringId, Collection<string> requiredLanguages)
		{
			Collection<LocalizedTextDictionary> localizedStrings = new Collection<LocalizedTextDictionary>();

			try
			{
				// Get localized strings
				GetLocalizedStringCollection(localizedStrings, localizedStringId, requiredLanguages);

				if (localizedStrings != null)
				{
					if (localizedStrings.Count > 0)
					{
						if (localizedString == null)
						{
							localizedString = new LocalizedTextDictionary();
						}
						// Keys are added, not overwritten, so a language already present in
						// localizedString makes Add throw, and that is wrapped as "Error in
						// GetLocalizedStrings".
						foreach (string key in localizedStrings[0].Keys)
						{
							localizedString.Add(key, localizedStrings[0][key]);
						}


						if (localizedStrings.Count > 1)
						{
							LogDAFactory.Current.Warning("While retrieving localizedStringId " + localizedStringId.ToString() + " " + localizedStrings.Count.ToString(CultureInfo.InvariantCulture) + " had be found but only 1 requested by the business Layer.");
						}
					}
				}
			}
			catch (DataAccessRecordNotFoundException)
			{
				throw;
			}
			catch (DataAccessTransactionException)
			{
				throw;
			}
			catch (DataAccessConnectionException)
			{
				throw;
			}
			catch (DataAccessException)
			{
				throw;
			}
			catch (CacheException ce)
			{
				throw new DataAccessException("Error while accessing to the Cache in the Data Access Layer. " + ce.Message, ce);
			}
			catch (Exception e)
			{
				throw new DataAccessException("Error in GetLocalizedStrings", e);
			}
		}

		/// <summary>
		/// The cache lookup receives requiredLanguages, but on a miss the database result holds all
		/// languages; the filter further down is applied in both cases.
		/// </summary>
		private void GetLocalizedStringCollection(Collection<LocalizedTextDictionary> localizedStrings, SelvivikId localizedStringId, Collection<string> requiredLanguages)
		{

			DbConnection con = null;
			try
			{
				LogDAFactory.Current.Debug("need to find " + localizedStringId.ToString() + " in Cache.");
				LanguagesCollection languagesCollection = Manager.LocalizedStrings.GetLocalizedString(localizedStringId, requiredLanguages);

				if (languagesCollection == null)
				{
					LogDAFactory.Current.Debug("LocalizedStringId " + localizedStringId.ToString() + " is not in the Cache.");
					// A connection is opened only on a cache miss, so con stays null on a hit when
					// the finally block runs.
					con = base.SelectAndOpenConnection();

					using (DbCommand com = DefineQuery(con, SelectAnyLanguageQuery()))
					{
						com.Parameters.Add(BuildSqlParameter("id", DbType.String, localizedStringId.ToString()));
						LogDAFactory.Current.Debug("Start Select to get localizedStringId info for " + localizedStringId.ToString());
						DataView dv = ExecuteDataView(com);

						// A duplicate language within one order value makes Dictionary.Add throw
						// inside ExecuteMapping; that exception reaches the general catch here and
						// becomes a DataAccessException.
						languagesCollection = ExecuteMapping(dv);
					}

					if (languagesCollection != null && languagesCollection.Count > 0)
					{
						// The whole unfiltered collection is cached, and a failed cache insert is
						// treated as an error, not ignored.
						if (!Manager.LocalizedStrings.AddLocalizedString(localizedStringId, languagesCollection))
						{
							throw new DataAccessException("Unable to add the localizedStringId " + localizedStringId + " to the Cache");
						}
					}
					else
					{
						throw new DataAccessException("Unable to build a dictionary of languages with the localizedStringId " + localizedStringId.ToString() + " to the Cache.");
					}
					
				}
				else
				{
					LogDAFactory.Current.Debug("localizedStringId " + localizedStringId.ToString() + " is in Cache.");
				}

				if (languagesCollection != null && languagesCollection.Count > 0)
				{

					LogDAFactory.Current.Debug("localizedStringId " + localizedStringId.ToString() + " is retrieved.");

					if (localizedStrings == null)
					{
						localizedStrings = new Collection<LocalizedTextDictionary>();
					}

					LocalizedTextDictionary translation = null;

					if (requiredLanguages == null)
					{
						//info: Fill in the Collection LocalizedStrings whith LocalizedTextDictionary
						for (int j = 0; j < languagesCollection.Count; j++)
						{
							translation = new LocalizedTextDictionary();

							foreach (KeyValuePair<string, string> keyValue in languagesCollection[j])
							{
								translation.Add(keyValue.Key, keyValue.Value);
							}
							localizedStrings.Add(translation);
						}
					}
					else
					{
						// For each entry only languages present in both the entry and
						// requiredLanguages are copied, so an entry can yield an empty dictionary;
						// with languages {en,fr} and required {fr,de}, only fr is kept.
						for (int j = 0; j < languagesCollection.Count; j++)
						{
							translation = new LocalizedTextDictionary();
							for (int i = 0; i < requiredLanguages.Count; i++)
							{
								if (languagesCollection[j].ContainsKey(requiredLanguages[i]))
								{
									translation.Add(requiredLanguages[i], languagesCollection[j][requiredLanguages[i]]);
								}
							}
							localizedStrings.Add(translation);
						}
					}

					LogDAFactory.Current.Debug("localizedStringId " + localizedStringId.ToString() + " Content is built.");

				}
				else
				{
					throw new DataAccessException("Unable to build a dictionary of languages with the localizedStringId " + localizedStringId.ToString() + " to the Cache after its creation.");
				}

			}
			catch (DataAccessRecordNotFoundException)
			{
				throw;
			}
			catch (DataAccessTransactionException)
			{
				throw;
			}
			catch (DataAccessConnectionException)
			{
				throw;
			}
			catch (DataAccessException)
			{
				throw;
			}
			catch (CacheException ce)
			{
				// Cache errors are rewrapped with their message prepended, so callers handle one
				// exception family.
				throw new DataAccessException("Error while accessing to the Cache in the Data Access Layer. " + ce.Message, ce);
			}
			catch (Exception e)
			{
				throw new DataAccessException("Error in GetLocalizedStrings", e);
			}
			finally
			{
				LogDAFactory.Current.Debug("End of GetLocalizedStrings for " + localizedStringId.ToString());

				base.CloseDBConnection(con);
			}
		}

		/// <summary>
		/// All dictionaries share one new GUID; for {en,fr} then {en} the rows are (id,0,en),
		/// (id,0,fr), (id,1,en).
		/// </summary>
		private SelvivikId AddLocalizedTextDictionaries(Collection<LocalizedTextDictionary> localizedTextDictionaryCollection)
		{
			if (localizedTextDictionaryCollection == null || localizedTextDictionaryCollection.Count == 0) { return null; }
			foreach (LocalizedTextDictionary dico in localizedTextDictionaryCollection)
			{
				// One empty dictionary aborts the whole add with null before any id is made or any
				// row inserted.
				if (dico.Count == 0) { return null; }

			}
			SelvivikId generatedId = new SelvivikId(Guid.NewGuid().ToString());

			DbConnection con = null;
			try
			{
				LogDAFactory.Current.Debug("Starting of IAddLocalizedTextDictionaries");
				con = base.SelectAndOpenConnection();
				if (localizedTextDictionaryCollection != null && localizedTextDictionaryCollection.Count > 0)
				{
					// Starts at -1 because it is incremented before use, making the first
					// dictionary's order 0.
					Int32 i = -1;
					foreach (LocalizedTextDictionary dico in localizedTextDictionaryCollection)
					{
						i++;
						foreach (KeyValuePair<string, string> keyValue in dico)
						{
							using (DbCommand com = DefineQuery(con, InsertQuery()))
							{
								com.Parameters.Add(BuildSqlParameter("localized_stringID", DbType.String, generatedId.ToString()));
								com.Parameters.Add(BuildSqlParameter("localized_order", DbType.Int16, i));
								com.Parameters.Add(BuildSqlParameter("languageID", DbType.String, keyValue.Key));
								com.Parameters.Add(BuildSqlParameter("string_value", DbType.String, keyValue.Value));
								LogDAFactory.Current.Debug("Execute Adding");
								// Each insert must report exactly one affected row; any other
								// count stops the loop with an exception naming the language,
								// value, item index and id.
								if (ExecuteNonQuery(com) != 1)
								{
									throw new DataAccessException("Error while adding a new localization String for language " + keyValue.Key + ", value " + keyValue.Value + " item " + i.ToString(CultureInfo.InvariantCulture) + " and generated ID " + generatedId.ToString());
								}
							}
						}
					}
				}
				else
				{
					throw new DataAccessException("The collection provided for AddLocalizedTextDictionaries is not or empty.");
				}
			}
			catch (DataAccessTransactionException)
			{
				throw;
			}
			catch (DataAccessConnectionException)
			{
				throw;
			}
			catch (DataAccessException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new DataAccessException("Unexpected Error in AddLocalizedTextDictionaries", e);
			}
			finally
			{
				LogDAFactory.Current.Debug("End of AddLocalizedTextDictionaries");
				base.CloseDBConnection(con);
			}

			return generatedId;
		}

		#endregion

		#region mapping

		/// <summary>
		/// Groups consecutive rows by localized_order: rows with orders 0,0,1 give [{en,fr},{en}];
		/// a dictionary is pushed each time the order differs from the previous row.
		/// </summary>
		private static LanguagesCollection ExecuteMapping(DataView dv)
		{
			LogDAFactory.Current.Debug("Starting Executing mapping for LanguageCollection");
			LanguagesCollection languageCollection = new LanguagesCollection();

			Dictionary<string, string> languages = null;
			
			try
			{
				if (dv != null && dv.Table != null && dv.Table.Rows != null)
				{
					Int32 loc = 0;
					Int16 locCurrent = 0;

					languages = new Dictionary<string, string>();

					foreach (DataRow dr in dv.Table.Rows)
					{
						locCurrent = 0;
						// Rows whose localized_order does not parse as Int16 are skipped entirely
						// and do not start a new group.
						if (NumberUtilities.TryParseInt16(dr["localized_order"].ToString(), false, out locCurrent))
						{
							if (loc != locCurrent)
							{
								languageCollection.Add(languages);
								languages = new Dictionary<string, string>();
							}
							languages.Add(dr["languageID"].ToString(), dr["string_value"].ToString());
							loc = locCurrent;
						}
					}
					if (languages != null)
					{
						// The dictionary being filled when the rows run out is added here, since
						// the loop only pushes on an order change.
						languageCollection.Add(languages);
					}
					LogDAFactory.Current.Debug("Ending Executing mapping for LanguageCollection.");
					if (languageCollection != null)
					{
						LogDAFactory.Current.Debug("Size of the Language Collection is " + languageCollection.Count);
					}

				}
				else
				{
					// Thrown when the view or its table is missing, as opposed to a table with
					// zero rows.
					throw new DataAccessException("Cannot find any localized string");				
				}
			}
			catch (DataAccessException)
			{
				throw;
			}
			return languageCollection;
		}

		#endregion

		#region constructor

		/// <summary>
		/// The transaction is handed to DaTool, which the connection helpers used above belong to.
		/// </summary>
		public DaLocalizedString(DbTransaction reusableTransaction) : base(reusableTransaction) { }
		public DaLocalizedString() { }

		#endregion

	}
}
