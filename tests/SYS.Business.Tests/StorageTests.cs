/*
 * Covers backup and restore of the shared SQLite database through StorageHelper, using a fresh
 * temporary folder in each test. The first test checks the plain and zipped files and the STORAGE
 * row recorded for each save. The second checks a backup, delete and restore round trip, and the
 * zero results for refused database names and a missing file.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using SYS.Model;
using Xunit;

namespace SYS.Business.Tests
{
    public class StorageTests : DbTest
    {
        [Fact]
        public void DatabaseIsBackedUpIntoAFolderPlainAndZipped()
        {
            string dir = Directory.CreateTempSubdirectory().FullName;
            Assert.Equal(1, StorageHelper.BackupDBnSave(DbName, dir, "sys.bak"));
            Assert.Equal(1, StorageHelper.BackupDBnSave(DbName, dir, "sys.bak", true));
            // The zipped backup is made twice. The folder still holds a single zip and no leftover
            // subfolder, yet each call writes its own STORAGE row.
            Assert.Equal(1, StorageHelper.BackupDBnSave(DbName, dir, "sys.bak", true));
            Assert.Equal(new[] { "sys.bak", "sys.zip" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(f => f));
            Assert.Empty(Directory.GetDirectories(dir));
            using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(dir, "sys.zip")))
            {
                Assert.Equal("sys.bak", zip.Entries.Single().FullName);
            }
            STORAGE[] saved = StorageHelper.GetList(null, 10).ToArray();
            Assert.Equal(new[] { "sys.bak", "sys.zip", "sys.zip" }, saved.Select(s => s.FILE_NAME));
            // The third STORAGE row's FILE_SIZE matches the zip's byte length on disk.
            Assert.Equal(new FileInfo(Path.Combine(dir, "sys.zip")).Length, (long)saved[2].FILE_SIZE);
        }

        [Fact]
        public void RestoreBringsBackTheBackupAndOtherDatabasesAreRefused()
        {
            string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "sys.bak");
            GroupHelper.Insert(new GROUPS { GROUP_ID = 1 });
            // Here BackupDB and RestoreDB return -1 on success and 0 when refused. The restore
            // brings back group 1, which was deleted after the backup.
            Assert.Equal(-1, StorageHelper.BackupDB(DbName, file));
            GroupHelper.Delete(1);
            Assert.Equal(-1, StorageHelper.RestoreDB(DbName, file));
            Assert.Equal(1, GroupHelper.GetOne(new GROUPSSEARCHCONDITION()).GROUP_ID);

            Assert.Equal(0, StorageHelper.BackupDB("", file));
            Assert.Equal(0, StorageHelper.BackupDB("master", file));
            Assert.Equal(0, StorageHelper.RestoreDB("master", file));
            Assert.Equal(0, StorageHelper.RestoreDB(DbName, file + ".missing"));
        }
    }
}
