/*
 * Reads, inserts, updates and deletes USERSLOCATION rows keyed by user ID and location code. It
 * goes through DBAccess and builds WHERE and DELETE text by formatting escaped values into
 * templates. Every method catches exceptions, logs them and returns null or 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SYS.Model;
using TN.ComLib.DB;
using TN.ComLib.File;


namespace SYS.Business
{
    public class UserLocationHelper
    {
        /// <summary>
        /// A WHERE suffix for DBAccess&lt;USERSLOCATION&gt;.Update. {1} has no quotes around it, so
        /// LOCATION_CODE goes into the SQL text exactly as it formats.
        /// </summary>
        private const string SQL_UPDATEUSERSLOCATION = " WHERE USERID = '{0}' AND LOCATION_CODE = {1}";

        private const string SQL_DELETEUSERSLOCATION = "DELETE FROM USERSLOCATION WHERE USERID='{0}' AND LOCATION_CODE='{1}'";

        private const string SQL_DELETEUSERSLOCATIONBYUSERID = "DELETE FROM USERSLOCATION WHERE USERID='{0}'";

        /// <summary>
        /// Doubles single quotes so a value stays inside its quoted SQL literal; null stays null.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public static DataSet GetUsersLocationByID_DS(string userID)
        {
            try
            {
                DataSet ds = DBAccess.Select("SELECT * FROM USERSLOCATION WHERE USERID='" + SqlEscape(userID) + "'");
                // Only the first table is checked. A result with no rows is returned as null, so
                // callers test for null instead of an empty DataSet.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    return ds;
                }

                return null;
            }
            catch (Exception ex)
            {
                Log.Write("GetUsersLocationByID_DS", ex.Source, ex.Message, ex.StackTrace);
                return null;
            }
        }

        public static List<USERSLOCATION> GetUsersLocationByID(string userID)
        {
            try
            {
                // The typed version of the lookup above; an empty list also comes back as null.
                List<USERSLOCATION> ds = DBAccess<USERSLOCATION>.Select(" WHERE USERID='" + SqlEscape(userID) + "'");
                if (ds != null && ds.Count > 0)
                {
                    return ds;
                }

                return null;
            }
            catch (Exception ex)
            {
                Log.Write("GetUsersLocationByID", ex.Source, ex.Message, ex.StackTrace);
                return null;
            }
        }

        public static int InsertUsersLocation(USERSLOCATION usersLocation)
        {
            try
            {
                return DBAccess<USERSLOCATION>.Insert(usersLocation);
            }
            catch (Exception ex)
            {
                Log.Write("InsertUsersLocation", ex.Source, ex.Message, ex.StackTrace);
                return 0;
            }
        }

        public static int UpdateUsersLocation(USERSLOCATION usersLocation)
        {
            try
            {
                // The row to update is matched by both USERID and LOCATION_CODE, taken from the
                // same object that supplies the new values.
                return DBAccess<USERSLOCATION>.Update(usersLocation, string.Format(SQL_UPDATEUSERSLOCATION, SqlEscape(usersLocation.USERID), usersLocation.LOCATION_CODE));
            }
            catch (Exception ex)
            {
                Log.Write("UpdateUsersLocation", ex.Source, ex.Message, ex.StackTrace);
                return 0;
            }
        }

        public static int DeleteUsersLocation(string strUserID, string strLocationCode)
        {
            try
            {
                // Both values are escaped and quoted, so only the row matching this user and
                // location is deleted.
                return DBAccess.Delete(string.Format(SQL_DELETEUSERSLOCATION, SqlEscape(strUserID), SqlEscape(strLocationCode)));
            }
            catch (Exception ex)
            {
                Log.Write("DeleteUsersLocation", ex.Source, ex.Message, ex.StackTrace);
                return 0;
            }
        }

        public static int DeleteUsersLocationByUserID(string strUserID)
        {
            try
            {
                // Deletes every location row of the user; the result is DBAccess's return value,
                // or 0 on an exception.
                return DBAccess.Delete(string.Format(SQL_DELETEUSERSLOCATIONBYUSERID, SqlEscape(strUserID)));
            }
            catch (Exception ex)
            {
                Log.Write("DeleteUsersLocationByUserID", ex.Source, ex.Message, ex.StackTrace);
                return 0;
            }
        }

    }
}
