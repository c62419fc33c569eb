using System.IO;
using System.Threading.Tasks;
using Calranex.Unity.Connection.PythonScriptingHost;
using Calranex.Utility;
using Xunit;

namespace PythonScriptingHost.Tests
{
    public class LoggerTests
    {
        [Fact]
        public void DebugOnlyLinesAreWrittenOnlyInDebugMode()
        {
            using (var frmEditor = new FrmPythonEditor())
            {
                Logger.DebugMode = false;
                Logger.Log("debug line while off", true, true, false, true, false, true, false);

                // The log file exists from the first call, so View Current Log File finds it.
                Assert.True(File.Exists(Logger.CurrentLogFileName));

                // Options > Debug Mode
                TestSupport.CallPrivate(frmEditor, "DebugModeToolStripMenuItem_Click", frmEditor, System.EventArgs.Empty);
                Logger.Log("debug line while on", true, true, false, true, false, true, false);
                TestSupport.CallPrivate(frmEditor, "DebugModeToolStripMenuItem_Click", frmEditor, System.EventArgs.Empty);
                Logger.Log("debug line after off", true, true, false, true, false, true, false);

                var sLog = ReadShared(Logger.CurrentLogFileName);
                Assert.DoesNotContain("debug line while off", sLog);
                Assert.Contains("debug line while on", sLog);
                Assert.DoesNotContain("debug line after off", sLog);
            }
        }

        [Fact]
        public void SuppressedPopupIsOnlyLogged()
        {
            Logger.SuppressPopups = true;

            // A message box would block this call; suppressed, it returns at once.
            var oTask = Task.Run(() => Logger.Log("popup line", false, true, false, false, true, true, false));

            Assert.True(oTask.Wait(10000));
            Assert.Contains("popup line", ReadShared(Logger.CurrentLogFileName));
        }

        [Fact]
        public void DiagLogStartsAndStops()
        {
            Logger.StartLogging("Diag", "testserver", 0);
            var sDiagLog = Logger.CurrentLogFileName;

            Assert.Contains("Diag_testserver_", Path.GetFileName(sDiagLog));
            Logger.Log("result line", false, true, false, false, false, false, false);
            Logger.StopLogging();

            // After StopLogging the diag log is complete and still named for the email zip, and later
            // lines go back to the application's log.
            Assert.Equal(sDiagLog, Logger.MostRecentLogFileName);
            Assert.Equal("result line" + System.Environment.NewLine, File.ReadAllText(sDiagLog));
            Logger.Log("after stop", true, true, false, false, false, true, false);
            Assert.NotEqual(sDiagLog, Logger.CurrentLogFileName);
            Assert.DoesNotContain("after stop", File.ReadAllText(sDiagLog));
        }

        internal static string ReadShared(string pPath)
        {
            Logger.FlushLogging();
            using (var oStream = new FileStream(pPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var oReader = new StreamReader(oStream))
            {
                return oReader.ReadToEnd();
            }
        }
    }
}
