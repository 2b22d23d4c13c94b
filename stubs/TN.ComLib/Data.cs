// Replaces the maker's common library TN.ComLib (TN.ComLib.Data, TN.ComLib.XML): the one mapping of
// rows to objects, shared by DBAccess<T>, CommonHelper<T> and DataParse<T>.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using TN.ComLib.Data;

namespace TN.ComLib.Data
{
    internal static class DataMapper
    {
        /// <summary>
        /// A row's columns fill the properties of the same name; other columns and nulls are passed over.
        /// </summary>
        public static List<T> ToList<T>(DataTable table)
        {
            List<T> list = new List<T>();
            foreach (DataRow row in table.Rows)
            {
                T obj = Activator.CreateInstance<T>();
                foreach (DataColumn column in table.Columns)
                {
                    PropertyInfo p = typeof(T).GetProperty(column.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (p != null && row[column] != DBNull.Value)
                    {
                        p.SetValue(obj, Convert.ChangeType(row[column], p.PropertyType, CultureInfo.InvariantCulture));
                    }
                }
                list.Add(obj);
            }
            return list;
        }
    }
}

namespace TN.ComLib.XML
{
    public class DataParse<T>
    {
        /// <summary>
        /// The rows of the first table of a DataSet XML text.
        /// </summary>
        public static List<T> FromDataSetXml2List(string xml)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(new StringReader(xml));
            return ds.Tables.Count == 0 ? new List<T>() : DataMapper.ToList<T>(ds.Tables[0]);
        }
    }
}
