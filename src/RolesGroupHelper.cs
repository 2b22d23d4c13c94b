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
    /// Generic form: the type argument T sets which model CommonHelper works on.
    /// </summary>
    public class RolesGroupHelper<T> : CommonHelper<T>
    {
    }
    /// <summary>
    /// Lớp việc lý thông tin ROLESGROUP
    /// </summary>
    public class RolesGroupHelper
    {
        

        #region Phương thức đặc trưng cho ROLESGROUP

        public static List<ROLESGROUP> GetList(ROLESGROUPSEARCHCONDITION condition, int nTop)
        {
            return CommonHelper<ROLESGROUP>.GetList(condition, nTop);
        }
        
        public static List<ROLESGROUP> GetList(ROLESGROUPSEARCHCONDITION condition)
        {
            return CommonHelper<ROLESGROUP>.GetList(condition, Constants.STORED_PROC_USERGROUP);
        }
        public static ROLESGROUP GetOne(ROLESGROUPSEARCHCONDITION condition){
            return CommonHelper<ROLESGROUP>.GetOne(condition);
        }

        public static int Insert(ROLESGROUP rolesGroup)
        {
            // ID is passed as the column to leave out of the insert.
            return CommonHelper<ROLESGROUP>.Insert(rolesGroup, new string[]{"ID"});
        }
        /// <summary>
        /// Hàm dùng để update
        /// </summary>
        /// <param name="roleGroup"></param>
        public static int Update(ROLESGROUP roleGroup)
        {
            // Only ROLE_ID is written, to the row with this ID.
            return CommonHelper<ROLESGROUP>.Update(roleGroup, new string[] { "ROLE_ID" }, false, "ID", roleGroup.ID.ToString());
        }

        /// <summary>
        /// Hàm dùng để delete
        /// </summary>
        /// <param name="strGroupId"></param>
        public static int Delete(string strGroupId)
        {
            // Removes all role links of the group.
            return CommonHelper<ROLESGROUP>.Delete("GROUP_ID", strGroupId);
        }

        /// <summary>
        /// Hàm dùng để đếm
        /// </summary>
        /// <param name="condition"></param>
        public static int Count(ROLESGROUPSEARCHCONDITION condition)
        {
            return CommonHelper<ROLESGROUP>.Count("*", condition);
        }
           

        #endregion
    }
}
