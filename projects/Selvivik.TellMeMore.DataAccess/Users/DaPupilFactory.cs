namespace Selvivik.TellMeMore.DataAccess.Users
{
    /// <summary>
    /// Static class to access a concrete implementation of IDaPupil.
    /// </summary>
    public static class DaPupilFactory
    {
        /// <summary>
        /// Gets the requested DA.
        /// </summary>
        /// <returns>A DA</returns>
        public static IDaPupil CreateFactory()
        {
            // The parameterless constructor is used here, so the returned object has no
            // transaction of its own.
            return new DaPupil();
        }

        /// <summary>
        /// Gets the requested DA.
        /// </summary>
        /// <returns>A DA</returns>
        public static IDaPupil CreateFactory(bool needTransaction)
        {
            // When needTransaction is true, the returned object works inside its own transaction.
            return new DaPupil(needTransaction);
        }

        /// <summary>
        /// Gets the requested DA.
        /// </summary>
        /// <returns>A DA</returns>
        public static IDaPupil CreateFactory(System.Data.Common.DbTransaction reusableTransaction)
        {
            // The returned object joins the caller's transaction, so the caller is the one who
            // commits or rolls it back.
            return new DaPupil(reusableTransaction);
        }
    }
}
