/*
 * Checks the user helpers against the emptied database: lookup, listing and paging, partial
 * updates, group membership, staff queries by group, branch and warehouse, and permission checks
 * built from users' group links and role bits. Most tests seed rows with UserHelper.Insert,
 * InsertGroup or the base AddUser, which stores "pw" hashed and adds one group link. Every
 * expected list and count follows from the rows inserted within that same test.
 */
using System.Linq;
using SYS.Model;
using TN.ComLib.DB;
using TN.ComLib.Security;
using Xunit;

namespace SYS.Business.Tests
{
    public class UserTests : DbTest
    {
        [Fact]
        public void UsersAreLookedUpListedPagedChangedAndRemoved()
        {
            foreach (string id in new[] { "root", "an", "binh", "chi" })
            {
                Assert.Equal(1, UserHelper.Insert(new USERS { USER_ID = id, FULL_NAME = id.ToUpper(), USERCODE = "C" + id, PASSWORD = "p", STATUS = 1 }));
            }
            USERSEARCHCONDITION all = new USERSEARCHCONDITION();
            // Four users are inserted but GetList returns three, because "root" is left out of the
            // list.
            Assert.Equal(new[] { "an", "binh", "chi" }, UserHelper.GetList(all).Select(u => u.USER_ID));
            Assert.Equal(new[] { "an" }, UserHelper.GetList(all, 1, 2).Select(u => u.USER_ID));
            Assert.Equal(new[] { "binh", "chi" }, UserHelper.GetList(all, 2, 2).Select(u => u.USER_ID));
            int total = 0;
            // GetTotalPages counts all four rows, "root" included, and rounds 4 / 3 up to 2 pages.
            // It writes the row count into total.
            Assert.Equal(2, UserHelper.GetTotalPages(all, 3, ref total));
            Assert.Equal(4, total);
            // For page 1 of 2 the markup holds a SelectPage link to page 2, carrying the given
            // name and 0 as its last argument.
            Assert.Contains("SelectPage(2,'users',0)", UserHelper.Pagination(1, 2, "users"));

            USERS an = UserHelper.GetOne("an");
            Assert.Equal("AN", an.FULL_NAME);
            an.FULL_NAME = "An Nguyen";
            Assert.Equal(1, UserHelper.Update(an));
            an.LAST_NAME = "Nguyen";
            an.USERCODE = "X";
            an.PASSWORD = "changed";
            // UpdateUserSomeField saves LAST_NAME. The stored values below show that it leaves
            // USERCODE and PASSWORD as inserted ("Can" and "p").
            Assert.Equal(1, UserHelper.UpdateUserSomeField(an));
            // With a field list, Update writes only FULL_NAME. Binh's password "p" is kept even
            // though the object passed in has none.
            Assert.Equal(1, UserHelper.Update(new USERS { USER_ID = "binh", FULL_NAME = "Binh Tran" }, new[] { "FULL_NAME" }));
            USERS stored = UserHelper.GetOne("an");
            Assert.Equal(("An Nguyen", "Nguyen", "Can", "p"), (stored.FULL_NAME, stored.LAST_NAME, stored.USERCODE, stored.PASSWORD));
            USERS binh = UserHelper.GetOne("binh");
            Assert.Equal(("Binh Tran", "p"), (binh.FULL_NAME, binh.PASSWORD));

            Assert.Equal(1, UserHelper.Delete("an"));
            Assert.Null(UserHelper.GetOne("an"));
        }

        [Fact]
        public void StaffAreListedByGroupBranchAndWarehouse()
        {
            AddUser("u1", 5, branchId: ";B1;", branchMainId: "B1");
            AddUser("u2", 5, branchId: ";B2;", branchMainId: "B2");
            AddUser("u3", 6, branchId: ";B1;", branchMainId: "B1");
            // BRANCH_ID holds ';'-delimited branch ids. "B1" matches only u1 in group 5. With
            // true, a ';'-delimited list matches both branches. An empty branch returns every
            // group 5 user, and "0" gives null rather than an empty list.
            Assert.Equal(new[] { "u1" }, UserHelper.GetStaffInfo_DS("5", "B1").Select(u => u.USER_ID));
            Assert.Equal(new[] { "u1", "u2" }, UserHelper.GetStaffInfo_DS("5", ";B1;B2;", true).Select(u => u.USER_ID));
            Assert.Equal(new[] { "u1", "u2" }, UserHelper.GetStaffInfo_DS("5", "").Select(u => u.USER_ID));
            Assert.Null(UserHelper.GetStaffInfo_DS("5", "0"));

            // INV_LOCATIONSGROUP rows are inserted with raw SQL. Groups 5 and 6 both hold L1, and
            // only group 6 holds L2.
            DBAccess.ExecuteNonQuery("INSERT INTO INV_LOCATIONSGROUP (GROUP_ID, LOC_ID) VALUES (5, 'L1'), (6, 'L1'), (6, 'L2')");
            // Location L1 in branch B1 yields u1 (group 5) and u3 (group 6), while u2 sits in B2.
            // The group filter "6;" with the list "L1,L2" narrows the result to u3.
            Assert.Equal(new[] { "u1", "u3" }, UserHelper.GetStaffInfo_WareHouse("L1", "B1").Select(u => u.USER_ID));
            Assert.Equal(new[] { "u3" }, UserHelper.GetStaffInfo_WareHouse("L1,L2", "B1", "6;").Select(u => u.USER_ID));
            Assert.Null(UserHelper.GetStaffInfo_WareHouse("L1", "0"));
        }

        [Fact]
        public void UsersGroupsAreListedAddedAndRemoved()
        {
            Assert.Equal(1, UserHelper.InsertGroup(new USERSGROUP { USER_ID = "u1", GROUP_ID = 7, GROUP_NAME = "Sales" }));
            UserHelper.InsertGroup(new USERSGROUP { USER_ID = "u1", GROUP_ID = 8, GROUP_NAME = "Stock" });
            Assert.Equal(2, UserHelper.GetListGroup(new USERSGROUPSEARCHCONDITION { USER_ID = "u1" }).Count);
            MenusGroupHelper.Insert(new MENUSGROUP { GROUP_ID = 8, MENU_ID = 3 });
            Assert.Equal("Stock", UserGroupHelper.GetListGroupMenu(3, "u1").Single().GROUP_NAME);
            // GetGroupNameOfUser joins the user's GROUP_NAME values with ';'. DeleteGroup takes
            // the group id as a string, so after "7" is removed only Stock is named.
            Assert.Equal("Sales;Stock", UserGroupHelper.GetGroupNameOfUser("u1"));
            Assert.Equal(1, UserHelper.DeleteGroup("7"));
            Assert.Equal("Stock", UserGroupHelper.GetGroupNameOfUser("u1"));
        }

        [Fact]
        public void SearchConditionsSkipUnsetValuesAndMatchWholeUserIds()
        {
            UserHelper.InsertGroup(new USERSGROUP { USER_ID = "u1", GROUP_ID = 0, GROUP_NAME = "None", PORTAL_ID = 1 });
            UserHelper.InsertGroup(new USERSGROUP { USER_ID = "u1", GROUP_ID = 1, GROUP_NAME = "A", PORTAL_ID = 1 });
            UserHelper.InsertGroup(new USERSGROUP { USER_ID = "u1", GROUP_ID = 2, GROUP_NAME = "B", PORTAL_ID = 2 });
            // The group with id 0 ("None") is not named. With a portal argument only that portal's
            // groups are named, and portal 0 yields an empty string.
            Assert.Equal("A;B", UserGroupHelper.GetGroupNameOfUser("u1"));
            Assert.Equal("B", UserGroupHelper.GetGroupNameOfUser("u1", 2));
            Assert.Equal("", UserGroupHelper.GetGroupNameOfUser("u1", 0));

            AddUser("binh", 1);
            // GetOne matches the whole USER_ID, so "bin" does not find "binh". An empty PASSWORD
            // in a condition does not filter the lookup.
            Assert.Null(UserHelper.GetOne("bin"));
            Assert.NotNull(UserHelper.GetOne(new USERSEARCHCONDITION { USER_ID = "binh", PASSWORD = "" }));
        }

        [Fact]
        public void SignInIsRefusedByTheLicenceCheckEvenWithTheRightPassword()
        {
            AddUser("admin", 1, Constants.ROLE_LOGIN);
            // The lookup with the stored hash succeeds, yet after SetHost("localhost") Compare
            // returns false and every sign-in overload below returns null.
            Assert.NotNull(UserHelper.GetOne(new USERSEARCHCONDITION { USER_ID = "admin", PASSWORD = Encryptor.encryptMD5("pw", true, "YOUR_ENCRYPTION_KEY") }));
            PermissionHelper.SetHost("localhost");
            Assert.False(PermissionHelper.Compare("localhost"));
            Assert.Null(PermissionHelper.IsAuthenticated("admin", "pw"));
            Assert.Null(PermissionHelper.IsAuthenticated("admin", "pw", Constants.ROLE_LOGIN_SITE));
            Assert.Null(PermissionHelper.IsAuthenticated("admin", "pw", "1", -1));
            Assert.Null(PermissionHelper.IsAuthenticated(new USERSEARCHCONDITION { USER_ID = "admin" }, "pw"));
            Assert.Null(PermissionHelper.IsAuthenticated(new USERSEARCHCONDITION { USER_ID = "admin" }, "pw", Constants.ROLE_LOGIN_SITE));
            Assert.Null(PermissionHelper.IsAuthenticatedAD("admin", "pw", Constants.ROLE_LOGIN_SITE));
            Assert.Null(UserHelper.IsAuthenticated("admin", "pw", "1"));
        }

        [Fact]
        public void PermissionsFollowTheUsersGroupsAndRoles()
        {
            // u1 gets portal 1 with login-site and read bits through group 1. It also gets two
            // portal 2 groups, one with edit and one with edit plus delete. Groups 1 and 2 both
            // link menu 9.
            AddUser("u1", 1, Constants.ROLE_LOGIN_SITE | Constants.ROLE_READ, 1);
            UserHelper.InsertGroup(new USERSGROUP { USER_ID = "u1", GROUP_ID = 2, ROLE_ID = Constants.ROLE_EDIT, PORTAL_ID = 2 });
            UserHelper.InsertGroup(new USERSGROUP { USER_ID = "u1", GROUP_ID = 3, ROLE_ID = Constants.ROLE_EDIT | Constants.ROLE_DELETE, PORTAL_ID = 2 });
            GroupHelper.Insert(new GROUPS { GROUP_ID = 1 });
            GroupHelper.Insert(new GROUPS { GROUP_ID = 2 });
            MenusGroupHelper.Insert(new MENUSGROUP { GROUP_ID = 1, MENU_ID = 9 });
            MenusGroupHelper.Insert(new MENUSGROUP { GROUP_ID = 2, MENU_ID = 9 });

            // Login permission holds for the default call but not for portal 2, whose groups carry
            // no login bit.
            Assert.True(PermissionHelper.GetPermissionLogin("u1"));
            Assert.False(PermissionHelper.GetPermissionLogin("u1", 2));
            Assert.True(PermissionHelper.VerifyRole(new USERSGROUPSEARCHCONDITION { USER_ID = "u1", PORTAL_ID = 1 }, Constants.ROLE_READ));
            Assert.False(PermissionHelper.VerifyRole(new USERSGROUPSEARCHCONDITION { USER_ID = "u1", PORTAL_ID = 2 }, Constants.ROLE_READ));
            // Without a portal, edit is found in any group. With portal 1 it fails, since group 1
            // has no edit bit. ROLE_FULL is refused on portal 3, where u1 has no groups.
            Assert.True(PermissionHelper.VerifyRole("u1", Constants.ROLE_EDIT));
            Assert.False(PermissionHelper.VerifyRole("u1", Constants.ROLE_EDIT, 1));
            Assert.True(PermissionHelper.VerifyRole("u1", Constants.ROLE_EDIT, 2));
            Assert.False(PermissionHelper.VerifyRole("u1", Constants.ROLE_FULL, 3));
            Assert.True(PermissionHelper.VerifyRoleAD("u1", Constants.ROLE_LOGIN_SITE));
            Assert.False(PermissionHelper.VerifyRoleAD("u1", Constants.ROLE_LOGIN_ADMIN));
            Assert.Equal(3, PermissionHelper.UserExistInGroup("u1", "1;2;3"));
            Assert.Equal(2, PermissionHelper.UserExistInGroup("u1", ";1;2;3;", -1));
            Assert.Equal(1, PermissionHelper.UserExistInGroup("u1", "1;2;3", 2));
            Assert.Equal(new[] { "3", "2", "1" }, PermissionHelper.UserGroups("u1"));
            Assert.Equal(new[] { "2" }, PermissionHelper.UserGroups("u1", 2));
            // For menu 9, GetRole returns group 1's role bits from the portal 1 link. For menu 10,
            // which no group links, it returns 1.
            Assert.Equal(Constants.ROLE_LOGIN_SITE | Constants.ROLE_READ, PermissionHelper.GetRole("9", "u1"));
            Assert.Equal(1, PermissionHelper.GetRole("10", "u1"));
        }
    }
}
