using System.Data.Common;

using Selvivik.TellMeMore.BusinessData.Administration.Hosts.Parameters;

namespace Selvivik.TellMeMore.DataAccess.SystemCore
{
    /// <summary>
    /// Callers receive the interface, not the internal class. Each call returns a new instance, and
    /// its connection and transaction choice fixes how later calls are run.
    /// </summary>
    public static class DaContentAndPrintingParametersFactory
    {
        /// <summary>
        /// Create an instance of ContentAndPrintingParameters data access
        /// </summary>
        public static IDaContentAndPrintingParameters CreateFactory()
        {
            return new DaContentAndPrintingParameters();
        }

        /// <summary>
        /// Create an instance of ContentAndPrintingParameters data access
        /// </summary>
        public static IDaContentAndPrintingParameters CreateFactory(bool needTransaction)
        {
            return new DaContentAndPrintingParameters(needTransaction);
        }

        /// <summary>
        /// Create an instance of ContentAndPrintingParameters data access
        /// </summary>
        public static IDaContentAndPrintingParameters CreateFactory(DbTransaction reusableTransaction)
        {
            return new DaContentAndPrintingParameters(reusableTransaction);
        }
    }
}
