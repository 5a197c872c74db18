// Stand-in for System.Data.SqlServerCe.SqlCeParameter, written from its callers
// (Selvivik.TellMeMore.DataAccess.Core DaTool): the name, type, direction and value that
// SqlCeCommand hands on to SQLite.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeParameter : DbParameter
    {
        private DbType _dbType = DbType.String;
        private SqlDbType _sqlDbType = SqlDbType.NVarChar;
        private ParameterDirection _direction = ParameterDirection.Input;
        private string _parameterName = string.Empty;
        private string _sourceColumn = string.Empty;

        public SqlCeParameter()
        {
        }

        public override DbType DbType
        {
            get { return _dbType; }
            set { _dbType = value; }
        }

        /// <summary>
        /// The SQL CE column type. Image (binary data, such as the serialized XML of DaTool)
        /// is sent as DbType.Binary; other types keep the DbType as it is.
        /// </summary>
        public SqlDbType SqlDbType
        {
            get
            {
                return _sqlDbType;
            }

            set
            {
                _sqlDbType = value;
                if (value == SqlDbType.Image)
                {
                    _dbType = DbType.Binary;
                }
            }
        }

        public override ParameterDirection Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        public override bool IsNullable { get; set; }

        public override string ParameterName
        {
            get { return _parameterName; }
            set { _parameterName = value ?? string.Empty; }
        }

        public override int Size { get; set; }

        public override string SourceColumn
        {
            get { return _sourceColumn; }
            set { _sourceColumn = value ?? string.Empty; }
        }

        public override bool SourceColumnNullMapping { get; set; }

        public override object Value { get; set; }

        public override void ResetDbType()
        {
            _dbType = DbType.String;
            _sqlDbType = SqlDbType.NVarChar;
        }
    }
}
