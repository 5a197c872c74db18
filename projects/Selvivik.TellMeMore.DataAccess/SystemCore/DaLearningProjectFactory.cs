using System.Data.Common;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Every overload returns a new DaLearningProject with no caching, so each call gives the
    /// caller a separate data-access object; the overload picked decides only how that object gets
    /// its connection.
    /// </summary>
    public static class DaLearningProjectFactory
    {
        /// <summary>
        /// Factory with standard Daw database connection.
        /// </summary>
        public static IDaLearningProject CreateFactory()
        {
            return new DaLearningProject();
        }
        /// <summary>
        /// Factory with a standard connection that may be an independ connection or
        /// member of a transaction wrapped by a DataAccssProject.
        /// Use this factory within a DataAccessProject transaction to share connection
        /// with other DataAccessClasses (as well as inside non-DataAccess visual entities).
        /// </summary>
        public static IDaLearningProject CreateFactory(bool needTransaction)
        {
            // The flag is passed straight through; whether a transaction is opened is decided
            // inside DaLearningProject.
            return new DaLearningProject(needTransaction);
        }
        /// <summary>
        /// Factory with a custom connection passed in as a parameter.
        /// Use this factory within a DataAccessProject transaction to share connection
        /// with other DataAccessClasses (as well as inside non-DataAccess visual entities).
        /// </summary>
        /// <param name="reusableTransaction">Connection taken from another component or DataAccessProject transaction.</param>
        public static IDaLearningProject CreateFactory(DbTransaction reusableTransaction)
        {
            // The transaction is handed to the new object unchanged, so work done through it joins
            // that transaction and shares its connection.
            return new DaLearningProject(reusableTransaction);
        }
    }
}
