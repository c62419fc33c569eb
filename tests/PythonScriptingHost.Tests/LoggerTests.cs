/*
 * Checks two Logger behaviours through the log file. Helpers calls run by a PythonEngine are
 * written to the log only while debug mode is on, and debug mode is switched by the editor's menu
 * handler. A log call that would pop up a message returns at once when popups are suppressed, but
 * it still writes its line.
 */
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Calranex.Unity.Connection.PythonScriptingHost;
using Calranex.Utility;
using Xunit;

namespace PythonScriptingHost.Tests
{
    public class LoggerTests
    {
        [Fact]
        public void HelpersCallsAreLoggedOnlyInDebugMode()
        {
            TestSupport.LogInToStandInServer();
            using (var frmEditor = new FrmPythonEditor())
            {
                var oEngine = new PythonEngine(new RichTextBox());
                // The token makes this run's lines unique, because the log file can hold lines
                // from earlier runs.
                var sToken = System.Guid.NewGuid().ToString("N");
                void RunCount(string pWhen) => oEngine.Evaluate("Helpers.SetActiveDatabase('UnityDirDb')\n" +
                    "Helpers.GetCount('SELECT count(*) FROM vw_user WHERE alias = $1', ('" + pWhen + sToken + "',))\n");

                Logger.DebugMode = false;
                RunCount("while off");
                // Options > Debug Mode
                TestSupport.CallPrivate(frmEditor, "DebugModeToolStripMenuItem_Click", frmEditor, System.EventArgs.Empty);
                RunCount("while on");
                TestSupport.CallPrivate(frmEditor, "DebugModeToolStripMenuItem_Click", frmEditor, System.EventArgs.Empty);
                RunCount("after off");

                var sLog = ReadShared(Logger.CurrentLogFileName);
                Assert.DoesNotContain("while off" + sToken, sLog);
                // The logged line holds the call name, the SQL and, after " | ", the arguments in
                // brackets.
                Assert.Contains("Helpers.GetCount: SELECT count(*) FROM vw_user WHERE alias = $1 | (while on" + sToken + ")", sLog);
                Assert.DoesNotContain("after off" + sToken, sLog);
            }
        }

        [Fact]
        public void SuppressedPopupIsOnlyLogged()
        {
            Logger.SuppressPopups = true;

            // A message box would block this call; suppressed, it returns at once.
            var oTask = Task.Run(() => Logger.Log("popup line", false, true, false, false, true, true, false));

            // The call must return within 10 seconds, which a message box waiting for a click
            // would not.
            Assert.True(oTask.Wait(10000));
            Assert.Contains("popup line", ReadShared(Logger.CurrentLogFileName));
        }

        internal static string ReadShared(string pPath)
        {
            // The log is flushed first, so lines still buffered are in the file before it is read.
            Logger.FlushLogging();
            // FileShare.ReadWrite lets this open succeed while the logger still has the file open
            // for writing.
            using (var oStream = new FileStream(pPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var oReader = new StreamReader(oStream))
            {
                return oReader.ReadToEnd();
            }
        }
    }
}
