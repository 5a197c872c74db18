namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Static factory for acquisition of instances de DaPupilGroupParameters
    /// </summary>
    public static class DaPupilGroupParametersFactory
    {
        #region public functions

        /// <summary>
        /// Factory orders the acquisition of the DaPupilGroupParameters instance with the specified transaction
        /// </summary>
        /// <returns>an instance of IDaPupilGroupParameters</returns>
        public static IDaPupilGroupParameters CreateFactory()
        {
            // Returns an instance built without any transaction argument.
            return new DaPupilGroupParameters();
        }

        /// <summary>
        /// Factory orders the acquisition of the PupilGroupParameters instance with the specified transaction
        /// </summary>
        /// <param name="needTransaction">a new manuel transaction is requested or not</param>
        /// <returns>an instance of IDaPupilGroupParameters</returns>
        public static IDaPupilGroupParameters CreateFactory(bool needTransaction)
        {
            // needTransaction tells the instance to start its own manual transaction or not.
            return new DaPupilGroupParameters(needTransaction);
        }

        /// <summary>
        /// Factory orders the acquisition of the PupilGroupParameters instance with the specified transaction
        /// </summary>
        /// <param name="reusableTransaction">the transaction that must be used</param>
        /// <returns>an instance of IDaPupilGroupParameters</returns>
        public static IDaPupilGroupParameters CreateFactory(System.Data.Common.DbTransaction reusableTransaction)
        {
            // The returned instance works inside the caller's transaction instead of opening its
            // own, so several data-access objects can share it.
            return new DaPupilGroupParameters(reusableTransaction);
        }

        #endregion public functions
    }
}
