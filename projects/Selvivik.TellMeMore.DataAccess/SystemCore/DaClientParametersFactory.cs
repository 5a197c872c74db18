using System.Data.Common;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Factory to create instance of IDaClientParameters
    /// </summary>
    public static class DaClientParametersFactory
    {
        /// <summary>
        /// Creates an instance of IDaClientParameters
        /// </summary>
        public static IDaClientParameters CreateFactory()
        {
            // The instance uses the base class's default transaction behaviour.
            return new DaClientParameters();
        }


        /// <summary>
        /// Creates an instance of IDaClientParameters
        /// </summary>
        /// <param name="needTransaction"></param>
        public static IDaClientParameters CreateFactory(bool needTransaction)
        {
            // needTransaction is passed unchanged to the base constructor.
            return new DaClientParameters(needTransaction);
        }


        /// <summary>
        /// Creates an instance of IDaClientParameters
        /// </summary>
        /// <param name="reusableTransaction"></param>
        public static IDaClientParameters CreateFactory(DbTransaction reusableTransaction)
        {
            // Passing the caller's transaction allows these operations to run in the same
            // transaction as other data-access work.
            return new DaClientParameters(reusableTransaction);
        }
    }
}
