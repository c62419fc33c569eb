/*
 * Runs the program's exe under mono with /Silent and /Script switches, as a scheduled task would,
 * then checks two things it leaves behind: the diag log files it writes and the message caught by
 * an in-process SMTP listener. The child process reads login and email settings from the settings
 * database, so each test saves those settings before RunSilent. The remaining tests do three
 * things: drive the email dialog through its private fields and handlers, check the errors
 * returned when the mailer fails, and check what the scheduler hands to the schtasks stub through
 * the SCHTASKS_LOG file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Calranex.Unity.Connection.PythonScriptingHost;
using Calranex.Utility;
using Xunit;
using static PythonScriptingHost.Tests.TestSupport;

namespace PythonScriptingHost.Tests;

// The silent run (a real process, as a scheduled task starts it), its email, and the schedule and email dialogs.
public class SilentRunTests
{
    // The exe beside the tests (Location is a shadow copy), sharing Settings.sqlite and Logs/.
    private static readonly string ExePath = new Uri(typeof(FrmPythonEditor).Assembly.CodeBase).LocalPath;

    /// <summary>
    /// Each call makes a separately named folder under the temp path, so files from different tests
    /// and runs do not collide.
    /// </summary>
    private static string NewTempFolder() =>
        Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

    // Runs the exe as a scheduled task does; it must end by itself. A null pScriptPath leaves out /Script.
    private static void RunSilent(string pServer, string pScriptPath)
    {
        // Each switch is quoted so that a path with spaces stays one argument, e.g. mono "<exe>"
        // "/Silent=[localhost]" "/Script=[/tmp/abc/silent.py]"; UseShellExecute must be false for
        // EnvironmentVariables to apply.
        var oInfo = new ProcessStartInfo("mono", "\"" + ExePath + "\" \"/Silent=[" + pServer + "]\"" + (pScriptPath == null ? "" : " \"/Script=[" + pScriptPath + "]\""))
            { UseShellExecute = false };
        // Lets Mono resolve the Windows-style path separators and letter case that the program may
        // use.
        oInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
        // Waits at most 180000 ms, which is three minutes; a run still going after that fails the
        // test.
        using (var oProcess = Process.Start(oInfo))
            Assert.True(oProcess.WaitForExit(180000), "no exit");
    }

    // The server's diag log that holds pText, or "" when none does.
    private static string DiagLogWith(string pServer, string pText) =>
        Directory.GetFiles(Logger.LogFolder, "Diag_" + pServer + "_*.log").Select(File.ReadAllText).FirstOrDefault(s => s.Contains(pText)) ?? "";

    // One-message SMTP sink on a free loopback port; gives the lines sent after DATA.
    private static Task<string[]> StartSmtpSink(out int pPort)
    {
        // Port 0 makes the OS pick a free loopback port, which is read back below and passed to
        // the mail settings.
        var oListener = new TcpListener(IPAddress.Loopback, 0);
        oListener.Start();
        pPort = ((IPEndPoint)oListener.LocalEndpoint).Port;
        // The conversation runs on a pool thread so that the caller can start the exe; the
        // listener is already started, so an early connection just waits in the backlog.
        return Task.Run(() =>
        {
            using (var oClient = oListener.AcceptTcpClient())
            {
                var oReader = new StreamReader(oClient.GetStream());
                var oWriter = new StreamWriter(oClient.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                var oMessage = new StringBuilder();
                var sLine = "";
                // The client waits for this greeting before sending anything.
                oWriter.WriteLine("220 sink");
                // Every command line gets a reply until QUIT.
                while ((sLine = oReader.ReadLine()) != "QUIT")
                {
                    if (sLine == "DATA")
                    {
                        oWriter.WriteLine("354 go");
                        // The message body is every line up to the lone ".", kept as sent.
                        while ((sLine = oReader.ReadLine()) != ".")
                            oMessage.AppendLine(sLine);
                    }
                    // This one reply answers both the end of DATA and any other command.
                    oWriter.WriteLine("250 ok");
                }
                oWriter.WriteLine("221 bye");
                // Stopping the listener here means only one message is ever taken.
                oListener.Stop();
                // AppendLine used Environment.NewLine, so splitting on it returns the body's
                // lines, with an empty last element.
                return oMessage.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            }
        });
    }

    [Fact]
    public void SilentRun_RunsScript_LogsOutput_MailsZipWithAddedFile()
    {
        // TickCount makes the token differ per run, so finding it in the shared Logs folder points
        // to this run.
        var sToken = "token" + Environment.TickCount;
        var sFolder = NewTempFolder();
        var sExtraFile = Path.Combine(sFolder, "extra_" + sToken + ".txt");
        var sScript = Path.Combine(sFolder, "silent.py");
        // Raw r'' strings keep backslashes in the path literal; the script writes the extra file,
        // prints the token, then attaches that file to the mail.
        File.WriteAllText(sScript, "Helpers.AppendToFile(r'" + sExtraFile + "', 'x')\nprint('" + sToken + "')\n" +
            "Helpers.AddFileToEmailNotification(r'" + sExtraFile + "')\n");
        var oMail = StartSmtpSink(out var iPort);
        // The silent run logs in with the saved login for its server, so this must be stored
        // before the exe starts.
        Assert.True(SettingsSqliteDatabaseFunctions.SaveServerLoginInfo(ServerName, ConnectionServer.EncryptString(UserName),
            ConnectionServer.EncryptString(Password)));
        // Sends the mail to the sink's port; the %Connection_Server% subject placeholder is
        // expected to become "localhost".
        Assert.True(SettingsSqliteDatabaseFunctions.SaveEmailNotificationSettings("/usr/bin/sendEmail", "127.0.0.1", "host@x", iPort,
            "Ran %Connection_Server%", "ops@x", true, false));

        RunSilent(ServerName, sScript);

        // Looks for the log by the temp folder, which appears in the logged script path.
        var sLog = DiagLogWith(ServerName, sFolder);
        // The token also appears in the script's own text, so it is searched for only after the
        // output marker.
        Assert.Contains(sToken, sLog.Substring(sLog.IndexOf("** Script output:")));
        Assert.True(oMail.Wait(30000), "no mail");
        Assert.Contains("Subject: Ran localhost", oMail.Result);
        // The zip's base64 starts two lines below its header; a zip holds entry names as plain text.
        var iStart = Array.FindIndex(oMail.Result, s => s.Contains("filename=\"PythonScript_Output_localhost.ZIP\"")) + 2;
        // Joins the base64 lines up to the blank line that ends the part; ASCII decoding keeps the
        // zip's plain-text entry names searchable.
        var sZip = Encoding.ASCII.GetString(Convert.FromBase64String(string.Concat(oMail.Result.Skip(iStart).TakeWhile(s => s != ""))));
        Assert.Contains("extra_" + sToken + ".txt", sZip);
        Assert.Contains("Diag_localhost_", sZip);
    }

    [Theory]
    [InlineData("nologin", true, "(error) Connection server passed in on command line")]
    [InlineData("localhost", false, "(error) script referenced for scheduled run")]
    [InlineData("noscript", null, "(error) parsing command line out looking for script")]
    public void SilentRun_NoSavedLoginOrMissingScript_LogsErrorAndExits(string pServer, bool? pScriptExists, string pError)
    {
        // A null pScriptExists gives a null path, so RunSilent leaves out /Script.
        var sScript = pScriptExists == null ? null : Path.Combine(NewTempFolder(), "script.py");
        if (pScriptExists == true)
            File.WriteAllText(sScript, "print('never runs')\n");

        RunSilent(pServer, sScript);

        // Finds the log by script path when there is one, otherwise by the error text itself.
        Assert.Contains(pError, DiagLogWith(pServer, sScript ?? pError));
    }

    [Fact]
    public void EmailConfiguration_SaveThenOpenAgain_ShowsSavedSettings()
    {
        // Values line up with the box names below; the port is kept as text so that it can be
        // compared with iPort.ToString().
        var sValues = new[] { "/usr/bin/sendEmail", "127.0.0.1", "2525", "from@x", "to@x", "On %Connection_Server%" };
        var sBoxes = new[] { "textSendMailExe", "textSmtpServer", "textPort", "textFrom", "textTo", "textSubject" };
        var oForm = new FrmEmailConfiguration();
        for (int i = 0; i < sBoxes.Length; i++)
            GetPrivate<TextBox>(oForm, sBoxes[i]).Text = sValues[i];
        GetPrivate<CheckBox>(oForm, "checkNotificationsEnabled").Checked = true;
        CallPrivate(oForm, "ButtonSave_Click", oForm, EventArgs.Empty);

        var oAgain = new FrmEmailConfiguration();
        // The form is never shown, so its Load handler is called directly to fill the boxes from
        // the database.
        CallPrivate(oAgain, "FrmEmailConfiguration_Load", oAgain, EventArgs.Empty);
        Assert.Equal(sValues, sBoxes.Select(s => GetPrivate<TextBox>(oAgain, s).Text));
        Assert.True(GetPrivate<CheckBox>(oAgain, "checkNotificationsEnabled").Checked);
        // The out parameters come in a different order from the boxes, so they are put back into
        // box order below.
        Assert.True(SettingsSqliteDatabaseFunctions.GetEmailNotificationSettings(out var sExe, out var sServer, out var sFrom, out var iPort,
            out var sSubject, out var sTo, out _, out var bEnabled, out var bQuiet));
        Assert.Equal(sValues, new[] { sExe, sServer, iPort.ToString(), sFrom, sTo, sSubject });
        Assert.True(bEnabled && !bQuiet);
    }

    [Theory]
    [InlineData("/nonexistent/mailer", "could not start")]
    [InlineData("/bin/false", "with code 1")]
    public void SendMail_MailerFails_ReturnsFalseWithError(string pMailer, string pError)
    {
        // Port 1 and a missing zip do not matter, since the mailer fails before any connection is
        // made.
        Assert.False(EmailNotifications.SendMail(pMailer, "127.0.0.1", "a@x", 1, "1", "s", "b", "c@x", "/none.zip", out var sError, false));
        Assert.Contains(pError, sError);
    }

    [Fact]
    public void Scheduler_CreatesTaskWithSchtasks()
    {
        // stubs/schtasks.exe is on PATH in the test command.
        var sTaskLog = Path.Combine(NewTempFolder(), "tasks.txt");
        // Set on this process so that the schtasks stub started by the scheduler inherits it.
        Environment.SetEnvironmentVariable("SCHTASKS_LOG", sTaskLog);

        using (var oScheduler = new Scheduler("localhost", "PythonScriptingHost", "Scheduled Script"))
        {
            GetPrivate<RadioButton>(oScheduler, "radioWeekly").Checked = true;
            // Only the time of day reaches the expected start value.
            GetPrivate<DateTimePicker>(oScheduler, "dateTimeStart").Value = new DateTime(2026, 1, 5, 6, 45, 0);
            Assert.True(oScheduler.ScheduleNewTask("/usr/bin/mono", "/Silent=[localhost] /Script=[/tmp/a.py]", "test", false));
        }

        // The task name is the two constructor labels followed by the server.
        Assert.Equal("name=PythonScriptingHost Scheduled Script localhost | command=\"/usr/bin/mono\" /Silent=[localhost] /Script=[/tmp/a.py] | " +
            "schedule=WEEKLY | start=06:45", File.ReadAllText(sTaskLog).Trim());
    }
}
