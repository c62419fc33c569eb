using System;
using System.Windows.Forms;
using Calranex.Utility;

namespace Calranex.Unity.Connection.PythonScriptingHost
{
    internal static class Program
    {
        #region Entry point...

        /// <summary>
        /// Joins the command line into GlobalItems.CliArguments, each argument followed by a comma (the
        /// editor trims the last one and turns the others back into spaces), then shows the splash and
        /// runs the editor.
        /// </summary>
        [STAThread]
        private static void Main(string[] pArguments)
        {
            string sCliArguments = "";

            foreach (var sArgument in pArguments)
            {
                sCliArguments += sArgument + ",";
            }

            GlobalItems.CliArguments = sCliArguments;
            Logger.ApplicationName = "PythonScriptingHost";

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            FrmSplashScreen.Default.Show();
            Application.DoEvents();

            Application.Run(FrmPythonEditor.Default);
        }

        #endregion
    }
}
