namespace Selvivik.TellMeMore.DataAccess.Users
{
    /// <summary>
    /// Static class to access a concrete implementation of IDaSolutionAdministrator.
    /// </summary>
    public static class DaSolutionAdministratorFactory
    {
        /// <summary>
        /// Gets the requested DA.
        /// </summary>
        /// <returns>A DA</returns>
        public static IDaSolutionAdministrator CreateFactory()
        {
            // The parameterless constructor is used here, so the returned object has no
            // transaction of its own.
            return new DaSolutionAdministrator();
        }

        /// <summary>
        /// Gets the requested DA.
        /// </summary>
        /// <returns>A DA</returns>
        public static IDaSolutionAdministrator CreateFactory(bool needTransaction)
        {
            // When needTransaction is true, the returned object works inside its own transaction.
            return new DaSolutionAdministrator(needTransaction);
        }
        /// <summary>
        /// Gets the requested DA.
        /// </summary>
        /// <returns>A DA</returns>
        public static IDaSolutionAdministrator CreateFactory(System.Data.Common.DbTransaction reusableTransaction)
        {
            // The returned object joins the caller's transaction, so the caller is the one who
            // commits or rolls it back.
            return new DaSolutionAdministrator(reusableTransaction);
        }
    }
}
