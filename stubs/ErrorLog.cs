// Stand-in for the maker's BLSoft error log library, which no registry serves: it appends one
// line per call to ErrorLog.txt in the program's folder.
using System;
using System.IO;

namespace BLSoft
{
    public enum ErrorLogType { Error }

    public static class ErrorLog
    {
        private static readonly object locker = new object();

        public static void Log(ErrorLogType type, string message)
        {
            lock (locker)
            {
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ErrorLog.txt"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + type + "\t" + message + Environment.NewLine);
            }
        }
    }
}
