using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;
using MiroVel.Data.Utils;

namespace SpaceBuilder.Components
{
    /// <summary>
    /// Runs SQL on the site's SQLite database (connection string "SiteSqlServer"). Every value goes
    /// in as a parameter, named @p0, @p1, … in the order given.
    /// </summary>
    public static class DataProvider
    {
        private static SqliteConnection Open()
        {
            SqliteConnection connection = new SqliteConnection(ConfigurationManager.ConnectionStrings["SiteSqlServer"].ConnectionString);
            connection.Open();
            return connection;
        }

        private static SqliteCommand Command(SqliteConnection connection, string sql, object[] values)
        {
            SqliteCommand command = new SqliteCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("@p" + i, values[i]);
            return command;
        }

        public static List<T> Query<T>(string sql, Func<IDataRecord, T> read, params object[] values)
        {
            List<T> list = new List<T>();
            using (SqliteConnection connection = Open())
            using (IDataReader reader = Command(connection, sql, values).ExecuteReader())
            {
                while (reader.Read())
                    list.Add(read(reader));
            }
            return list;
        }

        public static T QueryOne<T>(string sql, Func<IDataRecord, T> read, params object[] values) where T : class
        {
            List<T> list = Query(sql, read, values);
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>Runs one or more statements and returns the first column of the first row, if any.</summary>
        public static object Scalar(string sql, params object[] values)
        {
            using (SqliteConnection connection = Open())
                return Command(connection, sql, values).ExecuteScalar();
        }

        public static void Execute(string sql, params object[] values)
        {
            using (SqliteConnection connection = Open())
                Command(connection, sql, values).ExecuteNonQuery();
        }

        /// <summary>Runs an INSERT and returns the new row's ID.</summary>
        public static int Insert(string sql, params object[] values)
        {
            return Convert.ToInt32(Scalar(sql + "; SELECT last_insert_rowid();", values));
        }

        /// <summary>Adds value to values and returns its parameter name.</summary>
        public static string Param(List<object> values, object value)
        {
            values.Add(value);
            return "@p" + (values.Count - 1);
        }

        /// <summary>
        /// One page of "select from …" ordered by sortColumn, ties by keyColumn, both in sortOrder
        /// (every row when ignorePaging), with the count of the whole query. from holds the FROM and
        /// WHERE clauses.
        /// </summary>
        public static PagingDataSet<T> Page<T>(string select, string from, string sortColumn, string keyColumn, SortOrder sortOrder, int pageIndex, int pageSize, bool ignorePaging, Func<IDataRecord, T> read, List<object> values)
        {
            int total = Convert.ToInt32(Scalar("SELECT COUNT(*) " + from, values.ToArray()));
            string direction = sortOrder == SortOrder.Ascending ? " ASC" : " DESC";
            string sql = select + " " + from + " ORDER BY " + sortColumn + direction + ", " + keyColumn + direction;
            if (!ignorePaging)
            {
                sql += string.Format(" LIMIT @p{0} OFFSET @p{1}", values.Count, values.Count + 1);
                values.Add(pageSize);
                values.Add(pageIndex * pageSize);
            }
            return new PagingDataSet<T>(Query(sql, read, values.ToArray()), total);
        }
    }
}
