using System;
using System.IO;
using System.Windows.Forms;

namespace Calranex.Utility
{
    /// <summary>
    /// The application's log. The first Log call opens the application's own log file in the Logs folder
    /// beside the executable; StartLogging switches to a diag log for one server, as the silent run does.
    /// </summary>
    public static class Logger
    {
        #region Class variables...

        private static readonly object _LockObject = new object();
        private static StreamWriter _LogWriter;
        private static string _CurrentLogFileName;

        #endregion


        #region Public properties and methods...

        /// <summary>
        /// With popups suppressed, lines asking for a message box are only written to the log.
        /// </summary>
        public static bool SuppressPopups { get; set; }

        /// <summary>
        /// Debug-only lines are written only while this is on (Options > Debug Mode).
        /// </summary>
        public static bool DebugMode { get; set; }

        public static string ApplicationName { get; set; } = "PythonScriptingHost";

        public static DateTime LoggingStartTime { get; private set; } = DateTime.Now;

        /// <summary>
        /// The file lines are written to now: the application's log until StartLogging names another.
        /// </summary>
        public static string CurrentLogFileName
        {
            get
            {
                if (string.IsNullOrEmpty(_CurrentLogFileName))
                    _CurrentLogFileName = Path.Combine(LogFolder, ApplicationName + "_" + DateTime.Now.ToString("yyyyMMdd") + ".log");

                return _CurrentLogFileName;
            }
        }

        /// <summary>
        /// The last file written to; it still names the diag log after StopLogging so it can be mailed.
        /// </summary>
        public static string MostRecentLogFileName { get; private set; }

        public static string LogFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs"); }
        }

        /// <summary>
        /// Writes one line. pAddDateTimeStamp puts the time before the text (false for raw result lines);
        /// pWriteToLogFile is always on in the calls; pWriteToEventLog and pWriteToTrace are always off;
        /// pDebugOnly lines are skipped unless DebugMode; pShowMessageBox also shows the text unless
        /// SuppressPopups; pFlushNow writes the line through to disk at once (errors and milestones).
        /// </summary>
        public static void Log(string pText, bool pAddDateTimeStamp, bool pWriteToLogFile, bool pWriteToEventLog, bool pDebugOnly,
            bool pShowMessageBox, bool pFlushNow, bool pWriteToTrace)
        {
            if (pWriteToLogFile)
            {
                lock (_LockObject)
                {
                    try
                    {
                        // The file is opened by the first call, even one whose line is skipped below,
                        // so View Current Log File always finds it.
                        if (_LogWriter == null)
                            OpenLogFile();

                        if (pDebugOnly && !DebugMode)
                            return;

                        _LogWriter.WriteLine(pAddDateTimeStamp ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + pText : pText);

                        if (pFlushNow)
                            _LogWriter.Flush();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Error writing log file " + CurrentLogFileName + ":" + ex.Message);
                    }
                }
            }

            if (pShowMessageBox && !SuppressPopups)
                MessageBox.Show(pText, ApplicationName);
        }

        /// <summary>
        /// Switches logging to a new file named for the log type and the server, e.g.
        /// Logs\Diag_localhost_20261213_101500.log. pDaysToKeep 0 keeps every older log.
        /// </summary>
        public static void StartLogging(string pLogType, string pServerName, int pDaysToKeep)
        {
            lock (_LockObject)
            {
                CloseLogFile();
                _CurrentLogFileName = Path.Combine(LogFolder, pLogType + "_" + pServerName + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".log");
                LoggingStartTime = DateTime.Now;
                OpenLogFile();
            }
        }

        public static void FlushLogging()
        {
            lock (_LockObject)
            {
                if (_LogWriter != null)
                    _LogWriter.Flush();
            }
        }

        /// <summary>
        /// Closes the current file and goes back to the application's own log for any later line.
        /// </summary>
        public static void StopLogging()
        {
            lock (_LockObject)
            {
                CloseLogFile();
                _CurrentLogFileName = null;
            }
        }

        #endregion


        #region Private functions...

        private static void OpenLogFile()
        {
            Directory.CreateDirectory(LogFolder);
            _LogWriter = new StreamWriter(CurrentLogFileName, true);
            MostRecentLogFileName = CurrentLogFileName;
        }

        private static void CloseLogFile()
        {
            if (_LogWriter == null)
                return;

            _LogWriter.Dispose();
            _LogWriter = null;
        }

        #endregion
    }
}
