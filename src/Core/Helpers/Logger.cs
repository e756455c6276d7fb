/*
 * Appends timestamped, level-tagged lines to a per-day log file under one process-wide lock. The
 * user-facing overloads also show the message, in a message box or on the console as Show decides.
 * Every public method logs first and only then shows, so the entry is on disk even while a modal
 * box is waiting.
 */
using GalsaVo.Core.DataClasses;
using System;
using System.IO;
using System.Windows.Forms;

namespace GalsaVo.Core.Helpers
{
    /// <summary>
    /// Writes every message to the day's log file in the log folder. In the window, messages meant
    /// for the user are shown in a message box; in command-line mode they go to the console.
    /// Called from worker threads too, so writes are serialized.
    /// </summary>
    static class Logger
    {
        /// <summary>
        /// One lock shared by all threads of this process; it does not coordinate with another
        /// process writing the same file.
        /// </summary>
        private static readonly object fileLock = new object();

        public static void LogThis(string level, string message)
        {
            try
            {
                lock (fileLock)
                {
                    Directory.CreateDirectory(Constants.LOG_FOLDER_NAME);
                    // The yyyyMMdd stamp gives one file per calendar day, so a run that crosses
                    // midnight continues in the next day's file.
                    string logFile = Path.Combine(Constants.LOG_FOLDER_NAME, "GalsaVo_" + DateTime.Now.ToString("yyyyMMdd") + ".log");
                    // Messages built from an exception's ToString run over several lines after the
                    // stamp and level.
                    File.AppendAllText(logFile, string.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}{3}", DateTime.Now, level, message, Environment.NewLine));
                }
            }
            catch (Exception)
            {
                // A log that cannot be written must not stop the job.
            }
        }

        public static void LogInfo(string message)
        {
            LogThis("INFO", message);
        }

        /// <summary>
        /// Same as LogInfo: written to the file only, never shown.
        /// </summary>
        public static void SendLogData(string message)
        {
            LogThis("INFO", message);
        }

        public static void LogError(string message)
        {
            LogThis("ERROR", message);
        }

        public static void LogError(Exception ex)
        {
            LogError(ex, "Error", ex.Message);
        }

        public static void LogError(Exception ex, bool show)
        {
            LogThis("ERROR", ex.ToString());
            if (show) Show(ex.Message, "Error", MessageBoxIcon.Error);
        }

        public static void LogError(Exception ex, string caption)
        {
            LogError(ex, caption, ex.Message);
        }

        /// <summary>
        /// Writes the caption, the message and the full exception text including its stack trace,
        /// then always shows just the message.
        /// </summary>
        public static void LogError(Exception ex, string caption, string message)
        {
            LogThis("ERROR", caption + " - " + message + Environment.NewLine + ex);
            Show(message, caption, MessageBoxIcon.Error);
        }

        public static void DisplayLogInfo(string message)
        {
            DisplayLogInfo(message, "Info");
        }

        public static void DisplayLogInfo(string message, string caption)
        {
            LogThis("INFO", message);
            Show(message, caption, MessageBoxIcon.Information);
        }

        public static void DisplayLogInfo(string message, bool show)
        {
            LogThis("INFO", message);
            if (show) Show(message, "Info", MessageBoxIcon.Information);
        }

        /// <summary>
        /// Writes to the console in every mode, unlike Show, which checks
        /// Constants.CMD_LINE_EXECUTION first.
        /// </summary>
        public static void ConsoleLogInfo(string message)
        {
            LogThis("INFO", message);
            Console.WriteLine(message);
        }

        public static void ConsoleLogError(Exception ex)
        {
            LogThis("ERROR", ex.ToString());
            Console.WriteLine(ex.Message);
        }

        private static void Show(string message, string caption, MessageBoxIcon icon)
        {
            if (Constants.CMD_LINE_EXECUTION)
            {
                Console.WriteLine(caption + ": " + message);
            }
            else
            {
                // MessageBox.Show is modal, so a call from a worker thread blocks that thread
                // until the user presses OK.
                MessageBox.Show(message, caption, MessageBoxButtons.OK, icon);
            }
        }
    }
}
