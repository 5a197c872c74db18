#define CODE_ANALYSIS

using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Selvivik.Types;
using Selvivik.TellMeMore.DataAccess.Core.DataType;

namespace Selvivik.TellMeMore.DataAccess.Core
{
    /// <summary>
    /// This class Singleton is the one-stop shop for Database connection
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Used as a Singleton, needed by design")]
    internal class DaConnection
    {
        #region Private members

        /// <summary>
        /// Database connection string
        /// </summary>
        private string _databaseConnectionString;

        private SelvivikDatabaseType _dbType;

        private CultureInfo _culture;

        #endregion

        #region Public members
        #region Singleton
        /// <summary>
        /// All callers share one instance supplied by Singleton, so the connection string set here
        /// is seen everywhere.
        /// </summary>
        public static DaConnection Instance
        {
            get
            {
                return Singleton<DaConnection>.Instance;
            }
        }

        /// <summary>
        /// NotSet marks the database kind as not yet read, so DbType parses the setting lazily on
        /// first access.
        /// </summary>
        private DaConnection()
        {
            _dbType = SelvivikDatabaseType.NotSet;
        }
        #endregion

        /// <summary>
        /// The <see cref="DataType.SelvivikDatabaseType"/>
        /// </summary>
        public SelvivikDatabaseType DbType
        {
            get
            {
                // Parsed once and then cached; a later change to the DatabaseType setting is not
                // picked up. Enum.Parse throws if the setting is missing or names no member.
                if (_dbType == SelvivikDatabaseType.NotSet)
                {
                    _dbType = (SelvivikDatabaseType)System.Enum.Parse(
                        typeof(SelvivikDatabaseType),
                        DaConfiguration.DatabaseType);
                }
                return _dbType;
            }
        }

        /// <summary>
        /// Database connection string
        /// </summary>
        public string DatabaseConnectionString
        {
            get { return _databaseConnectionString; }
            set { _databaseConnectionString = value; }
        }

        /// <summary>
        /// Get the culture of the database, for instance en-US, fr-FR, etc.
        /// </summary>
        public CultureInfo Culture
        {
            // Built once from the DbServerCulture setting; a missing setting gives the invariant
            // culture.
            get
            {
                if (_culture == null)
                {
                    _culture = new CultureInfo(DaConfiguration.DatabaseCulture);
                }
                return _culture;
            }
        }

        #endregion
    }
}
