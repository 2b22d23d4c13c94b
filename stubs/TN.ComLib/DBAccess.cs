// Replaces the maker's common library TN.ComLib (DBAccess, DBAccess<T>) and SQL Server behind it:
// the statements, written in T-SQL for SQL Server, run on SQLite at ConnectionString. Only what the
// project's files send is turned into SQLite: N'…' literals, SELECT TOP n, INT IDENTITY(1,1), GO
// lines, and BACKUP DATABASE / RESTORE DATABASE (a copy of the database file written or read back).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using TN.ComLib.Data;

namespace TN.ComLib.DB
{
    public class DBAccess
    {
        /// <summary>
        /// The setting a caller gives, as a web.config would: "Data Source=&lt;file&gt;".
        /// </summary>
        public static string ConnectionString { get; set; }

        public static DataSet Select(string sql)
        {
            return Select(sql, null);
        }

        public static int ExecuteNonQuery(string sql)
        {
            return ExecuteNonQuery(sql, null);
        }

        public static int Delete(string sql)
        {
            return ExecuteNonQuery(sql, null);
        }

        internal static DataSet Select(string sql, IList<object> args)
        {
            using (SqliteConnection conn = Open(ConnectionString, SqliteOpenMode.ReadWriteCreate))
            using (SqliteDataReader reader = Command(conn, sql, args).ExecuteReader())
            {
                DataTable table = new DataTable();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    table.Columns.Add(reader.GetName(i), typeof(object));
                }
                object[] values = new object[reader.FieldCount];
                while (reader.Read())
                {
                    reader.GetValues(values);
                    table.Rows.Add(values);
                }
                DataSet ds = new DataSet();
                ds.Tables.Add(table);
                return ds;
            }
        }

        /// <summary>
        /// BACKUP DATABASE [db] TO DISK = N'path' writes a copy of the database at path; RESTORE
        /// DATABASE [db] FROM DISK = N'path' replaces the database by that copy. Both return -1, as
        /// SQL Server does, and fail when db is not the connected database.
        /// </summary>
        internal static int ExecuteNonQuery(string sql, IList<object> args)
        {
            Match m = Regex.Match(sql, @"^\s*(BACKUP|RESTORE)\s+DATABASE\s+\[((?:[^\]]|\]\])*)\]\s+(?:TO|FROM)\s+DISK\s*=\s*N?'((?:[^']|'')*)'", RegexOptions.IgnoreCase);
            using (SqliteConnection conn = Open(ConnectionString, SqliteOpenMode.ReadWriteCreate))
            {
                if (!m.Success)
                {
                    return Command(conn, sql, args).ExecuteNonQuery();
                }
                string db = m.Groups[2].Value.Replace("]]", "]");
                if (!db.Equals(Path.GetFileNameWithoutExtension(conn.DataSource), StringComparison.OrdinalIgnoreCase))
                {
                    throw new InvalidOperationException("Database '" + db + "' does not exist.");
                }
                bool backup = m.Groups[1].Value.Equals("BACKUP", StringComparison.OrdinalIgnoreCase);
                string path = "Data Source=" + m.Groups[3].Value.Replace("''", "'");
                using (SqliteConnection copy = Open(path, backup ? SqliteOpenMode.ReadWriteCreate : SqliteOpenMode.ReadOnly))
                {
                    if (backup)
                    {
                        conn.BackupDatabase(copy);
                    }
                    else
                    {
                        copy.BackupDatabase(conn);
                    }
                }
                return -1;
            }
        }

        private static SqliteConnection Open(string connectionString, SqliteOpenMode mode)
        {
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder(connectionString) { Mode = mode, Pooling = false };
            SqliteConnection conn = new SqliteConnection(builder.ToString());
            conn.Open();
            return conn;
        }

        private static SqliteCommand Command(SqliteConnection conn, string sql, IList<object> args)
        {
            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = ToSqlite(sql);
            for (int i = 0; args != null && i < args.Count; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            }
            return cmd;
        }

        private static string ToSqlite(string sql)
        {
            sql = Regex.Replace(sql, @"(?<![\w'])N'", "'");
            sql = Regex.Replace(sql, @"\bINT\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)", "INTEGER", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"^[ \t]*GO[ \t]*$", ";", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            Match top = Regex.Match(sql, @"^\s*SELECT\s+TOP\s+(\d+)\s", RegexOptions.IgnoreCase);
            if (top.Success)
            {
                sql = "SELECT " + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
            }
            return sql;
        }
    }

    public class DBAccess<T>
    {
        internal static readonly string Table = "[" + typeof(T).Name + "]";

        public static List<T> Select(string where)
        {
            return Select(where, null);
        }

        internal static List<T> Select(string where, IList<object> args)
        {
            return DataMapper.ToList<T>(DBAccess.Select("SELECT * FROM " + Table + " " + where, args).Tables[0]);
        }

        public static int Insert(T obj)
        {
            return Insert(obj, new string[] { "ID" });
        }

        internal static int Insert(T obj, string[] excludeFields)
        {
            List<object> args = new List<object>();
            List<string> columns = new List<string>();
            foreach (PropertyInfo p in Fields(excludeFields, true))
            {
                columns.Add("[" + p.Name + "]");
                args.Add(p.GetValue(obj));
            }
            string values = string.Join(", ", args.Select((a, i) => "@p" + i));
            return DBAccess.ExecuteNonQuery("INSERT INTO " + Table + (columns.Count == 0 ? " DEFAULT VALUES"
                : " (" + string.Join(", ", columns) + ") VALUES (" + values + ")"), args);
        }

        public static int Update(T obj, string where)
        {
            return Update(obj, new string[] { "ID" }, true, where);
        }

        public static int Update(T obj, string[] fields, bool exclude, string where)
        {
            return Update(obj, fields, exclude, where, new List<object>());
        }

        /// <summary>
        /// Sets just fields (exclude false) or every property but them (exclude true); where may use
        /// the parameters already in args.
        /// </summary>
        internal static int Update(T obj, string[] fields, bool exclude, string where, List<object> args)
        {
            List<string> sets = new List<string>();
            foreach (PropertyInfo p in Fields(fields, exclude))
            {
                sets.Add("[" + p.Name + "] = @p" + args.Count);
                args.Add(p.GetValue(obj));
            }
            return DBAccess.ExecuteNonQuery("UPDATE " + Table + " SET " + string.Join(", ", sets) + " " + where, args);
        }

        private static IEnumerable<PropertyInfo> Fields(string[] fields, bool exclude)
        {
            return typeof(T).GetProperties().Where(p => fields.Contains(p.Name) != exclude);
        }
    }
}
