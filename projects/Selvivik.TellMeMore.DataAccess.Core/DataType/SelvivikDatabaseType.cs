namespace Selvivik.TellMeMore.DataAccess.Core.DataType
{
    /// <summary>
    /// SelvivikDatabaseType
    /// Defines the database type
    /// </summary>
    public enum SelvivikDatabaseType
    {
        /// <summary>
        /// SQL CE
        /// </summary>
        SqlCE,
        /// <summary>
        /// SQL SERVER
        /// </summary>
        SqlServer,
        /// <summary>
        /// MYSQL
        /// </summary>
        MySql,
        /// <summary>
        /// ORACLE
        /// </summary>
        Oracle,
        /// <summary>
        /// KO
        /// </summary>
        NotSet
    }
}
