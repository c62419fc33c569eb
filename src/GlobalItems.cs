using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Calranex.Utility;

namespace Calranex.Unity.Connection.PythonScriptingHost
{
    /// <summary>
    /// State shared by the editor, the script engine and the silent run.
    /// </summary>
    public static class GlobalItems
    {
        #region Public properties and methods...

        /// <summary>
        /// The command line, each argument followed by a comma (see Program.Main).
        /// </summary>
        public static string CliArguments { get; set; } = "";

        public static ConnectionServer CurrentConnectionServer { get; set; } = new ConnectionServer();

        /// <summary>
        /// Files a script added through Helpers.AddFileToEmailNotification; the silent run zips them
        /// with its log.
        /// </summary>
        public static List<string> AdditionalFilesToEmail { get; } = new List<string>();

        /// <summary>
        /// Stops logging and ends the process. pShowGoodbyeMessage is off in every call, so the
        /// process ends without a word.
        /// </summary>
        public static void FinalExit(bool pShowGoodbyeMessage)
        {
            Logger.Log("Application exiting", true, true, false, false, false, true, false);
            Logger.StopLogging();

            Environment.Exit(0);
        }

        public static void DumpApplicationInfoToLog()
        {
            var oAssembly = Assembly.GetExecutingAssembly();

            Logger.Log("Application=" + Logger.ApplicationName + " version=" + oAssembly.GetName().Version, true, true, false, false, false, false, false);
            Logger.Log("Location=" + oAssembly.Location, true, true, false, false, false, false, false);
            Logger.Log("OS=" + Environment.OSVersion + " CLR=" + Environment.Version, true, true, false, false, false, false, false);
            Logger.Log("Machine=" + Environment.MachineName + " user=" + Environment.UserName, true, true, false, false, false, true, false);
        }

        /// <summary>
        /// Opens the help page shipped beside the executable in the default viewer.
        /// </summary>
        public static void OpenHelpFile()
        {
            var sHelpFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help.html");

            try
            {
                Process.Start(sHelpFile);
            }
            catch (Exception ex)
            {
                Logger.Log("(error) could not open help file " + sHelpFile + ":" + ex.Message, true, true, false, false, true, true, false);
            }
        }

        #endregion
    }
}
