namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Static factory for acquisition of instances de DaTechnicalSupportDetail 
    /// </summary>
    public static class DaTechnicalSupportDetailFactory
    {
        #region public functions

        /// <summary>
        /// Factory orders the acquisition of the DaTechnicalSupportDetail instance with the specified transaction
        /// </summary>
        /// <returns>an instance of IDaTechnicalSupportDetail</returns>
        public static IDaTechnicalSupportDetail CreateFactory()
        {
            // Returns an instance built without any transaction argument; the group checks inside
            // its methods use their own DaClassroom or DaPedagogicGroup.
            return new DaTechnicalSupportDetail();
        }

        /// <summary>
        /// Factory orders the acquisition of the DaTechnicalSupportDetail instance with the specified transaction
        /// </summary>
        /// <param name="needTransaction">a new manuel transaction is requested or not</param>
        /// <returns>an instance of IDaTechnicalSupportDetail</returns>
        public static IDaTechnicalSupportDetail CreateFactory(bool needTransaction)
        {
            // needTransaction tells the instance to start its own manual transaction or not.
            return new DaTechnicalSupportDetail(needTransaction);
        }

        /// <summary>
        /// Factory orders the acquisition of the technicalSupportDetail instance with the specified transaction
        /// </summary>
        /// <param name="reusableTransaction">the transaction that must be used</param>
        /// <returns>an instance of IDaTechnicalSupportDetail</returns>
        public static IDaTechnicalSupportDetail CreateFactory(System.Data.Common.DbTransaction reusableTransaction)
        {
            // The returned instance joins the caller's transaction, so its insert, update or
            // delete can commit or roll back with other work.
            return new DaTechnicalSupportDetail(reusableTransaction);
        }

        #endregion public functions
    }
}
