/*
 * Exercises the group helpers against the emptied database: groups themselves, their links to
 * users, menus, modules and roles, and then every table helper found by reflection. Each test
 * inserts its own rows and asserts on what the helpers return, with Insert, Update and Delete
 * returning the number of affected rows. The reflective test finds the CommonHelper<T> subclasses
 * and runs one generic round trip per entity type: insert, count, read, update and delete.
 */
using System;
using System.Linq;
using System.Reflection;
using SYS.Model;
using TN.ComLib;
using Xunit;

namespace SYS.Business.Tests
{
    public class GroupTests : DbTest
    {
        [Fact]
        public void GroupsAreListedAddedChangedCountedAndRemoved()
        {
            Assert.Equal(1, GroupHelper.Insert(new GROUPS { GROUP_ID = 1, GROUP_NAME = "Admin" }));
            GroupHelper.Insert(new GROUPS { GROUP_ID = 2, GROUP_NAME = "Sales" });
            Assert.Equal(2, GroupHelper.GetList(new GROUPSSEARCHCONDITION()).Count);
            // Passing 1 as the second argument returns a single row out of the two, so that
            // argument limits the rows returned.
            Assert.Single(GroupHelper.GetList(new GROUPSSEARCHCONDITION(), 1));
            Assert.Equal(1, GroupHelper.Update(new GROUPS { GROUP_ID = 2, GROUP_NAME = "Sales team" }));
            Assert.Equal("Sales team", GroupHelper.GetOne(new GROUPSSEARCHCONDITION { GROUP_ID = 2 }).GROUP_NAME);
            Assert.Equal(1, GroupHelper.Count(new GROUPSSEARCHCONDITION { GROUP_ID = 2 }));

            UserHelper.InsertGroup(new USERSGROUP { USER_ID = "u1", GROUP_ID = 2 });
            MenusGroupHelper.Insert(new MENUSGROUP { GROUP_ID = 2, MENU_ID = 5 });
            ModulesGroupHelper.Insert(new MODULESGROUP { GROUP_ID = 2, MODULE_ID = 6 });
            Assert.Equal("Sales team", GroupHelper.GetListGroupMenu(5, "u1").Single().GROUP_NAME);
            Assert.Equal("Sales team", GroupHelper.GetListGroupModule(6, "u1").Single().GROUP_NAME);
            // Both lookups join the user's group links with menu or module links. Module 5 has no
            // link, so this list is empty even though menu 5 belongs to the same group.
            Assert.Empty(GroupHelper.GetListGroupModule(5, "u1"));

            Assert.Equal(1, GroupHelper.Delete(2));
            // After group 2 is deleted only group 1 is left, so Count with an empty condition
            // counts all rows.
            Assert.Equal(1, GroupHelper.Count(new GROUPSSEARCHCONDITION()));
        }

        [Fact]
        public void MenuAndRoleLinksOfGroups()
        {
            Assert.Equal(1, MenusGroupHelper.Insert(new MENUSGROUP { GROUP_ID = 1, MENU_ID = 10 }));
            MenusGroupHelper.Insert(new MENUSGROUP { GROUP_ID = 1, MENU_ID = 11 });
            MenusGroupHelper.Insert(new MENUSGROUP { GROUP_ID = 2, MENU_ID = 10 });
            Assert.Equal(2, MenusGroupHelper.GetList(new MENUSGROUPSEARCHCONDITION { MENU_ID = 10 }).Count);
            Assert.Single(MenusGroupHelper.GetList(new MENUSGROUPSEARCHCONDITION(), 1));
            MENUSGROUP link = MenusGroupHelper.GetOne(new MENUSGROUPSEARCHCONDITION { GROUP_ID = 2 });
            link.MENU_ID = 12;
            Assert.Equal(1, MenusGroupHelper.Update(link));
            // MenusGroupHelper.Count takes a GROUPSSEARCHCONDITION. Group 1 holds menus 10 and 11,
            // which gives 2.
            Assert.Equal(2, MenusGroupHelper.Count(new GROUPSSEARCHCONDITION { GROUP_ID = 1 }));
            // Delete(1) removes rows by group id and returns 2 because group 1 had two menu links.
            // The only row left is group 2's link, now on menu 12.
            Assert.Equal(2, MenusGroupHelper.Delete(1));
            Assert.Equal(12, MenusGroupHelper.GetList(new MENUSGROUPSEARCHCONDITION()).Single().MENU_ID);

            Assert.Equal(1, RolesGroupHelper.Insert(new ROLESGROUP { GROUP_ID = 1, ROLE_ID = 1 }));
            RolesGroupHelper.Insert(new ROLESGROUP { GROUP_ID = 1, ROLE_ID = 2 });
            RolesGroupHelper.Insert(new ROLESGROUP { GROUP_ID = 2, ROLE_ID = 2 });
            // Giving both GROUP_ID and ROLE_ID picks the single row (1, 2), and its role is then
            // changed to 4.
            ROLESGROUP role = RolesGroupHelper.GetOne(new ROLESGROUPSEARCHCONDITION { GROUP_ID = 1, ROLE_ID = 2 });
            role.ROLE_ID = 4;
            Assert.Equal(1, RolesGroupHelper.Update(role));
            Assert.Equal(1, RolesGroupHelper.Count(new ROLESGROUPSEARCHCONDITION { ROLE_ID = 4 }));
            Assert.Equal(2, RolesGroupHelper.GetList(new ROLESGROUPSEARCHCONDITION { GROUP_ID = 1 }).Count);
            Assert.Single(RolesGroupHelper.GetList(new ROLESGROUPSEARCHCONDITION(), 1));
            // After that change only group 2 still has role 2.
            Assert.Equal(2, RolesGroupHelper.GetOne(new ROLESGROUPSEARCHCONDITION { ROLE_ID = 2 }).GROUP_ID);
            // RolesGroupHelper.Delete takes the group id as a string and removes both rows of
            // group 1.
            Assert.Equal(2, RolesGroupHelper.Delete("1"));

            CommonHelper<ROLES>.Insert(new ROLES { ROLE_ID = 1 });
            CommonHelper<ROLES>.Insert(new ROLES { ROLE_ID = 2 });
            Assert.Equal(2, RolesHelper.GetList(new ROLESSEARCHCONDITION()).Count);
            Assert.Single(RolesHelper.GetList(new ROLESSEARCHCONDITION(), 1));
            Assert.Equal(2, RolesHelper.GetOne(new ROLESSEARCHCONDITION { ROLE_ID = 2 }).ID);
        }

        /// <summary>
        /// Every CommonHelper subclass of SYS.Business (its table behind it), then the generic forms.
        /// </summary>
        [Fact]
        public void EveryTableHelperListsAddsChangesCountsAndRemoves()
        {
            // Keeps types whose direct base is a closed CommonHelper<> and skips
            // UserGroupsFullHelper. The generic helpers are left out here and are called directly
            // below. The expected count of 29 must be kept in step with the helper list, or the
            // test fails.
            Type[] helpers = typeof(UserHelper).Assembly.GetTypes().Where(t => !t.IsGenericType && t.BaseType.IsGenericType
                && t.BaseType.GetGenericTypeDefinition() == typeof(CommonHelper<>) && t != typeof(UserGroupsFullHelper)).ToArray();
            Assert.Equal(29, helpers.Length);
            // Roundtrip is private and static, so it is found with NonPublic | Static, then closed
            // over each helper's entity type before Invoke.
            MethodInfo roundtrip = typeof(GroupTests).GetMethod(nameof(Roundtrip), BindingFlags.NonPublic | BindingFlags.Static);
            foreach (Type helper in helpers)
            {
                roundtrip.MakeGenericMethod(helper.BaseType.GetGenericArguments()[0]).Invoke(null, null);
            }

            // Every round trip deletes its row, so the table of each type starts empty here.
            // MenusGroupHelper<GROUPS>.GetOne(null) therefore reads the group 3 row inserted just
            // above, and PermissionHelper<ROLESGROUP>.Delete removes the ROLESGROUP row by column
            // name and value.
            Assert.Equal(1, GroupHelper<GROUPS>.Insert(new GROUPS { GROUP_ID = 3 }));
            CategoryHelper<CATEGORIES>.Insert(new CATEGORIES { CAT_ID = 3 });
            Assert.Equal(1, CategoryHelper<CATEGORIES>.Count(null));
            Assert.Equal(1, RolesGroupHelper<ROLESGROUP>.Insert(new ROLESGROUP { GROUP_ID = 3 }));
            Assert.Equal(3, MenusGroupHelper<GROUPS>.GetOne(null).GROUP_ID);
            Assert.Equal(1, PermissionHelper<ROLESGROUP>.Delete("GROUP_ID", "3"));
        }

        /// <summary>
        /// Expects an empty table at the start: inserts a default instance, requires a count of
        /// one, reads it back with a null condition, updates it with an empty field list keyed on
        /// ID, deletes it, and checks the table is empty again. Each entity type must expose an ID
        /// property that is non-null after the read.
        /// </summary>
        private static void Roundtrip<T>()
        {
            Assert.Equal(1, CommonHelper<T>.Insert(Activator.CreateInstance<T>()));
            Assert.Equal(1, CommonHelper<T>.Count(null));
            T one = CommonHelper<T>.GetOne(null);
            string id = typeof(T).GetProperty("ID").GetValue(one).ToString();
            Assert.Equal(1, CommonHelper<T>.Update(one, new string[0], true, "ID", id));
            Assert.Equal(1, CommonHelper<T>.Delete("ID", id));
            Assert.Empty(CommonHelper<T>.GetList(null, 10));
        }
    }
}
