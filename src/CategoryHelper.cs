using System;
using System.Collections.Generic;
using TN.ComLib;
using TN.ComLib.Data;
using TN.ComLib.File;
using SYS.Model;

namespace SYS.Business
{
    /// <summary>
    /// Lớp việc lý thông tin Category
    /// </summary>
    public class CategoryHelper<T> : CommonHelper<T>
    {
    }

    public class CategoryHelper
    {
        
        /// <summary>
        /// Recursive CTE: starts at the row with CAT_ID {0} and repeatedly joins children by
        /// parent_id, all restricted to language {1}, so the result is that category plus every
        /// descendant.
        /// </summary>
        private const string SQL_INHERITANCE = @"WITH t AS(SELECT * FROM [CATEGORIES] WHERE LANGUAGE = '{1}' and CAT_ID = {0}
          UNION ALL
          SELECT c.* FROM t p JOIN [CATEGORIES] c ON c.parent_id = p.CAT_ID and c.LANGUAGE = '{1}')
            SELECT* FROM t";

        /// <summary>
        /// Returns the CAT_ID values of matching categories joined by the separator, e.g. "3|7|12";
        /// a null condition or no rows gives an empty string, and an empty separator falls back to
        /// "|".
        /// </summary>
        public static string GetListCatIds(CATEGORIESSEARCHCONDITION condition, string separator = "|")
        {
            string strReturn = "";
            if (condition == null)
            {
                return strReturn;
            }
            if (String.IsNullOrEmpty(separator))
            {
                separator = "|";
            }
            // The top limit of 999900 is passed so that, in practice, every matching category is
            // listed.
            List<CATEGORIES> cats = GetList(condition, 999900);
            if (cats != null && cats.Count > 0)
            {
                string prefix = "";
                foreach (CATEGORIES item in cats)
                {
                    // prefix is empty only before the first id, so the separator goes between ids
                    // and never leads or trails.
                    strReturn += prefix + item.CAT_ID;
                    prefix = separator;
                }
            }
            return strReturn;
        }

        /// <summary>
        /// Hàm lấy danh sách Category theo điều kiện tìm kiếm cụ thể.
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static List<CATEGORIES> GetList(CATEGORIESSEARCHCONDITION condition)
        {
            return CommonHelper<CATEGORIES>.GetList(condition, Constants.STORE_PROC_CATEGORY);
        }

        /// <summary>
        /// Hàm lấy danh sách Category theo điều kiện tìm kiếm cụ thể.
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static List<CATEGORIES> GetList(CATEGORIESSEARCHCONDITION condition, int nCurPage, int nItemPerPage)
        {
            return CommonHelper<CATEGORIES>.GetList(condition, Constants.STORE_PROC_CATEGORY, nCurPage, nItemPerPage);
        }

        /// <summary>
        /// Fetches at most nTop rows for the condition.
        /// </summary>
        public static List<CATEGORIES> GetList(CATEGORIESSEARCHCONDITION condition, int nTop)
        {
            return CommonHelper<CATEGORIES>.GetList(condition, nTop);
        }
        
        public static CATEGORIES GetOne(CATEGORIESSEARCHCONDITION condition)
        {
            return CommonHelper<CATEGORIES>.GetOne(condition);
        }

        public static int Insert(CATEGORIES category)
        {
            return CommonHelper<CATEGORIES>.Insert(category);
        }

        public static int Update(CATEGORIES category)
        {
            // Matches the row to update on its ID column, not on CAT_ID.
            return CommonHelper<CATEGORIES>.Update(category, "ID", category.ID.ToString());
        }

        public static int Delete(string catId)
        {
            // Deletes by CAT_ID, whereas Update matches on ID.
            return CommonHelper<CATEGORIES>.Delete("CAT_ID", catId);
        }

        /// <summary>
        /// Hàm dùng để lấy tổng số trang theo đien kiện tìm kiếm
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="nItemsPerPage"></param>
        /// <param name="nTotalItems"></param>
        /// <returns></returns>
        public static int GetTotalPages(CATEGORIESSEARCHCONDITION condition, int nItemsPerPage, ref int nTotalItems)
        {
            // nTotalItems receives the total row count; the return value is the page count.
            return CommonHelper<CATEGORIES>.GetTotalPages(condition, Constants.STORE_PROC_CATEGORY, nItemsPerPage, ref nTotalItems);
        }

        /// <summary>
        /// Hàm dùng để phục vụ phan trang
        /// </summary>
        /// <param name="nCurPage"></param>
        /// <param name="nTotalPages"></param>
        /// <returns></returns>
        public static string Pagination(int nCurPage, int nTotalPages, string link)
        {
            return CommFuncs.Pagination(nCurPage, nTotalPages, link, 0);
        }

        /// <summary>
        /// Lấy danh mục trên ngọn
        /// </summary>
        /// <param name="cat"></param>
        /// <param name="cats"></param>
        /// <param name="catView"></param>
        public static void GetCategory(CATEGORIES cat, List<CATEGORIES> cats, ref List<CATEGORIES> catView)
        {
            foreach (CATEGORIES item in cats)
            {
                if (item.PARENT_ID == cat.CAT_ID)
                {
                    catView.Add(item);
                    GetCategory(item, cats, ref catView);
                }
            }
        }

        /// <summary>
        /// Builds a flat, tree-ordered list: either the subtree under condition.PARENT_ID, or, when
        /// that is 0 or less, every level-1 category, each followed by its subtree.
        /// </summary>
        public static List<CATEGORIES> GetCategoryItem(CATEGORIESSEARCHCONDITION condition)
        {
            List<CATEGORIES> catOne = new List<CATEGORIES>();
            // The requested parent is kept before PARENT_ID is set to -1 so the query loads all
            // categories. The caller's condition object is left changed.
            int iParentId = condition.PARENT_ID;
            condition.PARENT_ID = -1;
            List<CATEGORIES> cats = CategoryHelper.GetList(condition);
            if (cats != null)
            {
                // Sorting by PARENT_ID, then SORT_ORDER, makes siblings come out in their
                // SORT_ORDER during the recursive walk.
                cats.Sort(delegate(CATEGORIES cat1, CATEGORIES cat2)
                {
                    int iCompare = cat1.PARENT_ID.CompareTo(cat2.PARENT_ID);
                    if (iCompare == 0)
                        return cat1.SORT_ORDER.CompareTo(cat2.SORT_ORDER);
                    else
                        return iCompare;
                });
                
                if (iParentId > 0)
                {
                    foreach (CATEGORIES item in cats)
                    {
                        // The parent is found by CAT_ID, as children link to it; the start node
                        // itself is not added, only its descendants.
                        if (item.CAT_ID == iParentId)
                        {
                            CategoryHelper.GetCategory(item, cats, ref catOne);
                            break;
                        }
                    }
                }
                else
                {
                    foreach (CATEGORIES item in cats)
                    {
                        if (item.LEVEL == 1)
                        {
                            catOne.Add(item);
                            CategoryHelper.GetCategory(item, cats, ref catOne);
                        }
                    }
                }
            }
            return catOne;
        }

        /// <summary>
        /// Lấy danh mục kế thừa theo cấp
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static List<CATEGORIES> GetListCatInheritance(CATEGORIESSEARCHCONDITION condition)
        {
            // Single quotes in the language are doubled because it is placed inside a quoted SQL
            // literal; CAT_ID is formatted in unquoted.
            string strSQL = string.Format(CategoryHelper.SQL_INHERITANCE, condition.CAT_ID, (condition.LANGUAGE ?? "").Replace("'", "''"));

            return CommonHelper<CATEGORIES>.GetList(strSQL);
            
        }
    }
}
