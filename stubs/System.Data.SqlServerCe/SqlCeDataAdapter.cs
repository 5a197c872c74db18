// Stand-in for System.Data.SqlServerCe.SqlCeDataAdapter, written from its callers
// (Selvivik.TellMeMore.DataAccess.Core DaTool fills a DataSet through it): DbDataAdapter
// reads the select command's rows.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeDataAdapter : DbDataAdapter
    {
        public SqlCeDataAdapter(SqlCeCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }
    }
}
