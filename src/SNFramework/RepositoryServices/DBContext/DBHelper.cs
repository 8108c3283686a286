/*
 * Wraps ADO.NET for the repositories. Each call opens a SqlConnection from the
 * DBSNLConnectionString setting, builds its command with Command and closes the connection when
 * done, so no connection or transaction spans two calls.
 */
using System.Data;
using System.Data.SqlClient;
using WELRINIX.Properties;

namespace SNFramework.Net.SNFramework.RepositoryServices.DBContext
{
    /// <summary>
    /// Runs one statement on a connection of its own; the values are the parameters
    /// @p0, @p1, ... in order.
    /// </summary>
    public static class DBHelper
    {
        public static DataTable Query(string sql, params object[] values)
        {
            using (var connection = new SqlConnection(Settings.Default.DBSNLConnectionString))
            {
                connection.Open();
                var table = new DataTable();
                // The adapter fills the table while the connection is open, so the DataTable stays
                // usable after the using block disposes the connection.
                new SqlDataAdapter(Command(sql, connection, values)).Fill(table);
                return table;
            }
        }

        public static object Scalar(string sql, params object[] values)
        {
            using (var connection = new SqlConnection(Settings.Default.DBSNLConnectionString))
            {
                connection.Open();
                // ExecuteScalar returns the first column of the first row, or null when there are
                // no rows.
                return Command(sql, connection, values).ExecuteScalar();
            }
        }

        public static int Execute(string sql, params object[] values)
        {
            using (var connection = new SqlConnection(Settings.Default.DBSNLConnectionString))
            {
                connection.Open();
                // Returns the number of rows the statement changed.
                return Command(sql, connection, values).ExecuteNonQuery();
            }
        }

        private static SqlCommand Command(string sql, SqlConnection connection, object[] values)
        {
            var command = new SqlCommand(sql, connection);
            // Parameters are named by position: values { "x", 5 } become @p0 = "x" and @p1 = 5, so
            // the SQL must use the same numbering.
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("@p" + i, values[i]);
            return command;
        }
    }
}
