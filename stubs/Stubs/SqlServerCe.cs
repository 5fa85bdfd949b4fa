// Stand-in for System.Data.SqlServerCe (SQL Server Compact), which is not served for this host.
// It keeps the members SlidingAlbums calls and hands every call on to Mono.Data.Sqlite: the .sdf
// named by "Data Source=" is an SQLite file, its path's phone separators mapped to the host's.
// As on the phone, only SqlCeEngine.CreateDatabase makes a database; opening a missing one fails.
using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    static class SqlCePath
    {
        // "Data Source=\Program Files\...\Albums.sdf" -> the same path with the host's separator,
        // and a missing file is not created on opening.
        public static string Map(string connectionString)
        {
            return connectionString.Replace('\\', Path.DirectorySeparatorChar) + ";FailIfMissing=True";
        }
    }

    public class SqlCeEngine
    {
        private readonly string connectionString;
        public SqlCeEngine(string connectionString) { this.connectionString = connectionString; }

        public void CreateDatabase()
        {
            var builder = new SqliteConnectionStringBuilder(SqlCePath.Map(connectionString));
            if (File.Exists(builder.DataSource))
                throw new IOException("The database file already exists: " + builder.DataSource);
            SqliteConnection.CreateFile(builder.DataSource);
        }
    }

    public class SqlCeConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;
        public SqlCeConnection(string connectionString) { Inner = new SqliteConnection(SqlCePath.Map(connectionString)); }
        public void Open() { Inner.Open(); }
        public void Close() { Inner.Close(); }
        public void Dispose() { Inner.Dispose(); }
    }

    public class SqlCeParameterCollection
    {
        private readonly SqliteCommand command;
        internal SqlCeParameterCollection(SqliteCommand command) { this.command = command; }
        public void AddWithValue(string parameterName, object value) { command.Parameters.AddWithValue(parameterName, value); }
    }

    public class SqlCeCommand : IDisposable
    {
        private readonly SqliteCommand inner;
        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            inner = new SqliteCommand(commandText, connection.Inner);
            Parameters = new SqlCeParameterCollection(inner);
        }
        public SqlCeParameterCollection Parameters { get; private set; }
        public SqlCeDataReader ExecuteReader() { return new SqlCeDataReader(inner.ExecuteReader()); }
        public int ExecuteNonQuery() { return inner.ExecuteNonQuery(); }
        public void Dispose() { inner.Dispose(); }
    }

    public class SqlCeDataReader : IDisposable
    {
        private readonly SqliteDataReader inner;
        internal SqlCeDataReader(SqliteDataReader inner) { this.inner = inner; }
        public bool Read() { return inner.Read(); }
        public object this[string name] { get { return inner[name]; } }
        public void Dispose() { inner.Dispose(); }
    }

    public class SqlCeDataAdapter
    {
        private readonly string query, connectionString;
        public SqlCeDataAdapter(string selectCommandText, string selectConnectionString)
        {
            query = selectCommandText;
            connectionString = SqlCePath.Map(selectConnectionString);
        }
        public int Fill(DataSet dataSet)
        {
            using (var adapter = new SqliteDataAdapter(query, connectionString))
                return adapter.Fill(dataSet);
        }
    }
}
