// Stand-in for SQL Server Compact's ADO.NET classes (System.Data.SqlServerCe), which are Windows-only
// and not served here. It holds only the members Tascker calls and hands the work to SQLite through
// Mono.Data.Sqlite; the database file is an SQLite file.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;

        public SqlCeConnection(string connectionString)
        {
            Inner = new SqliteConnection(connectionString);
        }

        public void Open()
        {
            Inner.Open();
        }

        public void Close()
        {
            Inner.Close();
        }

        public SqlCeTransaction BeginTransaction()
        {
            return new SqlCeTransaction(Inner.BeginTransaction());
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }

    public sealed class SqlCeTransaction : IDisposable
    {
        internal readonly SqliteTransaction Inner;

        internal SqlCeTransaction(SqliteTransaction inner)
        {
            Inner = inner;
        }

        public void Commit()
        {
            Inner.Commit();
        }

        public void Rollback()
        {
            Inner.Rollback();
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }

    public sealed class SqlCeCommand : IDisposable
    {
        internal readonly SqliteCommand Inner;

        public SqlCeCommand(string commandText, SqlCeConnection connection, SqlCeTransaction transaction)
        {
            Inner = new SqliteCommand(commandText, connection.Inner, transaction == null ? null : transaction.Inner);
        }

        public object ExecuteScalar()
        {
            return Inner.ExecuteScalar();
        }

        public int ExecuteNonQuery()
        {
            return Inner.ExecuteNonQuery();
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }

    public sealed class SqlCeDataAdapter : IDisposable
    {
        private readonly SqliteDataAdapter _inner;

        public SqlCeDataAdapter(SqlCeCommand selectCommand)
        {
            _inner = new SqliteDataAdapter(selectCommand.Inner);
        }

        public int Fill(DataTable dataTable)
        {
            return _inner.Fill(dataTable);
        }

        public void Dispose()
        {
            _inner.Dispose();
        }
    }

    public sealed class SqlCeEngine : IDisposable
    {
        private readonly string _connectionString;

        public SqlCeEngine(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Makes a new, empty database file at the connection string's Data Source; like the real
        /// engine it refuses a file that is already there.
        /// </summary>
        public void CreateDatabase()
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = _connectionString };
            var path = (string)builder["Data Source"];
            if (IO.File.Exists(path)) throw new IO.IOException("The database file already exists: " + path);
            SqliteConnection.CreateFile(path);
        }

        public void Dispose()
        {
        }
    }
}
