using Selvivik.TellMeMore.DataAccess.Core;

namespace Selvivik.TellMeMore.DataAccess.Synthesis
{
    /// <summary>
    /// Factory class implementing IDaGuidedSynthesis
    /// </summary>
    public static class DaGuidedSynthesisFactory
    {
        #region Factory Implementation

        /// <summary>
        /// Creates the factory.
        /// </summary>
        /// <returns>An instance of IDaGuidedSynthesis</returns>
        public static IDaGuidedSynthesis CreateFactory()
        {
            // Returns a new instance on every call; the created object takes its transaction
            // behaviour from the parameterless base constructor.
            return new DaGuidedSynthesis();
        }

        /// <summary>
        /// Creates the factory.
        /// </summary>
        /// <param name="needTransaction">Determines if the instance supports a transaction.</param>
        /// <returns>An instance of IDaGuidedSynthesis</returns>
        public static IDaGuidedSynthesis CreateFactory(bool needTransaction)
        {
            // When needTransaction is true the instance supports a transaction of its own; false
            // behaves like a plain access object.
            return new DaGuidedSynthesis(needTransaction);
        }

        /// <summary>
        /// Creates the factory.
        /// </summary>
        /// <param name="reusableTransaction">An existing transaction.</param>
        /// <returns>An instance of IDaGuidedSynthesis</returns>
        public static IDaGuidedSynthesis CreateFactory(System.Data.Common.DbTransaction reusableTransaction)
        {
            // The given transaction is reused, so work done through this instance belongs to the
            // caller's transaction.
            return new DaGuidedSynthesis(reusableTransaction);
        }

        #endregion
    }
}
