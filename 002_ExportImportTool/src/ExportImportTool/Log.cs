/*
 * Appends one timestamped INFO or ERROR line per call to ExportImportTool.log in the program's
 * base folder; a lock keeps writers in this process from interleaving.
 */
using System;
using System.IO;

namespace ExportImportTool
{
    /// <summary>
    /// Appends messages and errors to the log file beside the program.
    /// </summary>
    public static class Log
    {
        private static readonly string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExportImportTool.log");
        private static readonly object sync = new object();

        public static void Message(string format, params object[] args)
        {
            // Without arguments the text is written as it is, so braces in it don't make
            // String.Format throw.
            Write("INFO", args.Length == 0 ? format : String.Format(format, args));
        }

        public static void Error(string message)
        {
            Write("ERROR", message);
        }

        public static void Error(string format, params object[] args)
        {
            // Always formats, unlike Message; a call with a single string binds to Error(string)
            // instead.
            Write("ERROR", String.Format(format, args));
        }

        public static void Error(Exception exception)
        {
            Write("ERROR", exception.ToString());
        }

        public static void Error(string message, Exception exception)
        {
            Write("ERROR", String.Format("{0} {1}", message, exception));
        }

        private static void Write(string level, string message)
        {
            lock (sync)
            {
                // Local time; a failing write throws to the caller.
                System.IO.File.AppendAllText(fileName, String.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}{3}", DateTime.Now, level, message, Environment.NewLine));
            }
        }
    }
}
