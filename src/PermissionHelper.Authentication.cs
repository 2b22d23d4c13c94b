/*
 * Checks user logins and role and group membership against the user, group and menu tables,
 * combining hashed-password lookups through UserHelper, raw SQL counts through DBAccess and
 * condition queries through CommonHelper. Every IsAuthenticated overload and IsAuthenticatedAD
 * first requires Compare to accept the host held in the static m_host, so SetHost must run before
 * any of them can succeed. Roles are bit masks: a user or group row passes only when every bit of
 * the requested mask is present in its ROLE_ID. Methods wrapped in try/catch log failures and
 * return null, 0 or a default role, while VerifyRole, VerifyRoleAD and GetPermissionLogin let
 * exceptions propagate.
 */
using System;
using System.Linq;
using TN.ComLib.DB;
using TN.ComLib.File;
using TN.ComLib.Security;
using TN.ComLib;

namespace SYS.Business
{
    public class PermissionHelper
    {
        #region [ SQL ]

        /// <summary>
        /// Only a WHERE fragment: {0} takes the user id and {1} the password, and only rows with
        /// STATUS 1 match.
        /// </summary>
        public const string SQL_ISAUTHENTICATED = " WHERE USER_ID='{0}' AND PASSWORD='{1}' AND [STATUS]=1";
        /// <summary>
        /// Lists the distinct groups of a user with STATUS 1, highest GROUP_ID first;
        /// UserGroups(string) fills {0} with the user id after doubling its quotes.
        /// </summary>
        public const string SQL_USERGROUPS = "SELECT DISTINCT g.GROUP_ID FROM USERSGROUP AS g INNER JOIN USERS AS u ON u.USER_ID=g.USER_ID WHERE u.USER_ID='{0}' AND u.[STATUS]=1 ORDER BY g.GROUP_ID DESC";
        public const string SQL_USEREXISTINGROUP = "SELECT COUNT(u.USER_ID) FROM USERS AS u INNER JOIN USERSGROUP AS g ON u.USER_ID=g.USER_ID WHERE u.USER_ID='{0}' AND g.GROUP_ID={1} AND u.[STATUS]=1";
        /// <summary>
        /// {1} takes the OR chain of g.GROUP_ID tests built by UserExistInGroup(string, string), so
        /// the count covers membership in any of the listed groups.
        /// </summary>
        public const string SQL_USEREXISTINGROUP_EX = "SELECT COUNT(u.USER_ID) FROM USERS AS u INNER JOIN USERSGROUP AS g ON u.USER_ID=g.USER_ID WHERE u.USER_ID='{0}' AND ({1}) AND u.[STATUS]=1";
        public const string SQL_GETMENUBYUSER = "SELECT DISTINCT m.* " +
                                                "FROM MENUS AS m INNER JOIN MENUSGROUP AS mg ON m.MENU_ID=mg.MENU_ID " +
                                                "INNER JOIN USERSGROUP AS ug ON ug.GROUP_ID=mg.GROUP_ID " +
                                                "WHERE ug.USER_ID='{0}' ORDER BY m.[ORDER]";
        /// <summary>
        /// {1} appears twice, so roles 5 yields ROLE_ID &amp; 5=5, which holds only when both bit 1
        /// and bit 4 are set; in T-SQL &amp; binds tighter than =.
        /// </summary>
        public const string SQL_ISAUTHENTICATED_BY_ROLES = " SELECT COUNT(*) FROM USERSGROUP WHERE USER_ID=N'{0}' AND ROLE_ID & {1}={1}";
        /// <summary>
        /// Same bit test as SQL_ISAUTHENTICATED_BY_ROLES, narrowed to one group; {2} is inserted
        /// unquoted, so it must be a number.
        /// </summary>
        public const string SQL_ISAUTHENTICATED_BY_ROLES_GROUP = " SELECT COUNT(*) FROM USERSGROUP WHERE USER_ID=N'{0}' AND ROLE_ID & {1}={1} AND GROUP_ID={2}";
        public const string SQL_ISAUTHENTICATED_BY_ROLES_AD = " SELECT COUNT(*) FROM USERSGROUP_AD WHERE USER_ID=N'{0}' AND ROLE_ID & {1}={1}";
        /// <summary>
        /// TOP 1 with ORDER BY ROLE_ID DESC picks the numerically largest ROLE_ID among the user's
        /// groups linked to the menu, not a union of their bits.
        /// </summary>
        public const string SQL_GETROLE = "SELECT TOP 1 U.ROLE_ID FROM [USERSGROUP] AS U INNER JOIN [MENUSGROUP] AS M ON M.GROUP_ID=U.GROUP_ID WHERE M.MENU_ID='{0}' AND U.USER_ID='{1}' ORDER BY ROLE_ID DESC";
        public const string SQL_GETPERMISSION = "SELECT L.* FROM USERSGROUP AS U INNER JOIN MENUSGROUP AS G ON U.GROUP_ID=G.GROUP_ID INNER JOIN MENUS AS L ON G.MENU_ID=L.MENU_ID WHERE U.USER_ID='{0}'";

        #endregion

        /// <summary>
        /// Host checked by Compare before every authentication; it starts empty and is static, so
        /// one SetHost call applies to all callers in the process.
        /// </summary>
        private static string m_host = "";
        public static void SetHost(string host)
        {
            m_host = host;
        }
        /// <summary>
        /// A null or empty host returns false without creating a License; otherwise the result is
        /// whatever License.Compare returns for the host and the key literal.
        /// </summary>
        public static bool Compare(string host)
        {
            if (string.IsNullOrEmpty(host))
            {
                return false;
            }

            var oldHost = new License().Compare(host, "YOUR_LICENSE_KEY");
            return oldHost;
        }

        /// <summary>
        /// Authenticates with a caller-supplied condition whose other fields go to GetOne
        /// unchanged; unlike the string overload, STATUS is not forced to 1 here. A user is
        /// returned only when GetOne finds a match for the hashed password and ROLE_ID holds every
        /// bit of roles, and roles below 1 is rejected before any lookup.
        /// </summary>
        public static SYS.Model.USERS IsAuthenticated(SYS.Model.USERSEARCHCONDITION condition, string strPwd, int roles)
        {
            try
            {
                if (condition == null || string.IsNullOrEmpty(condition.USER_ID) || string.IsNullOrEmpty(strPwd) || roles < 1)
                {
                    return null;
                }
                if (!Compare(m_host))
                {
                    return null;
                }

                // Overwrites PASSWORD on the caller's object with the hash, so the query never
                // sees the plain text and the caller holds the hashed value afterwards.
                condition.PASSWORD = Encryptor.encryptMD5(strPwd, true, "YOUR_ENCRYPTION_KEY");
                var usr = UserHelper.GetOne(condition);
                if (usr == null)
                {
                    return null;
                }

                // All requested bits must be present: with roles 5, ROLE_ID 7 passes because 7 & 5
                // = 5, but ROLE_ID 6 fails because 6 & 5 = 4.
                if ((usr.ROLE_ID & roles) != roles)
                {
                    return null;
                }
                return usr;
            }
            catch (Exception ex)
            {
                // Any exception from the hash or the lookup is logged under this method's name and
                // falls through to the final return null.
                Log.Write(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }
        /// <summary>
        /// check login/pass tren he thong
        /// </summary>
        /// <param name="strUserId"></param>
        /// <param name="strPwd"></param>
        /// <returns></returns>
        public static SYS.Model.USERS IsAuthenticated(string strUserId, string strPwd, int roles)
        {
            try
            {
                if (string.IsNullOrEmpty(strUserId) || string.IsNullOrEmpty(strPwd) || roles < 1)
                {
                    return null;
                }
                if (!Compare(m_host))
                {
                    return null;
                }

                // STATUS 1 restricts the match to users with that status, and the password is
                // compared only in hashed form, so stored passwords must come from the same
                // Encryptor call and key.
                var searchCondition = new SYS.Model.USERSEARCHCONDITION()
                {
                    USER_ID = strUserId, STATUS = 1,
                    PASSWORD = Encryptor.encryptMD5(strPwd, true, "YOUR_ENCRYPTION_KEY")
                };
                var usr = UserHelper.GetOne(searchCondition);
                if (usr == null)
                {
                    return null;
                }

                if ((usr.ROLE_ID & roles) != roles)
                {
                    return null;
                }
                return usr;
            }
            catch (Exception ex)
            {
                Log.Write(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        /// <summary>
        /// Kiểm tra tài khoản user có đủ Role permission hay không
        /// --> check user có hiện hành hay không trên hệ thống DB ứng dụng
        /// </summary>
        /// <param name="strUserId"></param>
        /// <param name="strPwd"></param>
        /// <param name="roles"></param>
        /// <returns></returns>
        public static SYS.Model.USERS IsAuthenticatedAD(string strUserId, string strPwd, int roles)
        {
            try
            {
                if (string.IsNullOrEmpty(strUserId) || string.IsNullOrEmpty(strPwd) || roles < 1)
                {
                    return null;
                }
                //kiem tra xem co hien hanh khong
                if (!Compare(m_host))
                {
                    return null;
                }

                // Performs the same lookup and role test as IsAuthenticated(string, string, int):
                // a user with STATUS 1, the matching password hash and every requested role bit.
                var searchCondition = new SYS.Model.USERSEARCHCONDITION()
                {
                    USER_ID = strUserId, STATUS = 1,
                    PASSWORD = Encryptor.encryptMD5(strPwd, true, "YOUR_ENCRYPTION_KEY")
                };
                var usr = UserHelper.GetOne(searchCondition);
                if (usr == null)
                {
                    return null;
                }

                if ((usr.ROLE_ID & roles) != roles)
                {
                    return null;
                }
                return usr;
            }
            catch (Exception ex)
            {
                Log.Write(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        /// <summary>
        /// Returns a two-element array of the first matching user's USER_ID and FULL_NAME, or null.
        /// STATUS and PASSWORD are written onto the caller's condition before GetList, replacing
        /// whatever the caller had set.
        /// </summary>
        public static string[] IsAuthenticated(SYS.Model.USERSEARCHCONDITION condition, string strPwd)
        {
            try
            {
                if (condition == null || string.IsNullOrEmpty(condition.USER_ID) || string.IsNullOrEmpty(strPwd))
                {
                    return null;
                }
                if (!Compare(m_host))
                {
                    return null;
                }

                condition.STATUS = 1;
                condition.PASSWORD = Encryptor.encryptMD5(strPwd, true, "YOUR_ENCRYPTION_KEY");
                var usr = UserHelper.GetList(condition);

                if (usr != null && usr.Count > 0)
                {
                    // Only the first row is used, and its USER_ID is not compared with anything,
                    // so the returned id is the database's value.
                    return new string[] { usr[0].USER_ID, usr[0].FULL_NAME };
                }
            }
            catch (Exception ex)
            {
                Log.Write(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }
        /// <summary>
        /// check login/pass tren he thong
        /// </summary>
        /// <param name="strUserId"></param>
        /// <param name="strPwd"></param>
        /// <returns></returns>
        public static string[] IsAuthenticated(string strUserId, string strPwd)
        {
            try
            {
                if (string.IsNullOrEmpty(strUserId) || string.IsNullOrEmpty(strPwd))
                {
                    return null;
                }
                if (!Compare(m_host))
                {
                    return null;
                }

                var usr = UserHelper.GetList(new SYS.Model.USERSEARCHCONDITION() { USER_ID = strUserId, STATUS = 1, PASSWORD = Encryptor.encryptMD5(strPwd, true, "YOUR_ENCRYPTION_KEY") });

                // String.Equals is an ordinal, case-sensitive comparison, so a row whose USER_ID
                // differs from strUserId only in letter case yields null; on success the array
                // echoes strUserId as passed in.
                if (usr != null && usr.Count > 0 && usr[0].USER_ID.Equals(strUserId))
                {
                    return new string[] { strUserId, usr[0].FULL_NAME };
                }
            }
            catch (Exception ex)
            {
                Log.Write(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }
        /// <summary>
        /// kiem tra tai khoan xem co trong nhom hay khong
        /// </summary>
        /// <param name="strUserId"></param>
        /// <param name="strPwd"></param>
        /// <param name="strGroupIds"></param>
        /// <returns></returns>
        public static string[] IsAuthenticated(string strUserId, string strPwd, string strGroupIds, int portalId = -1)
        {
            try
            {
                // strGroupIds is a semicolon-separated id list, and one made only of semicolons
                // counts as empty. A null strGroupIds throws at Trim, which the catch logs before
                // returning null.
                if (string.IsNullOrEmpty(strUserId) || string.IsNullOrEmpty(strPwd) || string.IsNullOrEmpty(strGroupIds.Trim(new char[] { ';' })))
                {
                    return null;
                }
                if (!Compare(m_host))
                {
                    return null;
                }

                // portalId feeds both the user lookup and the group check, so the user must exist
                // and belong to a listed group under the same portal value.
                var usr = UserHelper.GetList(new SYS.Model.USERSEARCHCONDITION() { USER_ID = strUserId, STATUS = 1, PASSWORD = Encryptor.encryptMD5(strPwd, true, "YOUR_ENCRYPTION_KEY"), PORTAL_ID = portalId });

                if (usr != null && usr.Count > 0 && usr[0].USER_ID.Equals(strUserId))
                {
                    // Any positive count means membership in at least one listed group; for
                    // ";3;5;" the overload below counts with GROUP_ID_IN "3,5".
                    if (UserExistInGroup(strUserId, strGroupIds, portalId) > 0)
                    {
                        return new string[] { strUserId, usr[0].FULL_NAME };
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                Log.Write(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        /// <summary>
        /// Grants login when any of the user's group rows (at most 99999 fetched) has a ROLE_ID
        /// whose bits, masked with ROLE_LOGIN, equal exactly ROLE_LOGIN_SITE or ROLE_LOGIN_ADMIN;
        /// the loop stops at the first such row. A null or empty list gives false.
        /// </summary>
        public static bool GetPermissionLogin(string userID, int portalId = -1)
        {
            bool permission = false;
            var lstGroup = CommonHelper<SYS.Model.USERSGROUP>.GetList(
                    new SYS.Model.USERSGROUPSEARCHCONDITION() { USER_ID = userID, PORTAL_ID = portalId }, 99999);
            if (lstGroup == null)
            {
                permission = false;
            }
            else
            {
                foreach (var item in lstGroup)
                {
                    if ((Constants.ROLE_LOGIN & item.ROLE_ID) == Constants.ROLE_LOGIN_SITE || (Constants.ROLE_LOGIN & item.ROLE_ID) == Constants.ROLE_LOGIN_ADMIN)
                    {
                        permission = true;
                        break;
                    }
                    else
                    {
                        permission = false;
                    }
                }
            }
            return permission;

        }
        /// <summary>
        /// Tests only the single row GetOne returns for the condition, and all bits of roles must
        /// be in that row's ROLE_ID.
        /// </summary>
        public static bool VerifyRole(SYS.Model.USERSGROUPSEARCHCONDITION condition, int roles)
        {
            if (condition == null || string.IsNullOrEmpty(condition.USER_ID) || roles < 1)
                return false;
            else
            {
                var usrGrp = CommonHelper<SYS.Model.USERSGROUP>.GetOne(condition);
                if (usrGrp != null && (usrGrp.ROLE_ID & roles) == roles)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Counts the user's USERSGROUP rows whose ROLE_ID holds every bit of roles, and any one
        /// such row is enough. Quotes in the id are doubled for the N'...' literal, and the COUNT
        /// cell is parsed from its string form.
        /// </summary>
        public static bool VerifyRole(string strUserId, int roles)
        {
            if (string.IsNullOrEmpty(strUserId) || roles < 1)
                return false;
            else
            {
                var dsTmp = DBAccess.Select(string.Format(SQL_ISAUTHENTICATED_BY_ROLES, strUserId.Replace("'", "''"), roles));
                if (dsTmp != null && dsTmp.Tables.Count > 0 && dsTmp.Tables[0].Rows.Count > 0 && int.Parse(dsTmp.Tables[0].Rows[0][0] + "") > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same as the previous overload but limited to one group; a groupId below 1 returns false
        /// without a query.
        /// </summary>
        public static bool VerifyRole(string strUserId, int roles, int groupId)
        {
            if (string.IsNullOrEmpty(strUserId) || roles < 1 || groupId < 1)
                return false;
            else
            {
                var dsTmp = DBAccess.Select(string.Format(SQL_ISAUTHENTICATED_BY_ROLES_GROUP, strUserId.Replace("'", "''"), roles, groupId));
                if (dsTmp != null && dsTmp.Tables.Count > 0 && dsTmp.Tables[0].Rows.Count > 0 && int.Parse(dsTmp.Tables[0].Rows[0][0] + "") > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Looks up the user with STATUS 1 without any password or host check and tests the mask
        /// against USERS.ROLE_ID rather than group rows. Nothing guards roles, so roles 0 passes
        /// for any user found, since x &amp; 0 equals 0.
        /// </summary>
        public static bool VerifyRoleAD(string strUserId, int roles, int portalId = -1)
        {
            var usr = UserHelper.GetOne(new SYS.Model.USERSEARCHCONDITION() { USER_ID = strUserId, STATUS = 1, PORTAL_ID = portalId });
            if (usr != null && (usr.ROLE_ID & roles) == roles)
            { 
                return true;
            }
            return false;
        }
        /// <summary>
        /// Converts the semicolon list to a comma list: ";3;5;" is trimmed to "3;5" and becomes
        /// GROUP_ID_IN "3,5". The result is the CommonHelper count for the user and portal, or 0 on
        /// empty input or any exception.
        /// </summary>
        public static int UserExistInGroup(string strUserId, string groupIds, int portalId)
        {
            int rt = 0;
            try
            {
                if (string.IsNullOrEmpty(strUserId) || string.IsNullOrEmpty(groupIds) || string.IsNullOrEmpty(groupIds.Trim(new char[] { ';' })))
                {
                    return rt;
                }
                var condition = new SYS.Model.USER_GROUPS_FULL_SEARCHCONDITION();
                condition.USER_ID = strUserId;
                condition.PORTAL_ID = portalId;
                condition.GROUP_ID_IN = groupIds.Trim(new char[] { ';' } ).Replace(';', ',');
                rt = CommonHelper<SYS.Model.USER_GROUPS_FULL>.Count(condition);

            }
            catch (Exception ex)
            {
                Log.Write(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                rt = 0;
            }
            return rt;
        }
        /// <summary>
        /// Builds the OR clause for SQL_USEREXISTINGROUP_EX. Each id goes through int.Parse, so
        /// "3;abc" or an empty middle part as in "3;;5" throws FormatException, which is logged and
        /// yields 0.
        /// </summary>
        public static int UserExistInGroup(string strUserId, string groupIds)
        {
            try
            {
                if (string.IsNullOrEmpty(strUserId) || string.IsNullOrEmpty(groupIds) || string.IsNullOrEmpty(groupIds.Trim(new char[] { ';' })))
                {
                    return 0;
                }
                string[] arrTmp = groupIds.Trim(new char[] { ';' }).Split(new char[] { ';' });
                string sqlCondition = "";
                string condition = "";

                for (int i = 0; i < arrTmp.Length; i++)
                {
                    // For "3;5" this produces " g.GROUP_ID=3  OR  g.GROUP_ID=5 "; condition is
                    // empty only for the first id, so the clause never starts with OR.
                    sqlCondition += condition + " g.GROUP_ID=" + int.Parse(arrTmp[i]) + " ";
                    condition = " OR ";
                }

                var dsTmp = DBAccess.Select(string.Format(SQL_USEREXISTINGROUP_EX, strUserId.Replace("'", "''"), sqlCondition));

                if (dsTmp != null && dsTmp.Tables.Count > 0 && dsTmp.Tables[0].Rows.Count > 0)
                {
                    // Returns the COUNT(u.USER_ID) cell, the number of joined rows, so a user in
                    // two of the listed groups gives 2.
                    return int.Parse(dsTmp.Tables[0].Rows[0][0] + "");
                }
            }
            catch (Exception ex)
            {
                Log.Write(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            return 0;
        }

        /// <summary>
        /// Returns the distinct group ids of a user with STATUS 1 as strings, highest first per the
        /// query's ORDER BY. Returns null when there are none or on error.
        /// </summary>
        public static string[] UserGroups(string strUserId)
        {
            try
            {
                if (string.IsNullOrEmpty(strUserId))
                {
                    return null;
                }

                var dsTmp = DBAccess.Select(string.Format(SQL_USERGROUPS, strUserId.Replace("'", "''")));

                if (dsTmp != null && dsTmp.Tables.Count > 0 && dsTmp.Tables[0].Rows.Count > 0)
                {
                    string tmpGroup = "";

                    foreach (System.Data.DataRow dr in dsTmp.Tables[0].Rows)
                    {
                        // Joins the ids with ';' and splits them again; the TrimEnd drops the
                        // trailing separator so Split does not add an empty last element.
                        tmpGroup += dr["GROUP_ID"] + ";";
                    }
                    tmpGroup = tmpGroup.TrimEnd(new char[] { ';' });
                    //kiem tra
                    if (!string.IsNullOrEmpty(tmpGroup))
                    {
                        return tmpGroup.Split(new char[] { ';' });
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        /// <summary>
        /// Portal-aware variant through USER_GROUPS_FULL. It fetches at most 99999 rows, applies no
        /// DISTINCT of its own, and keeps the order GetList returns.
        /// </summary>
        public static string[] UserGroups(string strUserId, int portalId)
        {
            try
            {
                if (string.IsNullOrEmpty(strUserId))
                {
                    return null;
                }

                var list = CommonHelper<SYS.Model.USER_GROUPS_FULL>.GetList(new SYS.Model.USER_GROUPS_FULL_SEARCHCONDITION()
                {
                    USER_ID = strUserId,
                    PORTAL_ID = portalId
                }, 99999);
                if (list != null && list.Count() > 0)
                {
                    return list.Select(x => x.GROUP_ID + "").ToArray();
                }
            }
            catch (Exception ex)
            {
                Log.Write(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        /// <summary>
        /// Returns the user's role mask for a menu, falling back to 1 when either argument is
        /// empty, no row matches or anything throws. rt is set to 1 before the checks so every
        /// early exit returns 1.
        /// </summary>
        public static int GetRole(string menuID, string userID)
        {
            int rt = 0;
            try
            {
                rt = 1;
                if (string.IsNullOrEmpty(menuID) || string.IsNullOrEmpty(userID))
                {
                    return rt;
                }

                var dsTmp = DBAccess.Select(string.Format(SQL_GETROLE, menuID.Replace("'", "''"), userID.Replace("'", "''")));
                if (dsTmp != null && dsTmp.Tables.Count > 0 && dsTmp.Tables[0].Rows.Count > 0)
                {
                    // SQL_GETROLE uses TOP 1, so this loop runs at most once and rt ends as the
                    // highest ROLE_ID.
                    foreach (System.Data.DataRow dr in dsTmp.Tables[0].Rows)
                    {
                        rt = int.Parse(dr[0] + "");
                    }
                }

            }
            catch (Exception ex)
            {
                Log.Write(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                rt = 1;//default quyen
            }

            return rt;
        }

    }
}
