using System;
using System.Diagnostics;
using Selvivik.TellMeMore.DataAccess.Core.DataType;

namespace Selvivik.TellMeMore.DataAccess.Core
{
    /// <summary>
    /// Class for creating the sql filter
    /// </summary>
    public class Paging
    {
        int _start;
        int _end;

        /// <summary>
        /// Start position for sql query
        /// </summary>
        public string StartSqlItem
        {
            get { return _start.ToString(System.Globalization.NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Number of items for the current page
        /// </summary>
        public string EndSqlItem
        {
            get { return _end.ToString(System.Globalization.NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Constructor inizializing the start and end parameters
        /// </summary>
        /// <param name="dbType">SQL Server</param>
        /// <param name="page">Index of the current page</param>
        /// <param name="pageSize">Number of entries from the db</param>
        public Paging(SelvivikDatabaseType dbType, int page, int pageSize)
        {
            // Page 0 is treated as page 1 and page size 0 as 20. Other values, including negative
            // ones, are used as given.
            if (page == 0)
                page = 1;

            if (pageSize == 0)
                pageSize = 20;

            switch (dbType)
            {
                case SelvivikDatabaseType.SqlServer:
                    // SQL Server takes an inclusive row range. For example, page 3 with size 20
                    // gives start 40 and end 59.
                    _start = ((page - 1) * pageSize);
                    _end = _start + (pageSize - 1);
                    break;

                case SelvivikDatabaseType.MySql:
                    // MySQL takes an offset and a row count. Page 3 with size 20 gives start 40
                    // and 20 rows.
                    _start = ((page - 1) * pageSize);
                    _end = pageSize;
                    break;

                default:
                    // Any other database type leaves both values at 0.
                    Debug.Assert(false);
                    break;
            }
        }
    }
}
