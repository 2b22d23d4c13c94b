/*
 * Queries USERSGROUP rows, either those whose groups are linked to a given menu for a user or all
 * of a user's groups, whose names are joined into one string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TN.ComLib;
using TN.ComLib.File;

namespace SYS.Business
{
    public class UserGroupHelper:TN.ComLib.CommonHelper<SYS.Model.USERSGROUP>
    {
        /// <summary>
        /// {0} is inserted unquoted, so it takes the numeric menu id, and {1} sits inside quotes
        /// for the user id with its quotes doubled.
        /// </summary>
        static string SQL_GROUPMENU = @"SELECT G.*
                                FROM [MENUSGROUP] M
                                INNER JOIN [USERSGROUP] G
                                ON M.GROUP_ID = G.GROUP_ID
                                WHERE MENU_ID = {0} and USER_ID = '{1}'";
        
        public static List<SYS.Model.USERSGROUP> GetListGroupMenu(int mnId, string userId)
        {
            // A null userId becomes an empty string, so only rows with an empty USER_ID can match.
            return GetList(string.Format(SQL_GROUPMENU, mnId, (userId ?? "").Replace("'", "''")));
        }

        public static string GetGroupNameOfUser(string userId, int portalId = -1)
        {
            if (string.IsNullOrEmpty(userId)) return "";
            var condition = new SYS.Model.USERSGROUPSEARCHCONDITION()
            {
                USER_ID = userId,
                GROUP_ID_MORE = "0"
            };
            // portalId -1, the default, leaves PORTAL_ID unset on the condition.
            if (portalId > -1) condition.PORTAL_ID = portalId;
            var gr = CommonHelper<SYS.Model.USERSGROUP>.GetList(condition, 99999);
            if (gr != null && gr.Count > 0)
                return string.Join(";", gr.Select(ug => ug.GROUP_NAME)).Trim(';');
            return "";
        }
    }
}
