/*
 * Appends timestamped lines to a log file for each day, kept in a Logs folder under the
 * application base directory. It creates the folder when needed and swallows write failures.
 */
using System;
using System.IO;

namespace Pelrino.CP.QR.Helper
{
    internal static class LogHelper
    {
        public static string GetLogFileName()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            // The local date in the name starts a new file on each calendar day.
            return Path.Combine(folder, $"POLICY_{DateTime.Now:yyyyMMdd}.log");
        }

        public static void WriteLog(string message)
        {
            try
            {
                string log = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} - {message}";
                File.AppendAllText(GetLogFileName(), log + Environment.NewLine);
            }
            catch (Exception ex)
            {
                // Fallback; avoid throwing from logging
                Console.WriteLine("Log write failed: " + ex.Message);
            }
        }
    }
}
