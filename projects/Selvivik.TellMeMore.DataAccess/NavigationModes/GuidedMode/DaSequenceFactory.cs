/*
 * Builds DaSequence accessors behind IDaSequence, either standalone or given an existing
 * DbTransaction that the caller wants reused.
 */
namespace Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode
{
    public static class DaSequenceFactory
    {
        public static IDaSequence CreateFactory()
        {
            return new DaSequence();
        }
        public static IDaSequence CreateFactory(System.Data.Common.DbTransaction reusableTransaction)
        {
            return new DaSequence(reusableTransaction);
        }
    }
}
