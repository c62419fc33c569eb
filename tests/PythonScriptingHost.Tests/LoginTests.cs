/*
 * Tests the login paths. A start with a script path shows the modal login dialog, and a Windows
 * Forms timer fills it in and presses OK; the test then expects the server name, the server
 * version and the script in the editor. The login form is also checked for refusing a wrong
 * password and accepting the right one, and the saved login is then read back from the settings
 * database and used to log in again.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calranex.Unity.Connection.PythonScriptingHost;
using Calranex.Utility;
using Xunit;

namespace PythonScriptingHost.Tests
{
    public class LoginTests
    {
        [Fact]
        public void StartLogsInThroughTheDialogAndShowsTheServer()
        {
            Logger.SuppressPopups = false;
            // Started with a script path, as "mono ...exe script.py" gives it.
            var sScriptPath = Path.Combine(Path.GetTempPath(), "StartTest.py");
            File.WriteAllText(sScriptPath, "print('started')\n");
            // The command-line arguments are given as the script path followed by a comma.
            GlobalItems.CliArguments = sScriptPath + ",";
            // A new ConnectionServer makes the start log in again, instead of reusing a login from
            // an earlier test.
            GlobalItems.CurrentConnectionServer = new ConnectionServer();

            // The login dialog is modal: fill it in and press OK once it is up.
            using (var oTimer = new Timer { Interval = 200 })
            {
                // The modal dialog's message loop keeps running this Tick on the UI thread while
                // Show is blocked, checking every 200 ms until the dialog is open.
                oTimer.Tick += (pSender, pArgs) =>
                {
                    var frmLogin = Application.OpenForms.OfType<RemoteLoginForm>().FirstOrDefault();
                    if (frmLogin == null)
                        return;

                    // Stopping first keeps a later tick from filling in the form again during the
                    // OK click.
                    oTimer.Stop();
                    FillIn(frmLogin, TestSupport.Password);
                    TestSupport.CallPrivate(frmLogin, "ButtonOk_Click", frmLogin, EventArgs.Empty);
                };
                oTimer.Start();

                var frmEditor = FrmPythonEditor.Default;
                // Show returns only after the dialog is closed, so the assertions below see the
                // editor after login.
                frmEditor.Show();

                Assert.Equal(TestSupport.ServerName, TestSupport.GetPrivate<ToolStripStatusLabel>(frmEditor, "toolStripStatusLabelServerName").Text);
                Assert.Equal("12.5.1.21900-3", TestSupport.GetPrivate<ToolStripStatusLabel>(frmEditor, "toolStripStatusLabelServerVersion").Text);
                Assert.Equal("print('started')\n", TestSupport.GetPrivate<ScintillaNET.Scintilla>(frmEditor, "scintillaCode").Text);

                // Closing the editor ends the process, so the test only hides it.
                frmEditor.Hide();
            }
        }

        [Fact]
        public void GoodLoginIsSavedAndBadPasswordIsRefused()
        {
            Logger.SuppressPopups = true;

            using (var frmLogin = new RemoteLoginForm())
            {
                FillIn(frmLogin, "wrong password");
                TestSupport.CallPrivate(frmLogin, "ButtonOk_Click", frmLogin, EventArgs.Empty);
                // After the wrong password the dialog result stays None, so the form stays open
                // for another try.
                Assert.Equal(DialogResult.None, frmLogin.DialogResult);

                FillIn(frmLogin, TestSupport.Password);
                TestSupport.CallPrivate(frmLogin, "ButtonOk_Click", frmLogin, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, frmLogin.DialogResult);
            }

            // The silent run reads the saved login back for the current user and logs in with it.
            Assert.True(SettingsSqliteDatabaseFunctions.GetServerLoginInfo(TestSupport.ServerName, false, out var sUser, out _, out var sPassword));
            Assert.Equal(TestSupport.UserName, ConnectionServer.DecryptString(sUser));
            // The stored user and password are passed as they come from the settings database.
            Assert.True(new ConnectionServer().LoginDatabaseBlocking(sUser, sPassword, TestSupport.ServerName));
            // An unknown server name gives false.
            Assert.False(SettingsSqliteDatabaseFunctions.GetServerLoginInfo("no-such-server", false, out _, out _, out _));
        }

        private static void FillIn(RemoteLoginForm pLogin, string pPassword)
        {
            TestSupport.GetPrivate<TextBox>(pLogin, "textServer").Text = TestSupport.ServerName;
            TestSupport.GetPrivate<TextBox>(pLogin, "textUserName").Text = TestSupport.UserName;
            TestSupport.GetPrivate<TextBox>(pLogin, "textPassword").Text = pPassword;
        }
    }
}
