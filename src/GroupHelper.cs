/*
 * Provides a generic GroupHelper<T> that only inherits CommonHelper<T>, and a static GroupHelper
 * that forwards GROUPS queries and changes to CommonHelper<GROUPS>. Two extra methods fill in raw
 * SQL templates to find the groups that link a user to a given menu or module.
 */
using System;
using System.Collections.Generic;
using TN.ComLib;
using TN.ComLib.Data;
using TN.ComLib.File;
using System.Data.SqlClient;
using System.Security.Cryptography;
using SYS.Model;
namespace SYS.Business
{
    public class GroupHelper<T> : CommonHelper<T>
    {
    }
    /// <summary>
    /// Lớp việc lý thông tin GROUPS
    /// </summary>
    public class GroupHelper
    {
        #region Phương thức đặc trưng cho GROUPS

        public static List<GROUPS> GetList(GROUPSSEARCHCONDITION condition, int nTop)
        {
            return CommonHelper<GROUPS>.GetList(condition, nTop);
        }
        
        public static List<GROUPS> GetList(GROUPSSEARCHCONDITION condition)
        {
            // STORED_PROC_GROUP holds the same procedure name as the other list constants.
            return CommonHelper<GROUPS>.GetList(condition, Constants.STORED_PROC_GROUP);
        }
        public static GROUPS GetOne(GROUPSSEARCHCONDITION condition){
            return CommonHelper<GROUPS>.GetOne(condition);
        }

        public static int Insert(GROUPS group)
        {
            return CommonHelper<GROUPS>.Insert(group, new string[]{"ID"});
        }

        public static int Update(GROUPS group)
        {
            // Rows are matched on GROUP_ID, not on the ID column.
            return CommonHelper<GROUPS>.Update(group, "GROUP_ID", group.GROUP_ID.ToString());
        }
        
        public static int Delete(int groupId)
        {
            return CommonHelper<GROUPS>.Delete("GROUP_ID", "" + groupId);
        }

        /// <summary>
        /// Hàm dùng để đếm
        /// </summary>
        /// <param name="condition"></param>
        public static int Count(GROUPSSEARCHCONDITION condition)
        {
            return CommonHelper<GROUPS>.Count("*", condition);
        }
           

        #endregion
        #region SQL Server Stored proc.

        

        /// <summary>
        /// 
        /// </summary>
        /// <param name="mnId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static List<GROUPS> GetListGroupMenu(int mnId, string userId)
        {
            // A null userId becomes an empty string, and single quotes are doubled so the value
            // stays inside the quoted literal. mnId is an int, so it is formatted as a plain
            // number.
            string strSQL = string.Format(SQL_GROUPMENU, mnId, (userId ?? "").Replace("'", "''"));
            return CommonHelper<GROUPS>.GetList(strSQL);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="modId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static List<GROUPS> GetListGroupModule(int modId, string userId)
        {
            string strSQL = string.Format(SQL_GROUPMODULE, modId, (userId ?? "").Replace("'", "''"));
            return CommonHelper<GROUPS>.GetList(strSQL);
        }

        #endregion

        #region SQL String.
        /// <summary>
        /// Returns the GROUPS rows for groups that both grant the menu and contain the user, joined
        /// through the shared GROUP_ID.
        /// </summary>
        static string SQL_GROUPMENU = @"SELECT G.* FROM [MENUSGROUP] M
                                INNER JOIN [USERSGROUP] UG ON M.GROUP_ID = UG.GROUP_ID
                                INNER JOIN [GROUPS] G ON G.GROUP_ID = UG.GROUP_ID
                                WHERE MENU_ID = {0} and USER_ID = '{1}'";
        /// <summary>
        /// Same join shape as SQL_GROUPMENU, but it starts from module-to-group links and filters
        /// on MODULE_ID.
        /// </summary>
        static string SQL_GROUPMODULE = @"SELECT G.* FROM MODULESGROUP M
                                INNER JOIN [USERSGROUP] UG ON M.GROUP_ID = UG.GROUP_ID
                                INNER JOIN [GROUPS] G ON G.GROUP_ID = UG.GROUP_ID
                                WHERE MODULE_ID = {0} and USER_ID = '{1}'";

        #endregion
    }
}
