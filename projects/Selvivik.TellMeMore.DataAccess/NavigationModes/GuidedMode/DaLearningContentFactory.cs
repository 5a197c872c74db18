/*
 * Creates IDaLearningContent objects backed by DaLearningContent, with a default constructor, a
 * transaction-needed flag, or a caller-supplied DbTransaction to reuse.
 */
using System.Data.Common;

namespace Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode
{
    public static class DaLearningContentFactory
    {
        public static IDaLearningContent CreateFactory()
        {
            return new DaLearningContent();
        }

        public static IDaLearningContent CreateFactory(bool needTransaction)
        {
            return new DaLearningContent(needTransaction);
        }

        /// <summary>
        /// Passes the caller's existing transaction to the new instance.
        /// </summary>
        public static IDaLearningContent CreateFactory(DbTransaction reusableTransaction)
        {
            return new DaLearningContent(reusableTransaction);
        }
    }
}
