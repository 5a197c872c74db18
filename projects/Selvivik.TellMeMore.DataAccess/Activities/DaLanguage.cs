using System.Collections.Generic;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.DataAccess.Core;
using Selvivik.TellMeMore.DataAccess.Core.Exceptions;
using Selvivik.Types;


namespace Selvivik.TellMeMore.DataAccess.Activities
{
    /// <summary>
    /// Activities DA factory
    /// <para>Creation date : 07/04/2008</para>
    /// </summary>
    public static class DaLanguageFactory
    {

        /// <summary>
        /// Generic create functions
        /// </summary>
        /// <returns>an initialized factory</returns>
        public static IDaLanguage CreateFactory()
        {
            // The factory overloads map one-to-one onto the DaLanguage constructors, so whatever
            // transaction handling DaTool gives each constructor applies unchanged here.
            return new DaLanguage();
        }

        /// <summary>
        /// Generic create functions
        /// </summary>
        /// <param name="needTransaction">bool, true if the transaction has to be managed, false otherwise</param>
        /// <returns>an initialized factory</returns>
        public static IDaLanguage CreateFactory(bool needTransaction)
        {
            return new DaLanguage(needTransaction);
        }

        /// <summary>
        /// Generic create functions
        /// </summary>
        /// <param name="reusableTransaction">DbTransaction, the transaction to use in input</param>
        /// <returns>an initialized factory</returns>
        public static IDaLanguage CreateFactory(System.Data.Common.DbTransaction reusableTransaction)
        {
            // The caller owns the transaction passed in; this instance only reuses it through the
            // DaTool base.
            return new DaLanguage(reusableTransaction);
        }
    }

    /// <summary>
    /// Language Exm Training DA
    /// </summary>
    public sealed class DaLanguage : DaTool, IDaLanguage
    {
        #region IDaDataReader Members

        /// <summary>
        /// Explicit implementation, so this is only reachable through the IDaDataReader interface;
        /// every call throws a DataAccessException instead of returning data.
        /// </summary>
        Dictionary<string, Collection<string>> IDaDataReader<Dictionary<string, Collection<string>>>.LoadById(SelvivikId objectId)
        {
            throw new DataAccessException("Method not yet implemented");
        }

        /// <summary>
        /// Like LoadById, this always throws a DataAccessException, so callers get no empty
        /// collection to fall back on.
        /// </summary>
        Collection<Dictionary<string, Collection<string>>> IDaDataReader<Dictionary<string, Collection<string>>>.SelectAll()
        {
            throw new DataAccessException("Method not yet implemented");
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="needTransaction">bool, true if the transaction has to be managed, false otherwise</param>
        public DaLanguage(bool needTransaction)
            : base(needTransaction)
        {
            
        }

        /// <summary>
        /// Constructor
        /// <param name="reusableTransaction">DBTransaction, the transaction to use in input</param>
        /// </summary>
        public DaLanguage(System.Data.Common.DbTransaction reusableTransaction)
            : base(reusableTransaction)
        {
            
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public DaLanguage()
            : base()
        {
        }

        #endregion
    }
}
