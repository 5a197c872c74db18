/*
 * Reads and toggles rows of the p_languages table as InterfaceLanguage objects, using a connection
 * obtained from the DaTool base class. Each database method opens a connection, runs one or more
 * commands built from the query helpers, maps any result rows through the ExecuteMapping
 * overloads, and closes the connection in finally whatever the outcome. The data-access exception
 * types pass through unchanged, while any other exception is wrapped in a DataAccessException that
 * carries the cause. EnableLanguages depends on its disable statement running before the
 * per-language updates on the same connection. The default language id is read from app settings,
 * not from the database.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.ObjectModel;
using System.Configuration;

using Selvivik.Log;
using Selvivik.Types;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
	/// <summary>
	/// Concrete class for IDaInterfaceLanguage
	/// </summary>
	internal sealed class DaInterfaceLanguage : DaTool, IDaInterfaceLanguage
	{
		#region Queries
		/// <summary>
		/// SELECT_ALL returns only enabled rows, so SelectAll reflects the last EnableLanguages
		/// call. SELECT ignores the flag, so LoadById still finds a disabled language.
		/// </summary>
		private const string SELECT_ALL			= "SELECT * FROM p_languages WHERE enable = 1";
		private const string SELECT				= "SELECT * FROM p_languages WHERE languageID = @languageID";
		/// <summary>
		/// There is no WHERE clause, so this clears the enable flag on every row of the table.
		/// </summary>
		private const string DISABLE_LANGUAGES	= "UPDATE p_languages SET enable = 0";
		private const string ENABLE_LANGUAGE	= "UPDATE p_languages SET enable = 1 WHERE languageID = @languageID";

		private static string SelectAllQuery()
		{
			return SELECT_ALL;
		}

		private static string SelectQuery()
		{
			return SELECT;
		}

		private static string DisableLanguagesQuery()
		{
			return DISABLE_LANGUAGES;
		}

		private static string EnableLanguageQuery()
		{
			return ENABLE_LANGUAGE;
		}
		#endregion

		#region IDaDataReader<InterfaceLanguage> Members
		/// <summary>
		/// Loads an InterfaceLanguage by its Id
		/// </summary>
		/// <param name="languageId">InterfaceLanguage Id</param>
		/// <returns>InterfaceLanguage requested</returns>
		InterfaceLanguage IDaDataReader<InterfaceLanguage>.LoadById(SelvivikId languageId)
		{
			LogDAFactory.Current.Debug("Entering DaInterfaceLanguage.LoadById");
			DbConnection cnx = null;

			try
			{
				cnx = SelectAndOpenConnection();

				using (DbCommand cmd = DefineQuery(cnx, SelectQuery()))
				{
					// The id is bound as its ToString form with DbType.String.
					cmd.Parameters.Add(DaTool.BuildSqlParameter("languageID", DbType.String, languageId.ToString()));

					LogDAFactory.Current.Debug("Executing the SelectQuery");
					// A null row is treated as no match and becomes a
					// DataAccessRecordNotFoundException below, so LoadById never returns null.
					DataRow dr = ExecuteDataRow(cmd);

					if (dr != null)
						return ExecuteMapping(dr);

					throw new DataAccessRecordNotFoundException("Cannot get the language corresponding to : " + languageId.ToString());
				}
			}
			catch (DataAccessRecordNotFoundException)
			{
				// The specific data-access exception types are rethrown as they are, so callers
				// can tell a missing record from a connection or transaction failure. Only other
				// exceptions reach the wrapping catch at the end.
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
			catch (Exception ex)
			{
				throw new DataAccessException("Cannot get the language corresponding to : " + languageId.ToString(), ex);
			}
			finally
			{
				// This runs on every path, including the early return, so the connection is closed
				// after the mapped object has been built.
				CloseDBConnection(cnx);
				LogDAFactory.Current.Debug("Ending DaInterfaceLanguage.LoadById");
			}
		}

		Collection<InterfaceLanguage> IDaDataReader<InterfaceLanguage>.SelectAll()
		{
			LogDAFactory.Current.Debug("Entering DaInterfaceLanguage.SelectAll");
			DbConnection cnx = null;

			try
			{
				cnx = SelectAndOpenConnection();

				using (DbCommand cmd = DefineQuery(cnx, SelectAllQuery()))
				{
					LogDAFactory.Current.Debug("Executing the SelectAllQuery");
					DataView dv = ExecuteDataView(cmd);

					// An empty result gives an empty collection, not null.
					return ExecuteMapping(dv);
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
				throw new DataAccessException("Error while retreiving a list of languages", e);
			}
			finally
			{
				CloseDBConnection(cnx);
				LogDAFactory.Current.Debug("Ending DaInterfaceLanguage.SelectAll");
			}
		}
		#endregion

		#region IDaInterfaceLanguage Members
		void IDaInterfaceLanguage.EnableLanguages(Collection<string> languages)
		{
			LogDAFactory.Current.Debug("Entering DaInterfaceLanguage.EnableLanguages");
			DbConnection cnx = null;

			try
			{
				// One connection serves the disable statement and every enable statement that
				// follows.
				cnx = SelectAndOpenConnection();

				#region Disable all languages
				using (DbCommand cmd = DefineQuery(cnx, DisableLanguagesQuery()))
				{
					// The row count is not checked here, so a table with zero rows is accepted.
					ExecuteNonQuery(cmd);
				}
				#endregion

				#region Enable specified languages
				// A null or empty list leaves every language disabled after the call.
				if (languages != null && languages.Count > 0)
				{
					for (int i = 0; i < languages.Count; i++)
					{
						using (DbCommand cmd = DefineQuery(cnx, EnableLanguageQuery()))
						{
							cmd.Parameters.Add(DaTool.BuildSqlParameter("languageID", DbType.String, languages[i]));

							// Exactly one row must be updated. For example, with a list of fr_FR
							// and an id that matches no row, the second update returns 0 and the
							// exception stops the loop after the disable and the first update have
							// already run.
							if (ExecuteNonQuery(cmd) != 1)
								throw new DataAccessException("Unable to activate language " + languages[i] + " in the Database. This language is not handled in the database.");
						}
					}
				}
				#endregion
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
				throw new DataAccessException("Error enabling languages during Product generation", e);
			}
			finally
			{
				CloseDBConnection(cnx);
				LogDAFactory.Current.Debug("Ending DaInterfaceLanguage.EnableLanguages");
			}
		}


		/// <summary>
		/// Reads the application default interface language from app.config
		/// </summary>
		/// <returns>LanguageID format: ISO_Culture_Name + _ + ISO_Country_Name. ex: fr_FR</returns>
		SelvivikId IDaInterfaceLanguage.ApplicationDefaultInterfaceLanguageId()
		{
			// Read language from app.config
			return new SelvivikId(ConfigurationManager.AppSettings["DefaultInterfaceLanguage"]);
		}
		#endregion

		#region Mapping
		private static InterfaceLanguage ExecuteMapping(DataRow dr)
		{
			// A null row maps to null instead of throwing.
			if (dr != null)
			{
				LogDAFactory.Current.Debug("Entering DaInterfaceLanguage.ExecuteMapping(DataRow)");
				InterfaceLanguage myObject = null;

				try
				{
					// Both columns are read by name and converted with ToString, so a DBNull value
					// becomes an empty string rather than failing.
					myObject = new InterfaceLanguage(dr["languageID"].ToString(), dr["resourceID"].ToString());
				}
				catch (Exception e)
				{
					throw new DataAccessException("Error while mapping values between DAL and Business Layer for InterfaceLanguage Object.", e);
				}
				LogDAFactory.Current.Debug("Ending DaInterfaceLanguage.ExecuteMapping(DataRow)");
				return myObject;
			}
			return null;
		}


		private static Collection<InterfaceLanguage> ExecuteMapping(DataView dv)
		{
			LogDAFactory.Current.Debug("Entering DaInterfaceLanguage.ExecuteMapping(DataView)");
			Collection<InterfaceLanguage> collection = new Collection<InterfaceLanguage>();

			try
			{
				// The loop walks dv.Table.Rows, not the view's own rows, so any filter or sort set
				// on the view has no effect.
				if (dv != null && dv.Table != null && dv.Table.Rows != null)
				{
					foreach (DataRow dr in dv.Table.Rows)
						collection.Add(ExecuteMapping(dr));
				}
			}
			catch (DataAccessException)
			{
				// Only DataAccessException is caught and rethrown here. Other exceptions leave
				// this method unwrapped and are wrapped by the calling method's general catch.
				throw;
			}
			LogDAFactory.Current.Debug("Ending DaInterfaceLanguage.ExecuteMapping(DataView)");
			return collection;
		}
		#endregion


		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="needTransaction">True/False</param>
		public DaInterfaceLanguage(bool needTransaction)
			: base(needTransaction)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="reusableTransaction">reusableTransaction</param>
		public DaInterfaceLanguage(DbTransaction reusableTransaction)
			: base(reusableTransaction)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public DaInterfaceLanguage()
		{
		}
	}
}
