/*
 * Backs up and restores a SQL Server database with BACKUP and RESTORE DATABASE statements run
 * through DBAccess. BackupDBnSave wraps a backup into a per-run work folder, an optional zip, a
 * STORAGE record and a final file in the target folder. Each public method returns 0 on empty
 * arguments or after logging an exception; other results come from DBAccess.ExecuteNonQuery or
 * CommonHelper.Insert.
 */
using System;
using TN.ComLib;
using TN.ComLib.DateTime;
using TN.ComLib.DB;
using TN.ComLib.File;

namespace SYS.Business
{
    public class StorageHelper : TN.ComLib.CommonHelper<SYS.Model.STORAGE>
    {
        /// <summary>
        /// NOINIT appends a new backup set to an existing file instead of overwriting it, and STATS
        /// = 10 reports progress in steps of 10 percent.
        /// </summary>
        private const string SQL_BACKUP_DB = "BACKUP DATABASE [{0}] TO  DISK = N'{1}' WITH NOFORMAT,  NOINIT,  NAME = N'Full Database Backup', SKIP, NOREWIND, NOUNLOAD,  STATS = 10";
        /// <summary>
        /// FILE = 1 restores the first backup set in the file, so after repeated NOINIT backups to
        /// one path it restores the oldest set.
        /// </summary>
        private const string SQL_RESTORE_DB = "RESTORE DATABASE [{0}] FROM  DISK = N'{1}' WITH FILE = 1,  NOUNLOAD,  STATS = 10";

        public static int BackupDB(string dbName, string fullFileName)
        {
            if (string.IsNullOrEmpty(dbName)||string.IsNullOrEmpty(fullFileName))
            {
                return 0;
            }
            
            try
            {
                // ']' is doubled for the bracketed database name and the quote is doubled for the
                // N'...' path literal, so these characters stay inside their delimiters.
                return TN.ComLib.DB.DBAccess.ExecuteNonQuery(string.Format(SQL_BACKUP_DB, dbName.Replace("]", "]]"), fullFileName.Replace("'", "''")));
            }
            catch (Exception ex)
            {
                Log.Write("BackupDB", ex.Source, ex.Message, ex.StackTrace);
                return 0;
            }
        }
        //backup tu host
        public static int BackupDBnSave(string dbName, string folderName, string fileName, bool zipFile=false)
        {
            try
            {
                if (string.IsNullOrEmpty(dbName) || string.IsNullOrEmpty(folderName) || string.IsNullOrEmpty(fileName))
                {
                    return 0;
                }

                // The backup first lands in folderName\<timestamp>\fileName, a per-run subfolder
                // that is removed at the end once its content has been zipped or copied up into
                // folderName.
                var timeStamp = DateTimeConvert.GetDate(System.DateTime.Now, "yyyyMMddHHmmss");
                var newFolderName = System.IO.Path.Combine(folderName, timeStamp);
                if (!System.IO.Directory.Exists(newFolderName))
                {
                    System.IO.Directory.CreateDirectory(newFolderName);
                }
                int rt = BackupDB(dbName, System.IO.Path.Combine(newFolderName, fileName));

                // A nonzero result from BackupDB counts as success; otherwise rt, which is 0, is
                // returned and no STORAGE record is written.
                if (rt != 0)
                {
                    SYS.Model.STORAGE storage = new SYS.Model.STORAGE();
                    storage.CREATE_DATE = DateTimeConvert.GetDate(System.DateTime.Now, "yyyyMMddHHmmss");
                    storage.FILE_NAME = fileName;
                    if (zipFile)
                    {
                        // For example, db.bak becomes db.zip, and the record stores the archive
                        // name instead of the backup name.
                        fileName = System.IO.Path.ChangeExtension(fileName, ".zip");//thay phan mo rong cua file
                        storage.FILE_NAME = fileName;
                        // An existing archive of that name is removed first because
                        // ZipFile.CreateFromDirectory throws when the destination file exists, and
                        // File.Delete does not throw when the file is absent.
                        System.IO.File.Delete(System.IO.Path.Combine(folderName, fileName));
                        //da them reference trong project:  System.IO.Compression.FileSystem
                        System.IO.Compression.ZipFile.CreateFromDirectory(newFolderName, System.IO.Path.Combine(folderName, fileName));
                        // Records the archive's size here, whereas the other branch records the
                        // size of the raw backup file.
                        storage.FILE_SIZE = (decimal)FileUtil.GetFileSize(System.IO.Path.Combine(folderName, fileName));
                    }
                else{
                        storage.FILE_SIZE = (decimal)FileUtil.GetFileSize(System.IO.Path.Combine(newFolderName, fileName));
                    }
                    
                    // From here rt holds Insert's return value, which is what the caller receives,
                    // not the backup result.
                    rt = CommonHelper<SYS.Model.STORAGE>.Insert(storage);

                    if (!zipFile) {
                        // Overwrites any same-named file in folderName, and must run before the
                        // work folder is deleted on the next line.
                        FileUtil.Copy(System.IO.Path.Combine(newFolderName, fileName), System.IO.Path.Combine(folderName, fileName), true);
                    }
                    // The recursive delete removes the work folder and the backup inside it,
                    // leaving only the zip or the copy in folderName.
                    System.IO.Directory.Delete(newFolderName, true);
                }

                return rt;
            }
            catch (Exception ex)
            {
                Log.Write("BackupDBnSave", ex.Source, ex.Message, ex.StackTrace);
                return 0;
            }
        }

        public static int RestoreDB(string dbName, string fullFileName)
        {
            if (string.IsNullOrEmpty(dbName) || string.IsNullOrEmpty(fullFileName))
            {
                return 0;
            }

            try
            {
                return TN.ComLib.DB.DBAccess.ExecuteNonQuery(string.Format(SQL_RESTORE_DB, dbName.Replace("]", "]]"), fullFileName.Replace("'", "''")));
            }
            catch (Exception ex)
            {
                Log.Write("RestoreDB", ex.Source, ex.Message, ex.StackTrace);
                return 0;
            }
        }
    }
}
