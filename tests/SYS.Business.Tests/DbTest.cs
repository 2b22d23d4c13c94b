/*
 * Gives every test class one SQLite database file in the temp folder, built once from the schema
 * script by the static constructor. The instance constructor empties every table, so each test
 * begins with no rows. Test parallelization is turned off for the assembly because all classes
 * share that one file and the static connection string.
 */
using System;
using System.Data;
using System.IO;
using SYS.Model;
using TN.ComLib.DB;
using TN.ComLib.Security;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SYS.Business.Tests
{
    /// <summary>
    /// One database for the run, made from src/Model/schema.sql; each test starts on empty tables.
    /// </summary>
    public abstract class DbTest
    {
        /// <summary>
        /// The GUID gives each run its own file name, so runs do not share a database.
        /// </summary>
        protected static readonly string DbFile = Path.Combine(Path.GetTempPath(), "sys" + Guid.NewGuid().ToString("N") + ".db");
        protected static readonly string DbName = Path.GetFileNameWithoutExtension(DbFile);

        static DbTest()
        {
            DBAccess.ConnectionString = "Data Source=" + DbFile;
            DBAccess.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Model", "schema.sql")));
        }

        protected DbTest()
        {
            // Table names are read from sqlite_master on each construction, so tables added to the
            // schema are also cleared without changing this loop.
            foreach (DataRow row in DBAccess.Select("SELECT name FROM sqlite_master WHERE type = 'table'").Tables[0].Rows)
            {
                DBAccess.ExecuteNonQuery("DELETE FROM [" + row[0] + "]");
            }
        }

        /// <summary>
        /// An active user with password "pw", in one group.
        /// </summary>
        protected static void AddUser(string userId, int groupId, int roleId = 0, int portalId = 0, string branchId = null, string branchMainId = null)
        {
            // The password is stored as the encryptMD5 hash of "pw", so sign-in tests can pass
            // "pw" and match it.
            UserHelper.Insert(new USERS { USER_ID = userId, FULL_NAME = userId, LAST_NAME = userId, STATUS = 1, ROLE_ID = roleId, PORTAL_ID = portalId,
                BRANCH_ID = branchId, BRANCH_MAIN_ID = branchMainId, PASSWORD = Encryptor.encryptMD5("pw", true, "YOUR_ENCRYPTION_KEY") });
            UserHelper.InsertGroup(new USERSGROUP { USER_ID = userId, GROUP_ID = groupId, ROLE_ID = roleId, PORTAL_ID = portalId, GROUP_NAME = "G" + groupId });
        }
    }
}
