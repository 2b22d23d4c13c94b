/*
 * Builds SQL text for staff lookups on USERS and USERSGROUP, and wraps CommonHelper, DBAccess and
 * PermissionHelper calls for user and group records. The staff queries fill format templates with
 * values passed through SqlEscape, and BranchLike or QuotedList turn a comma or semicolon
 * separated string into a SQL condition or IN list. The staff and some single-record methods log
 * failures and return null or 0 instead of throwing. The list methods drop the "root" account from
 * their results. Account2MailHtml picks a mail template by language from an XML file and fills in
 * the user's name and a link.
 */
using System;
using System.Collections.Generic;
using SYS.Model;
using TN.ComLib;
using TN.ComLib.DB;
using TN.ComLib.File;

namespace SYS.Business
{
    public partial class UserHelper
    {
        /// <summary>
        /// {0} is a pattern matched with LIKE against GROUP_ID, and {1} is the inside of a quoted
        /// IN list, so a caller passes 3','4 to get IN ('3','4').
        /// </summary>
        private const string SQL_GETSTAFFINFO_BRANCH_MAIN = "SELECT * FROM USERS WHERE USER_ID IN (SELECT USER_ID FROM USERSGROUP WHERE GROUP_ID LIKE '{0}') AND BRANCH_MAIN_ID IN ('{1}') AND STATUS = 1 ORDER BY LAST_NAME";

        /// <summary>
        /// {1} takes the clause from BranchLike, which is empty or starts with " AND", so it joins
        /// straight onto the group condition.
        /// </summary>
        private const string SQL_GETSTAFFINFO = "SELECT * FROM USERS WHERE USER_ID IN (SELECT USER_ID FROM USERSGROUP WHERE GROUP_ID LIKE '{0}') {1} AND STATUS = 1 ORDER BY LAST_NAME";

        private const string SQL_GETSTAFFINFO_NOT_BRANCH = "SELECT * FROM USERS WHERE USER_ID IN (SELECT USER_ID FROM USERSGROUP WHERE GROUP_ID LIKE '{0}') AND STATUS = 1 ORDER BY LAST_NAME";

        /// <summary>
        /// Returns only distinct USER_ID and FULL_NAME, for users whose groups map to a location in
        /// {0}; {1} is a BranchLike clause.
        /// </summary>
        private const string SQL_GETSTAFFINFO_WITH_LOC = @"SELECT DISTINCT u.USER_ID,u.FULL_NAME FROM USERS AS u INNER JOIN (SELECT g.USER_ID,l.LOC_ID FROM USERSGROUP AS g INNER JOIN INV_LOCATIONSGROUP AS l ON g.GROUP_ID = l.GROUP_ID ) AS a On a.USER_ID = u.USER_ID WHERE LOC_ID IN ({0}) {1} AND STATUS = 1 ORDER BY FULL_NAME";

        /// <summary>
        /// Same as SQL_GETSTAFFINFO_WITH_LOC, but {2} also limits the location groups used in the
        /// join to a quoted group list.
        /// </summary>
        private const string SQL_GETSTAFFINFO_WITH_LOC_GROUP = "SELECT DISTINCT u.USER_ID,u.FULL_NAME FROM USERS AS u INNER JOIN (SELECT g.USER_ID,l.LOC_ID FROM USERSGROUP AS g INNER JOIN INV_LOCATIONSGROUP AS l ON g.GROUP_ID = l.GROUP_ID WHERE l.GROUP_ID IN ({2})) AS a On a.USER_ID = u.USER_ID WHERE LOC_ID IN ({0}) {1} AND STATUS = 1 ORDER BY FULL_NAME";

        /// <summary>
        /// Doubles each single quote so a value placed inside '...' in the SQL text stays one
        /// literal; null passes through as null.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Splits on commas, trims spaces and any outer single quotes from each item, escapes it
        /// and requotes it; "a, 'b'" becomes 'a','b'.
        /// </summary>
        private static string QuotedList(string values)
        {
            string[] items = values.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = "'" + SqlEscape(items[i].Trim().Trim('\'')) + "'";
            }
            return string.Join(",", items);
        }

        /// <summary>
        /// Returns "" for a null or empty branch string, so the query keeps no branch filter.
        /// </summary>
        private static string BranchLike(string branchId, bool onlyBranchMain = false)
        {
            if (string.IsNullOrEmpty(branchId)) return "";

            branchId = SqlEscape(branchId);

            if (onlyBranchMain)
            {
                // Treats ';' and ',' as the same separator; "1;2" gives " AND (BRANCH_MAIN_ID IN
                // ('1','2'))".
                return " AND (BRANCH_MAIN_ID IN ('" + branchId.Trim(',').Trim(';').Replace(";", ",").Replace(",", "','") + "'))";
            }

            // BRANCH_ID is matched as a ';'-delimited list; "1;2;" trims to "1;2" and then splits
            // to ["1","2"].
            string[] lstBranch = branchId.Trim(',').Trim(';').Replace(";", ",").Split(',');
            if (lstBranch != null && lstBranch.Length > 0)
            {
                for (int i = 0; i < lstBranch.Length; i++)
                {
                    lstBranch[i] = " BRANCH_ID LIKE '%;" + lstBranch[i] + ";%'";
                }

                // Items are joined with OR, so "1,2" gives " AND ( BRANCH_ID LIKE '%;1;%' OR
                // BRANCH_ID LIKE '%;2;%')".
                return " AND (" + string.Join(" OR ", lstBranch) + ")";
            }
            return "";
        }

        public static List<USERS> GetStaffInfo_DS(string groupId, string branchId, bool onlyBranchMain = false)
        {
            try
            {
                // A branch of "0", or an empty branch when onlyBranchMain is set, gives null and
                // not an empty list.
                if ((onlyBranchMain && string.IsNullOrEmpty(branchId)) || branchId == "0") return null;

                if (!string.IsNullOrEmpty(branchId) && branchId != "0")
                {
                    if (onlyBranchMain)
                    {
                        // "3;4" becomes "3,4" and then 3','4, which the template wraps in IN
                        // ('...').
                        return CommonHelper<USERS>.GetList(string.Format(SQL_GETSTAFFINFO_BRANCH_MAIN, SqlEscape(groupId), SqlEscape(branchId.Trim(';').Replace(";", ",")).Replace(",", "','")));
                    }
                    return CommonHelper<USERS>.GetList(string.Format(SQL_GETSTAFFINFO, SqlEscape(groupId), BranchLike(branchId)));
                }

                // Reached only when branchId is null or empty, so all active users of the group
                // are listed.
                return CommonHelper<USERS>.GetList(string.Format(SQL_GETSTAFFINFO_NOT_BRANCH, SqlEscape(groupId)));
            }
            catch (Exception ex)
            {
                Log.Write("GetStaffInfo_DS", ex.Source, ex.Message, ex.StackTrace);
                return null;
            }
        }

        public static List<USERS> GetStaffInfo_WareHouse(string loc_code, string branchId, string groupIds = "", bool onlyBranchMain = false)
        {
            try
            {
                // Returns null unless both a real branch (not "0") and a location code are given.
                if (!string.IsNullOrEmpty(branchId) && branchId != "0" && !string.IsNullOrEmpty(loc_code))
                {
                    // A location string "A,B" becomes 'A','B' for the IN list.
                    if (string.IsNullOrEmpty(groupIds)) return CommonHelper<USERS>.GetList(string.Format(SQL_GETSTAFFINFO_WITH_LOC, "'" + SqlEscape(loc_code).Replace(",", "','") + "'", BranchLike(branchId, onlyBranchMain)));
                    else
                    {
                        // Semicolons are turned into commas so QuotedList splits both forms.
                        groupIds = groupIds.Trim(',').Trim(';').Replace(';', ',');
                        return CommonHelper<USERS>.GetList(string.Format(SQL_GETSTAFFINFO_WITH_LOC_GROUP, "'" + SqlEscape(loc_code).Replace(",", "','") + "'", BranchLike(branchId, onlyBranchMain), QuotedList(groupIds)));
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                Log.Write("GetStaffInfo_WareHouse", ex.Source, ex.Message, ex.StackTrace);
                return null;
            }
        }

        public static USERS GetOne(string strUserName)
        {
            // Unlike the condition overload, this overload does not catch exceptions from
            // CommonHelper.
            return CommonHelper<USERS>.GetOne(new USERSEARCHCONDITION { USER_ID = strUserName, SEARCH_TYPE=" = " });
        }

        public static USERS GetOne(USERSEARCHCONDITION condition)
        {
            try
            {
                return CommonHelper<USERS>.GetOne(condition);
            }
            catch (Exception ex)
            {
                Log.Write("GetOne", ex.Source, ex.Message, ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Removes at most one user, the first whose USER_ID matches case-insensitively. The break
        /// stops the foreach right after Remove, because going on would make the enumerator throw
        /// on the changed list.
        /// </summary>
        private static List<USERS> RemoveUserAt(List<USERS> usrs, string userRemove)
        {
            if (usrs != null && usrs.Count > 0)
            {
                foreach (USERS u in usrs)
                {
                    if (u.USER_ID.ToLower().Equals(userRemove.ToLower()))
                    {
                        usrs.Remove(u);
                        break;
                    }
                }
            }
            return usrs;
        }

        public static List<USERS> GetList(USERSEARCHCONDITION condition)
        {
            // Hides the "root" account from the list.
            return RemoveUserAt(CommonHelper<USERS>.GetList(condition, Constants.STORED_PROC_USER), "root");
        }

        public static List<USERS> GetList(USERSEARCHCONDITION condition, int nCurPage, int nItemPerPage)
        {
            // The "root" account is removed after paging, so a page holding it comes back one item
            // short.
            return RemoveUserAt(CommonHelper<USERS>.GetList(condition, Constants.STORED_PROC_USER, nCurPage, nItemPerPage), "root");
        }

        public static int Insert(USERS user)
        {
            return CommonHelper<USERS>.Insert(user, "ID");
        }

        public static int Update(USERS user)
        {
            return CommonHelper<USERS>.Update(user, "USER_ID", user.USER_ID);
        }

        public static int Update(USERS user, string[] strFieldUpdate)
        {
            return CommonHelper<USERS>.Update(user, strFieldUpdate, false, "USER_ID", user.USER_ID);
        }

        public static int Delete(string strUserName)
        {
            return CommonHelper<USERS>.Delete("USER_ID", strUserName);
        }

        public static string[] IsAuthenticated(string userId, string pwd, string groupIds)
        {
            return PermissionHelper.IsAuthenticated(userId, pwd, groupIds, -1);
        }

        public static int GetTotalPages(USERSEARCHCONDITION condition, int nItemsPerPage, ref int nTotalItems)
        {
            return CommonHelper<USERS>.GetTotalPages(condition, Constants.STORED_PROC_USER, nItemsPerPage, ref nTotalItems);
        }

        public static string Pagination(int nCurPage, int nTotalPages, string link)
        {
            return CommFuncs.Pagination(nCurPage, nTotalPages, link, 0);
        }

        public static int UpdateUserSomeField(USERS user)
        {
            try
            {
                // The row is chosen by the escaped USER_ID. An exception is logged and reported as
                // 0 rows.
                return DBAccess<USERS>.Update(user, new string[] { "USERCODE", "PASSWORD", "USER_ID", "ID" }, true, "WHERE USER_ID='" + SqlEscape(user.USER_ID) + "'");
            }
            catch (Exception ex)
            {
                Log.Write("UpdateUserSomeField", ex.Source, ex.Message, ex.StackTrace);
                return 0;
            }
        }

        public static List<USERSGROUP> GetListGroup(USERSGROUPSEARCHCONDITION condition)
        {
            return CommonHelper<USERSGROUP>.GetList(condition, Constants.STORED_PROC_USERGROUP);
        }

        public static int InsertGroup(USERSGROUP userGroup)
        {
            return CommonHelper<USERSGROUP>.Insert(userGroup, "ID");
        }

        public static int DeleteGroup(string strGroupId)
        {
            return CommonHelper<USERSGROUP>.Delete("GROUP_ID", strGroupId);
        }

        /// <summary>
        /// Returns null when the file is empty, when it parses to no templates, or when an
        /// exception is thrown.
        /// </summary>
        public static ACCOUNT_MAIL_TEMPLATE Account2MailHtml(USERS user, string strFile, string strLanguage, string strLink)
        {
            try
            {
                string strBody = FileUtil.Read(strFile);
                if (string.IsNullOrEmpty(strBody))
                {
                    return null;
                }

                if (string.IsNullOrEmpty(strLanguage))
                {
                    // An empty language falls back to Vietnamese ("vi").
                    strLanguage = "vi";
                }

                List<ACCOUNT_MAIL_TEMPLATE> lst = TN.ComLib.XML.DataParse<ACCOUNT_MAIL_TEMPLATE>.FromDataSetXml2List(strBody);
                if (lst != null && lst.Count > 0)
                {
                    int indx = 0;
                    foreach (ACCOUNT_MAIL_TEMPLATE item in lst)
                    {
                        // The language is compared case-insensitively, so "EN" matches "en", and
                        // the first match wins.
                        if (item.LANGUAGE.ToUpper().Equals(strLanguage.ToUpper()))
                        {
                            break;
                        }

                        indx++;
                    }

                    // indx equals Count only when no template matched, and then the "VI" template
                    // is looked up.
                    if (indx == lst.Count)
                    {
                        indx = lst.FindIndex(item => item.LANGUAGE.ToUpper().Equals("VI"));
                    }

                    // BODY is rebuilt from BODY1, so any earlier value of BODY is replaced.
                    lst[indx].BODY = lst[indx].BODY1;

                    // Only BODY2 gets the [USER_NAME] and [LINK] placeholders replaced. BODY3,
                    // BODY4 and NOTE are appended unchanged.
                    lst[indx].BODY += lst[indx].BODY2.Replace("[USER_NAME]", user.FULL_NAME).Replace("[LINK]", strLink);
                    lst[indx].BODY += lst[indx].BODY3;
                    lst[indx].BODY += lst[indx].BODY4;
                    lst[indx].BODY += lst[indx].NOTE;

                    return lst[indx];
                }
            }
            catch (Exception ex)
            {
                Log.Write("Account2MailHtml", ex.Source, ex.Message, ex.StackTrace);
            }
            return null;
        }
    }

}
