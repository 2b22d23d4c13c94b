// Replaces the maker's common library TN.ComLib (CommonHelper<T>): the table is typeof(T).Name, a
// condition object becomes a WHERE with its values as parameters, and the generic list procedure
// proGetList is performed here, in-process. Failures are logged and give null or 0.
using System;
using System.Collections.Generic;
using System.Reflection;
using TN.ComLib.Data;
using TN.ComLib.DB;
using TN.ComLib.File;

namespace TN.ComLib
{
    public class CommonHelper<T>
    {
        public static List<T> GetList(object condition, int nTop)
        {
            return Try("GetList", () =>
            {
                List<object> args = new List<object>();
                string where = Where(condition, args);
                args.Add(nTop);
                return DBAccess<T>.Select(where + " LIMIT @p" + (args.Count - 1), args);
            }, null);
        }

        public static List<T> GetList(object condition, string storedProc)
        {
            return GetList(condition, storedProc, 1, 0);
        }

        /// <summary>
        /// proGetList: the matching rows ordered by ID, page nCurPage (from 1) of nItemPerPage when
        /// nItemPerPage is above 0, else all of them.
        /// </summary>
        public static List<T> GetList(object condition, string storedProc, int nCurPage, int nItemPerPage)
        {
            return Try("GetList", () =>
            {
                CheckProc(storedProc);
                List<object> args = new List<object>();
                string sql = Where(condition, args) + " ORDER BY [ID]";
                if (nItemPerPage > 0)
                {
                    sql += " LIMIT @p" + args.Count + " OFFSET @p" + (args.Count + 1);
                    args.Add(nItemPerPage);
                    args.Add((nCurPage - 1) * nItemPerPage);
                }
                return DBAccess<T>.Select(sql, args);
            }, null);
        }

        public static List<T> GetList(string strSQL)
        {
            return Try("GetList", () => DataMapper.ToList<T>(DBAccess.Select(strSQL).Tables[0]), null);
        }

        public static T GetOne(object condition)
        {
            List<T> list = GetList(condition, 1);
            return list != null && list.Count > 0 ? list[0] : default(T);
        }

        public static int Insert(T obj)
        {
            return Insert(obj, "ID");
        }

        public static int Insert(T obj, params string[] excludeFields)
        {
            return Try("Insert", () => DBAccess<T>.Insert(obj, excludeFields), 0);
        }

        public static int Update(T obj, string field, string value)
        {
            return Update(obj, new string[] { "ID" }, true, field, value);
        }

        public static int Update(T obj, string[] fields, bool exclude, string field, string value)
        {
            return Try("Update", () => DBAccess<T>.Update(obj, fields, exclude, "WHERE [" + field + "] = @p0", new List<object> { value }), 0);
        }

        public static int Delete(string field, string value)
        {
            return Try("Delete", () => DBAccess.ExecuteNonQuery("DELETE FROM " + DBAccess<T>.Table + " WHERE [" + field + "] = @p0", new List<object> { value }), 0);
        }

        public static int Count(object condition)
        {
            return Count("*", condition);
        }

        public static int Count(string field, object condition)
        {
            return Try("Count", () =>
            {
                List<object> args = new List<object>();
                string sql = "SELECT COUNT(" + field + ") FROM " + DBAccess<T>.Table + Where(condition, args);
                return Convert.ToInt32(DBAccess.Select(sql, args).Tables[0].Rows[0][0]);
            }, 0);
        }

        /// <summary>
        /// Counts the rows that proGetList lists into nTotalItems and returns the page count, rounded
        /// up (0 when nItemsPerPage is below 1).
        /// </summary>
        public static int GetTotalPages(object condition, string storedProc, int nItemsPerPage, ref int nTotalItems)
        {
            try
            {
                CheckProc(storedProc);
                nTotalItems = Count(condition);
                return nItemsPerPage < 1 ? 0 : (nTotalItems + nItemsPerPage - 1) / nItemsPerPage;
            }
            catch (Exception ex)
            {
                Log.Write(typeof(T).Name + ".GetTotalPages", ex);
                return 0;
            }
        }

        private static void CheckProc(string storedProc)
        {
            if (storedProc != "proGetList")
            {
                throw new InvalidOperationException("Could not find stored procedure '" + storedProc + "'.");
            }
        }

        /// <summary>
        /// Each public property of the condition is a criterion; null or empty strings and ints of -1
        /// are unset. X_MORE gives X &gt; value, X_IN gives X IN (…) from a comma list, and
        /// SEARCH_TYPE, when set, is the operator of the string criteria.
        /// </summary>
        private static string Where(object condition, List<object> args)
        {
            if (condition == null)
            {
                return "";
            }
            string op = condition.GetType().GetProperty("SEARCH_TYPE")?.GetValue(condition) as string;
            if (string.IsNullOrEmpty(op))
            {
                op = " = ";
            }
            List<string> criteria = new List<string>();
            foreach (PropertyInfo p in condition.GetType().GetProperties())
            {
                object value = p.GetValue(condition);
                if (p.Name == "SEARCH_TYPE" || value == null || "".Equals(value) || (-1).Equals(value))
                {
                    continue;
                }
                if (p.Name.EndsWith("_IN"))
                {
                    List<string> names = new List<string>();
                    foreach (string item in value.ToString().Split(','))
                    {
                        names.Add("@p" + args.Count);
                        args.Add(item.Trim());
                    }
                    criteria.Add("[" + p.Name.Substring(0, p.Name.Length - 3) + "] IN (" + string.Join(", ", names) + ")");
                    continue;
                }
                if (p.Name.EndsWith("_MORE"))
                {
                    criteria.Add("[" + p.Name.Substring(0, p.Name.Length - 5) + "] > @p" + args.Count);
                }
                else
                {
                    criteria.Add("[" + p.Name + "]" + (value is string ? op : " = ") + "@p" + args.Count);
                }
                args.Add(value);
            }
            return criteria.Count == 0 ? "" : " WHERE " + string.Join(" AND ", criteria);
        }

        private static R Try<R>(string name, Func<R> action, R failed)
        {
            try
            {
                return action();
            }
            catch (Exception ex)
            {
                Log.Write(typeof(T).Name + "." + name, ex);
                return failed;
            }
        }
    }
}
