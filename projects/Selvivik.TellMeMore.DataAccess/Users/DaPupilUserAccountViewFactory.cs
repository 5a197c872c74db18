using System.Data.Common;

namespace Selvivik.TellMeMore.DataAccess.Users
{
    /// <summary>
    /// Offers static factory implementation for creating instances of
    /// the type IDaPupilUserAccountView.
    /// </summary>
    public static class DaPupilUserAccountViewFactory
    {
        #region Interface

        #region Methods

        /// <summary>
        /// Creates concrete instance of type IDaPupilUserAccountView.
        /// </summary>
        /// <returns>Concrete instance of type IDaPupilUserAccountView.</returns>
        public static IDaPupilUserAccountView CreateFactory()
        {
            // Each call returns a new instance, so callers never share state through this factory.
            // This overload passes no transaction settings and leaves them to the parameterless
            // constructor.
            return new DaPupilUserAccountView();
        }

        /// <summary>
        /// Creates concrete instance of type IDaPupilUserAccountView.
        /// </summary>
        /// <param name="needTransaction">
        /// Indicates is a new transaction is needed or not.
        ///</param>
        /// <returns>Concrete instance of type IDaPupilUserAccountView.</returns>
        public static IDaPupilUserAccountView CreateFactory(bool needTransaction)
        {
            // The flag alone decides whether the instance starts its own transaction; passing
            // false gives the same mode as the parameterless overload's intent.
            return new DaPupilUserAccountView(needTransaction);
        }

        /// <summary>
        /// Creates concrete instance of type IDaPupilUserAccountView.
        /// </summary>
        /// <param name="reusableTransaction">
        /// A supplied transaction for reuse.
        /// </param>
        /// <returns>Concrete instance of type IDaPupilUserAccountView.</returns>
        public static IDaPupilUserAccountView CreateFactory(DbTransaction reusableTransaction)
        {
            // The caller keeps ownership of the supplied transaction, including commit, rollback
            // and disposal.
            return new DaPupilUserAccountView(reusableTransaction);
        }

        #endregion

        #endregion
    }
}
