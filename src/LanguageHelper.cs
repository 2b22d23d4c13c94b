using System.Collections.Generic;
using TN.ComLib;
using TN.ComLib.Data;
using TN.ComLib.File;
using SYS.Model;

namespace SYS.Business
{
    /// <summary>
    /// Lớp việc lý thông tin LANGUAGES
    /// </summary>
    public class LanguageHelper
    {
        #region Phương thức đặc trưng cho LANGUAGE

        /// <summary>
        /// Hàm lấy danh sách LANGUAGE theo điều kiện tìm kiếm cụ thể.
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static List<LANGUAGES> GetList(LANGUAGESEARCHCONDITION condition, int nCurPage, int nItemPerPage)
        {
            return CommonHelper<LANGUAGES>.GetList(condition, Constants.STORED_PROC_LANGUAGE, nCurPage, nItemPerPage);
        }

        /// <summary>
        /// Hàm lấy danh sách LANGUAGE theo điều kiện tìm kiếm cụ thể.
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static List<LANGUAGES> GetList(LANGUAGESEARCHCONDITION condition)
        {
            return CommonHelper<LANGUAGES>.GetList(condition, Constants.STORED_PROC_LANGUAGE);
        }

        /// <summary>
        /// Fetches at most nTop languages for the condition.
        /// </summary>
        public static List<LANGUAGES> GetList(LANGUAGESEARCHCONDITION condition, int nTop)
        {
            return CommonHelper<LANGUAGES>.GetList(condition, nTop);
        }
        
        public static LANGUAGES GetOne(LANGUAGESEARCHCONDITION condition)
        {
            return CommonHelper<LANGUAGES>.GetOne(condition);
        }

        public static int Insert(LANGUAGES language)
        {
            return CommonHelper<LANGUAGES>.Insert(language);
        }

        /// <summary>
        /// Cập nhật thông tin của ngôn ngữ
        /// </summary>
        /// <param name="language"></param>
        /// <param name="fieldUpdate"></param>
        /// <returns></returns>
        public static int Update(LANGUAGES language, string[] fieldUpdate)
        {
            // The listed fields are taken as the ones to update (exclude flag false), with the row
            // matched on ID.
            return CommonHelper<LANGUAGES>.Update(language, fieldUpdate, false, "ID", language.ID.ToString());
        }

        public static int Update(LANGUAGES language, string[] excludeFieldUpdate, string strFieldName, string strFieldValue)
        {
            // Here the array lists fields to leave out (exclude flag true), and the row is matched
            // by the given field and value.
            return CommonHelper<LANGUAGES>.Update(language, excludeFieldUpdate, true, strFieldName, strFieldValue);
        }

        /// <summary>
        /// Hàm dùng để Update
        /// </summary>
        /// <param name="language"></param>
        /// <param name="arrFields"></param>
        /// <param name="bExclude"></param>
        /// <returns></returns>
        public static int Update(LANGUAGES language, string[] arrFields, bool bExclude, string conditionField, string conditionValue)
        {
            // bExclude chooses whether arrFields lists the fields to update (false) or the fields
            // to skip (true).
            return CommonHelper<LANGUAGES>.Update(language, arrFields, bExclude, conditionField, conditionValue);
        }
        #endregion
    }
}
