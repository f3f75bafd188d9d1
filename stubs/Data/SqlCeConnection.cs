// Stand-in for SQL Server Compact (System.Data.SqlServerCe), whose engine is native Windows code:
// a connection whose "Data Source" file is a SQLite database, through Mono.Data.Sqlite.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection : DbConnection
    {
        readonly SqliteConnection sqlite = new SqliteConnection();
        string connectionString;

        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value;
                var builder = new DbConnectionStringBuilder { ConnectionString = value };
                // Only Data Source is carried to SQLite; Password and other keywords are dropped
                // here, while SQL Server Compact checks the password.
                sqlite.ConnectionString = "Data Source=" + builder["Data Source"];
            }
        }

        public override string Database { get { return sqlite.Database; } }
        public override string DataSource { get { return sqlite.DataSource; } }
        public override string ServerVersion { get { return sqlite.ServerVersion; } }
        public override ConnectionState State { get { return sqlite.State; } }
        public override void Open() { sqlite.Open(); }
        public override void Close() { sqlite.Close(); }
        public override void ChangeDatabase(string databaseName) { sqlite.ChangeDatabase(databaseName); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return sqlite.BeginTransaction(isolationLevel); }
        protected override DbCommand CreateDbCommand() { return sqlite.CreateCommand(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) sqlite.Dispose();
            base.Dispose(disposing);
        }
    }
}
