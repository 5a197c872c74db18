namespace Selvivik.TellMeMore.DataAccess.Users
{
    /// <summary>
    /// Static class to access a concrete implementation of IDaSolutionAdministratorUserAccountView.
    /// </summary>
    public static class DaSolutionAdministratorUserAccountViewFactory
    {
        /// <summary>
        /// Gets the requested DA.
        /// </summary>
        /// <returns>A DA</returns>
        public static IDaSolutionAdministratorUserAccountView CreateFactory()
        {
            // The parameterless constructor is used here, so the returned object has no
            // transaction of its own.
            return new DaSolutionAdministratorUserAccountView();
        }

        /// <summary>
        /// Gets the requested DA.
        /// </summary>
        /// <returns>A DA</returns>
        public static IDaSolutionAdministratorUserAccountView CreateFactory(bool needTransaction)
        {
            // When needTransaction is true, the returned object works inside its own transaction.
            return new DaSolutionAdministratorUserAccountView(needTransaction);
        }

        /// <summary>
        /// Gets the requested DA.
        /// </summary>
        /// <returns>A DA</returns>
        public static IDaSolutionAdministratorUserAccountView CreateFactory(System.Data.Common.DbTransaction reusableTransaction)
        {
            // The returned object joins the caller's transaction, so the caller is the one who
            // commits or rolls it back.
            return new DaSolutionAdministratorUserAccountView(reusableTransaction);
        }
    }
}
