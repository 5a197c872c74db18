// Stand-in for System.Data.SqlServerCe.CommitMode, written from its callers
// (Selvivik.TellMeMore.DataAccess.Core DaTool).
namespace System.Data.SqlServerCe
{
    /// <summary>
    /// How a transaction is flushed when committed. SQLite always writes the commit through its
    /// journal, so the mode does not change what is stored.
    /// </summary>
    public enum CommitMode
    {
        Deferred
    }
}
