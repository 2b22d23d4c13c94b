/*
 * Static wrappers that forward MENUSGROUP list, fetch, insert, update, delete and count calls to
 * CommonHelper<MENUSGROUP>. The methods use different key columns, which matters when changing
 * rows.
 */
using System;
using System.Collections.Generic;
using TN.ComLib;
using TN.ComLib.Data;
using TN.ComLib.File;
using System.Data.SqlClient;
using SYS.Model;

namespace SYS.Business
{
    /// <summary>
    /// Lớp việc lý thông tin MENUSGROUP
    /// </summary>
    public class MenusGroupHelper
    {
        #region Phương thức đặc trưng cho MENUSGROUP

        public static List<MENUSGROUP> GetList(MENUSGROUPSEARCHCONDITION condition, int nTop)
        {
            return CommonHelper<MENUSGROUP>.GetList(condition, nTop);
        }
        
        public static List<MENUSGROUP> GetList(MENUSGROUPSEARCHCONDITION condition)
        {
            // STORED_PROC_USERGROUP holds the same procedure name as the other list constants.
            return CommonHelper<MENUSGROUP>.GetList(condition, Constants.STORED_PROC_USERGROUP);
        }
        public static MENUSGROUP GetOne(MENUSGROUPSEARCHCONDITION condition){
            return CommonHelper<MENUSGROUP>.GetOne(condition);
        }

        public static int Insert(MENUSGROUP group)
        {
            return CommonHelper<MENUSGROUP>.Insert(group, new string[]{"ID"});
        }

        public static int Update(MENUSGROUP group)
        {
            // Update matches one link row by its own ID.
            return CommonHelper<MENUSGROUP>.Update(group, "ID", group.ID.ToString());
        }

        public static int Delete(int nID)
        {
            // Delete matches on GROUP_ID, so it removes every menu link of that group, not one
            // row.
            return CommonHelper<MENUSGROUP>.Delete("GROUP_ID", nID.ToString());
        }

        /// <summary>
        /// Hàm dùng để đếm
        /// </summary>
        /// <param name="condition"></param>
        public static int Count(GROUPSSEARCHCONDITION condition)
        {
            // This takes a GROUPSSEARCHCONDITION, not a MENUSGROUPSEARCHCONDITION, while counting
            // MENUSGROUP rows.
            return CommonHelper<MENUSGROUP>.Count("*", condition);
        }
        #endregion
    }
}
