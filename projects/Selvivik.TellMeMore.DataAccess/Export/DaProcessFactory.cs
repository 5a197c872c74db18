/*
 * Each overload returns a new DaProcess typed as IDaProcess, passing its argument, if any, to the
 * matching constructor.
 */
namespace Selvivik.TellMeMore.DataAccess.Export
{
    public static class DaProcessFactory
    {
        public static IDaProcess CreateFactory()
        {
            return new DaProcess();
        }

        public static IDaProcess CreateFactory(bool needTransaction)
        {
            return new DaProcess(needTransaction);
        }

        /// <summary>
        /// Hands the caller's existing transaction to DaProcess instead of a flag.
        /// </summary>
        public static IDaProcess CreateFactory(System.Data.Common.DbTransaction reusableTransaction)
        {
            return new DaProcess(reusableTransaction);
        }
    }
}
