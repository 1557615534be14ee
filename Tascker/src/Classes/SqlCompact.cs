using System.Data;
using System.Data.SqlServerCe;

namespace Tascker.Classes
{
    /// <summary>
    /// Thin wrapper over one SQL Server Compact connection; while a transaction is open every
    /// command runs inside it.
    /// </summary>
    public class SqlCompact
    {
        private readonly SqlCeConnection _connection;
        private SqlCeTransaction _transaction;

        public SqlCompact(string connectionString)
        {
            _connection = new SqlCeConnection(connectionString);
        }

        public void OpenConnection()
        {
            _connection.Open();
        }

        public void CloseConnection()
        {
            _connection.Close();
        }

        public void BeginTransaction()
        {
            _transaction = _connection.BeginTransaction();
        }

        public void CommitTransaction()
        {
            _transaction.Commit();
            _transaction = null;
        }

        public void RollbackTransaction()
        {
            _transaction.Rollback();
            _transaction = null;
        }

        /// <summary>
        /// Returns the rows filled into a table, so they can be read after the connection closes.
        /// </summary>
        public DataTable ExecuteReader(string sql)
        {
            var dataTable = new DataTable();
            using (var command = new SqlCeCommand(sql, _connection, _transaction))
            using (var adapter = new SqlCeDataAdapter(command))
            {
                adapter.Fill(dataTable);
            }
            return dataTable;
        }

        public object ExecuteScalar(string sql)
        {
            using (var command = new SqlCeCommand(sql, _connection, _transaction))
            {
                return command.ExecuteScalar();
            }
        }

        public int ExecuteNonQuery(string sql)
        {
            using (var command = new SqlCeCommand(sql, _connection, _transaction))
            {
                return command.ExecuteNonQuery();
            }
        }
    }
}
