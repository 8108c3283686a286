// Stand-in for SQL Server's System.Data.SqlClient, which these machines cannot have.
// Only the members that WELRINIX calls are declared; each statement is handed on to SQLite
// through Mono.Data.Sqlite. "|DataDirectory|" in the connection string is the AppDomain's
// "DataDirectory" (the site's App_Data, or the folder a test sets), and SCOPE_IDENTITY()
// is SQLite's last_insert_rowid().
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Web;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
    public class SqlConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;

        public SqlConnection(string connectionString)
        {
            string dataDirectory = AppDomain.CurrentDomain.GetData("DataDirectory") as string
                ?? Path.Combine(HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory, "App_Data");
            Inner = new SqliteConnection(connectionString.Replace("|DataDirectory|", dataDirectory + Path.DirectorySeparatorChar));
        }

        public void Open()
        {
            Inner.Open();
        }

        public void Close()
        {
            Inner.Close();
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }

    public class SqlCommand
    {
        internal readonly SqliteCommand Inner;

        public SqlCommand(string cmdText, SqlConnection connection)
        {
            Inner = new SqliteCommand(cmdText.Replace("SCOPE_IDENTITY()", "last_insert_rowid()"), connection.Inner);
            Parameters = new SqlParameterCollection(Inner);
        }

        public SqlParameterCollection Parameters { get; private set; }

        public int ExecuteNonQuery()
        {
            return Inner.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            return Inner.ExecuteScalar();
        }
    }

    public class SqlParameterCollection
    {
        private readonly SqliteCommand command;

        internal SqlParameterCollection(SqliteCommand command)
        {
            this.command = command;
        }

        public void AddWithValue(string parameterName, object value)
        {
            command.Parameters.AddWithValue(parameterName, value ?? DBNull.Value);
        }
    }

    public class SqlDataAdapter : DbDataAdapter
    {
        public SqlDataAdapter(SqlCommand selectCommand)
        {
            SelectCommand = selectCommand.Inner;
        }

        public SqlDataAdapter(string selectCommandText, SqlConnection selectConnection)
            : this(new SqlCommand(selectCommandText, selectConnection))
        {
        }
    }
}
