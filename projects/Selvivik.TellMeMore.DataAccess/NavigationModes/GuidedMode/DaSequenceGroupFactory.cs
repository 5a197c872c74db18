/*
 * Creates DaSequenceGroup accessors behind IDaSequenceGroup, with one overload per constructor:
 * the default settings, a flag that asks for a transaction, or an existing DbTransaction to reuse.
 */
namespace Selvivik.TellMeMore.DataAccess.NavigationModes.GuidedMode
{
    public static class DaSequenceGroupFactory
    {
        public static IDaSequenceGroup CreateFactory()
        {
            return new DaSequenceGroup();
        }

        public static IDaSequenceGroup CreateFactory(bool needTransaction)
        {
            return new DaSequenceGroup(needTransaction);
        }

        public static IDaSequenceGroup CreateFactory(System.Data.Common.DbTransaction reusableTransaction)
        {
            return new DaSequenceGroup(reusableTransaction);
        }
    }
}
