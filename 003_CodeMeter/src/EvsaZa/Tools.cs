using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace EvsaZa
{
    /// <summary>
    /// Small helpers shared by the wizard and the licence service calls: MD5 checks of downloaded
    /// contents, Unix time stamps, log lines, starting a helper program and reading an embedded file.
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// MD5 of the text's UTF-8 bytes as lower-case hex, the form convertBase64md5ToBase16 gives.
        /// </summary>
        public static string CalculateMD5Hash(string input)
        {
            using (MD5 md5 = MD5.Create())
            {
                return ToHex(md5.ComputeHash(Encoding.UTF8.GetBytes(input)));
            }
        }

        /// <summary>
        /// The server sends the MD5 as Base64; this gives the same hash as lower-case hex.
        /// </summary>
        public static string convertBase64md5ToBase16(string base64md5)
        {
            return ToHex(Convert.FromBase64String(base64md5));
        }

        private static string ToHex(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }

        public static DateTime convertUnixTimeToLocalDateTime(uint unixTime)
        {
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(unixTime).ToLocalTime();
        }

        public static void LogLine(string logFilePath, string text, bool append = true)
        {
            PelmeZa.CodeMeterWrapper.LogLine(logFilePath, text, append);
        }

        /// <summary>
        /// Starts the program without a window and waits at most timeoutMs for it to end.
        /// </summary>
        public static void StartExeInCmd(string exeFile, string args, int timeoutMs)
        {
            ProcessStartInfo info = new ProcessStartInfo(exeFile, args) { UseShellExecute = false, CreateNoWindow = true };
            using (Process p = Process.Start(info))
            {
                p.WaitForExit(timeoutMs);
            }
        }

        /// <summary>
        /// Opens a file embedded in this assembly under the given namespace; null when it is missing.
        /// </summary>
        public static Stream GetEmbeddedFileStream(string fileName, string nameSpace)
        {
            return typeof(Tools).Assembly.GetManifestResourceStream(nameSpace + "." + fileName);
        }
    }
}
