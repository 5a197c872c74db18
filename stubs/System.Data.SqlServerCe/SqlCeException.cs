// Stand-in for System.Data.SqlServerCe.SqlCeException, written from its callers
// (Selvivik.TellMeMore.DataAccess.Core DaTool, Selvivik.TellMeMore.DataAccess Update): the error
// of the SQLite engine behind the stand-in, carried under the SQL CE name.
using System.Data.Common;
using System.Runtime.Serialization;

namespace System.Data.SqlServerCe
{
    [Serializable]
    public class SqlCeException : DbException
    {
        public SqlCeException(string message)
            : base(message)
        {
        }

        public SqlCeException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected SqlCeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
