// Replaces the maker's common library TN.ComLib: Log, FileUtil, DateTimeConvert, NumberUtil and
// Encryptor, with only the members that SYS.Business calls.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace TN.ComLib
{
    public class NumberUtil
    {
        public static int TryParseInt(string text, int defaultValue)
        {
            int value;
            return int.TryParse(text, out value) ? value : defaultValue;
        }
    }
}

namespace TN.ComLib.File
{
    public class Log
    {
        /// <summary>
        /// Appends a line to TN.ComLib.log beside the program.
        /// </summary>
        public static void Write(string name, string source, string message, string stackTrace)
        {
            string line = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + name + " [" + source + "] " + message + " " + stackTrace;
            System.IO.File.AppendAllText(Path.Combine(AppContext.BaseDirectory, "TN.ComLib.log"), line.Replace(Environment.NewLine, " ") + Environment.NewLine);
        }

        public static void Write(string name, Exception ex)
        {
            Write(name, ex.Source, ex.Message, ex.StackTrace);
        }
    }

    public class FileUtil
    {
        public static string Read(string path)
        {
            return System.IO.File.ReadAllText(path);
        }

        public static long GetFileSize(string path)
        {
            return new FileInfo(path).Length;
        }

        public static void Copy(string src, string dst, bool overwrite)
        {
            System.IO.File.Copy(src, dst, overwrite);
        }
    }
}

namespace TN.ComLib.DateTime
{
    public class DateTimeConvert
    {
        public static string GetDate(System.DateTime date, string format)
        {
            return date.ToString(format, CultureInfo.InvariantCulture);
        }
    }
}

namespace TN.ComLib.Security
{
    public class Encryptor
    {
        /// <summary>
        /// Deterministic keyed encryption: TripleDES (ECB, PKCS7) under the key, or under its MD5 hash
        /// when useHashing, as Base64.
        /// </summary>
        public static string encryptMD5(string text, bool useHashing, string key)
        {
            byte[] keyBytes = useHashing ? MD5.HashData(Encoding.UTF8.GetBytes(key)) : Encoding.UTF8.GetBytes(key);
            if (keyBytes.Length == 16)
            {
                // A two-part key K1K2 is the three-part key K1K2K1.
                keyBytes = keyBytes.Concat(keyBytes.Take(8)).ToArray();
            }
            using (TripleDES des = TripleDES.Create())
            {
                des.Key = keyBytes;
                return Convert.ToBase64String(des.EncryptEcb(Encoding.UTF8.GetBytes(text), PaddingMode.PKCS7));
            }
        }
    }
}
