/*
 * Opens example.db beside the program through DBAccess. Only when the file did not exist yet does
 * it build the tables from Model/schema.sql and seed four categories and an admin user. It then
 * prints the category tree indented by level, fetches the LASTVALUE for NAME HD and TYPE INVOICE
 * and prints its VALUE, and tries to sign admin in with password admin. The connection string is
 * set before any database call, because DBAccess opens each connection from it.
 */
using System;
using System.IO;
using SYS.Business;
using SYS.Model;
using TN.ComLib.DB;
using TN.ComLib.Security;

namespace SYS.Example
{
    /// <summary>
    /// Does what a page of the web application does with SYS.Business, on a database of its own.
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            string file = Path.Combine(AppContext.BaseDirectory, "example.db");
            // Checked before any database call: opening a connection creates a missing file, so
            // asking afterwards would always find it and skip the schema and seed.
            bool isNew = !File.Exists(file);
            DBAccess.ConnectionString = "Data Source=" + file;
            if (isNew)
            {
                // The whole schema script goes through one ExecuteNonQuery call, and the inserts
                // below need its tables.
                DBAccess.ExecuteNonQuery(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Model", "schema.sql")));
                // Seed tree in language vi: root 1 with children 2 and 3, where 3 has the lower
                // SORT_ORDER, and a second root 4.
                CategoryHelper.Insert(new CATEGORIES { CAT_ID = 1, PARENT_ID = 0, LEVEL = 1, SORT_ORDER = 1, LANGUAGE = "vi" });
                CategoryHelper.Insert(new CATEGORIES { CAT_ID = 2, PARENT_ID = 1, LEVEL = 2, SORT_ORDER = 2, LANGUAGE = "vi" });
                CategoryHelper.Insert(new CATEGORIES { CAT_ID = 3, PARENT_ID = 1, LEVEL = 2, SORT_ORDER = 1, LANGUAGE = "vi" });
                CategoryHelper.Insert(new CATEGORIES { CAT_ID = 4, PARENT_ID = 0, LEVEL = 1, SORT_ORDER = 2, LANGUAGE = "vi" });
                // PASSWORD holds the encryptMD5 text of "admin" with hashing on, not the plain
                // password.
                UserHelper.Insert(new USERS { USER_ID = "admin", FULL_NAME = "Administrator", STATUS = 1, ROLE_ID = Constants.ROLE_LOGIN,
                    PASSWORD = Encryptor.encryptMD5("admin", true, "YOUR_ENCRYPTION_KEY") });
            }

            Console.WriteLine("Category tree:");
            foreach (CATEGORIES cat in CategoryHelper.GetCategoryItem(new CATEGORIESSEARCHCONDITION { LANGUAGE = "vi" }))
            {
                // The indent is two spaces per LEVEL, so a level-2 category starts after four
                // spaces.
                Console.WriteLine(new string(' ', 2 * cat.LEVEL) + "category " + cat.CAT_ID);
            }

            LASTVALUE code = LastvalueHelper.GetOne(new LASTVALUESEARCHCONDITION { NAME = "HD", TYPE = "INVOICE" }, true, LASTVALUE_METHOD.Add);
            Console.WriteLine("Next invoice code: " + code.VALUE);

            PermissionHelper.SetHost("localhost");
            string[] user = PermissionHelper.IsAuthenticated("admin", "admin");
            // A null result means the sign-in was refused, so user[1] is read only otherwise.
            Console.WriteLine(user == null ? "Sign-in of admin refused: the licence check does not pass." : "Signed in: " + user[1]);
        }
    }
}
