using System.Data.Common;

namespace Selvivik.TellMeMore.DataAccess.Tracking
{
    /// <summary>
    /// Factory used to instantiate DaPedagogicConcept database access objects.
    /// </summary>
    public static class DaPedagogicConceptFactory
    {
        /// <summary>
        /// Create DaPedagogicConcept object without using any transaction.
        /// </summary>
        /// <returns></returns>
        static public IDaPedagogicConcept CreateFactory()
        {
            // The returned object runs each operation without a transaction.
            return new DaPedagogicConcept();
        }

        /// <summary>
        /// Create DaPedagogicConcept object. 
        /// </summary>
        /// <param name="needTransaction">True if a transaction is to be used, False otherwise.</param>
        /// <returns></returns>
        static public IDaPedagogicConcept CreateFactory(bool needTransaction)
        {
            // The needTransaction flag is passed on to the DaPedagogicConcept constructor
            // unchanged.
            return new DaPedagogicConcept(needTransaction);
        }

        /// <summary>
        /// Create a DaPedagogicConcept object using a transaction passed as parameter.
        /// </summary>
        /// <param name="reusableTransaction">The transaction to use.</param>
        /// <returns></returns>
        static public IDaPedagogicConcept CreateFactory(DbTransaction reusableTransaction)
        {
            // The object reuses the caller's transaction rather than creating one, so the caller
            // still commits or rolls it back.
            return new DaPedagogicConcept(reusableTransaction);
        }

    }


}
