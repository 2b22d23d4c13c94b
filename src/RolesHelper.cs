/*
 * Read-only static wrappers that forward ROLES list and single-record queries to
 * CommonHelper<ROLES>. There are no insert, update or delete methods here.
 */
using System.Collections.Generic;
using TN.ComLib;
using TN.ComLib.Data;
using TN.ComLib.File;
using SYS.Model;
using System.Data.SqlClient;
using SYS.Business;

namespace SYS.Business
{
    /// <summary>
    /// Lớp việc lý thông tin ROLES
    /// </summary>
    public class RolesHelper
    {
        #region Phương thức đặc trưng cho ROLES
        public static List<ROLES> GetList(ROLESSEARCHCONDITION condition, int nTop)
        {
            return CommonHelper<ROLES>.GetList(condition, nTop);
        }
        
        public static List<ROLES> GetList(ROLESSEARCHCONDITION condition)
        {
            // STORED_PROC_USERGROUP holds the same procedure name as every other list constant.
            return CommonHelper<ROLES>.GetList(condition, Constants.STORED_PROC_USERGROUP);
        }
        public static ROLES GetOne(ROLESSEARCHCONDITION condition){
            return CommonHelper<ROLES>.GetOne(condition);
        }

             
        #endregion

    }
}
