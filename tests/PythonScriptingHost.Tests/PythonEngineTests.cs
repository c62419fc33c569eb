/*
 * Runs Python scripts through PythonEngine against a logged-in Connection server and checks what
 * they print or write. Each instance logs in, suppresses popups and makes its own temp folder, and
 * Dispose deletes that folder with its contents. RunScript puts the template header and a line
 * that sets d to that folder in front of each script, and it returns the output box's text. The F5
 * and stop tests instead build an editor form with its own engine and call its key and button
 * handlers, reading the editor, output and results boxes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Calranex.Unity.Connection.PythonScriptingHost;
using Calranex.Utility;
using NAudio.Wave;
using ScintillaNET;
using Xunit;

namespace PythonScriptingHost.Tests
{
    /// <summary>
    /// Scripts run as the editor runs them, against the stand-in Connection server; they print what
    /// the Helpers calls return and the tests read the output box.
    /// </summary>
    public class PythonEngineTests : IDisposable
    {
        // The New template's header.
        private const string Header = "import clr\n" +
            "clr.AddReference('System.Data')\n" +
            "clr.AddReference('Calranex.Unity.Connection.PythonScriptingHost')\n" +
            "from System.Data import DataTable\n" +
            "from Calranex.Unity.Connection.PythonScriptingHost import ProcDataType\n" +
            "Helpers.SetActiveDatabase('UnityDirDb')\n";

        /// <summary>
        /// The GUID keeps parallel or repeated runs in separate folders.
        /// </summary>
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), "PythonEngineTests_" + Guid.NewGuid().ToString("N"));

        public PythonEngineTests()
        {
            Logger.SuppressPopups = true;
            TestSupport.LogInToStandInServer();
            Directory.CreateDirectory(_Folder);
        }

        public void Dispose()
        {
            Directory.Delete(_Folder, true);
        }

        [Fact]
        public void DatabaseCallsWorkOnTheActiveDatabase()
        {
            // The first and last DELETE remove every "pyt" row, so the counts in the script start
            // from zero on each run.
            var sOutput = RunScript(@"
Helpers.ExecuteQuery(""DELETE FROM vw_user WHERE alias LIKE 'pyt%'"", ())
print(Helpers.GetCount('SELECT count(*) FROM vw_user WHERE alias = $1', ('jsmith',)))
print(Helpers.GetSingleValue('SELECT lastname FROM vw_user WHERE alias = $1', 'mjones'))
# Column names in another case than the table's, as a CSV header may give them.
t = Helpers.CreateDataTable('SELECT alias AS ""Alias"", firstname AS ""FirstName"", lastname FROM vw_user WHERE alias IN ($1, $2)', ('jsmith', 'mjones'))
print(t.Rows.Count)
for r in t.Rows: r['alias'] = 'pyt' + r['alias']
print(Helpers.InsertDataTableIntoDatabase(t, 'vw_user'))
Helpers.StartNewCommand('csp_useradd')
Helpers.AddCommandParam('palias', ProcDataType.VarChar, 'pytproc')
Helpers.AddCommandParam('pfirstname', ProcDataType.NVarChar, 'Py')
Helpers.AddCommandParam('plastname', ProcDataType.Text, 'Proc')
Helpers.AddCommandParam('pisvmenabled', ProcDataType.Boolean, False)
Helpers.AddCommandParam('pobjectid', ProcDataType.Integer, 0)
sId = Helpers.ExecuteProc('pobjectid')
print(sId != '' and sId == Helpers.GetSingleValue('SELECT objectid FROM vw_user WHERE alias = $1 AND NOT isvmenabled', 'pytproc'))
print(Helpers.GetCount('SELECT count(*) FROM vw_user WHERE alias LIKE $1', ('pyt%',)))
print(Helpers.IsConnectionVersionAtLeast(12, 5, 1, 21900, 3), Helpers.IsConnectionVersionAtLeast(12, 5, 2, 0, 0))
print(Helpers.GetCount('SELECT nope', ()), Helpers.ExecuteQuery('DELETE FROM nope', ()))
Helpers.ExecuteQuery(""DELETE FROM vw_user WHERE alias LIKE 'pyt%'"", ())
");

            // Line by line: jsmith's count is 1, mjones's last name is Jones, and 2 rows are read.
            // The insert gives True, and the returned id matches the new user's row, giving True.
            // There are then 3 "pyt" rows (2 copied plus "pytproc"). The version check is true for
            // 12.5.1.21900-3 itself and false for 12.5.2. A bad count gives -1, and a bad query
            // gives False.
            Assert.Equal("1\nJones\n2\nTrue\nTrue\n3\nTrue False\n-1 False\n", sOutput);
        }

        [Fact]
        public void FileAndTimeCallsWork()
        {
            // The row holds a comma and double quotes, so the CSV round trip must quote the
            // fields.
            var sOutput = RunScript(@"
import time
t = DataTable()
t.Columns.Add('name')
t.Columns.Add('note')
t.Rows.Add('a,b', 'say ""hi""')
Helpers.SaveDataTableAsCsvFile(t, d + '/t.csv')
r = Helpers.ReadCsvFileIntoDataTable(d + '/t.csv')
print(r.Rows.Count, r.Rows[0]['name'], r.Rows[0]['note'])
Helpers.AppendToFile(d + '/a.txt', 'one')
Helpers.AppendToFile(d + '/a.txt', 'two')
print(Helpers.AddFileToEmailNotification(d + '/t.csv'), Helpers.AddFileToEmailNotification(d + '/none.csv'))
Helpers.StartTimer()
time.sleep(0.2)
print(Helpers.StopTimer() >= 200)
");

            // StopTimer is expected in milliseconds, since a 0.2 s sleep must give at least 200.
            Assert.Equal("1 a,b say \"hi\"\nTrue False\nTrue\n", sOutput);
            // Both fields are in quotes, and an inner double quote is written twice.
            Assert.Contains("\"a,b\",\"say \"\"hi\"\"\"", File.ReadAllText(Path.Combine(_Folder, "t.csv")));
            // Each AppendToFile call adds one line, so the two calls give two lines.
            Assert.Equal(new[] { "one", "two" }, File.ReadAllLines(Path.Combine(_Folder, "a.txt")));
            // Remove returning true shows that the existing file was added to the e-mail list, and
            // it also takes it off that shared list for later tests.
            Assert.True(GlobalItems.AdditionalFilesToEmail.Remove(_Folder + "/t.csv"));
            Assert.DoesNotContain(_Folder + "/none.csv", GlobalItems.AdditionalFilesToEmail);
        }

        [Fact]
        public void MuLawWavFileIsUploadedAsPcmAndDownloaded()
        {
            // 800 mu-law samples at 8000 Hz mono take one byte each, 0.1 s of sound.
            using (var oWriter = new WaveFileWriter(Path.Combine(_Folder, "in.wav"), WaveFormat.CreateMuLawFormat(8000, 1)))
            {
                for (var i = 0; i < 800; i++)
                    oWriter.WriteByte((byte)i);
            }

            var sOutput = RunScript(@"
n = Helpers.UploadWavFile(d + '/in.wav', True)
print(n.endswith('.wav'), Helpers.DownloadWavFile(d + '/out.wav', n), Helpers.DownloadWavFile(d + '/no.wav', 'none.wav'))
Helpers.ExecuteQuery('DELETE FROM tbl_voicefile WHERE streamfilename = $1', (n,))
");

            Assert.Equal("True True False\n", sOutput);
            using (var oReader = new WaveFileReader(Path.Combine(_Folder, "out.wav")))
            {
                Assert.Equal(WaveFormatEncoding.Pcm, oReader.WaveFormat.Encoding);
                Assert.Equal(16, oReader.WaveFormat.BitsPerSample);
                // 16-bit PCM takes two bytes per sample, so the 800 samples become 1600 data
                // bytes.
                Assert.Equal(1600, oReader.Length);
            }
        }

        [Fact]
        public void F5RunsTheScriptOnceShowsAllItsOutputAndMarksTheErrorLine()
        {
            var oForm = NewEditor(out var oEditor, out var oOutput, out var oResults);
            var sFile = Path.Combine(_Folder, "runs.txt");
            // The r'' literal keeps backslashes in the path as written.
            var sAppend = "Helpers.AppendToFile(r'" + sFile + "', ";

            // A second F5 while the script runs does nothing, as the disabled Execute button does.
            oEditor.Text = "import sys, time\n" + sAppend + "'started')\ntime.sleep(1)\n" + sAppend + "'ended')\n" +
                "sys.stderr.write('to stderr ')\nprint('done', end='')\n";
            // 300 ms into the one-second sleep, the timer presses F5 again. A single "started" and
            // "ended" pair shows only one run. The asserts right after the call expect the run to
            // be over, while the tick must still fire on this thread during it.
            PressF5(oForm, 300, () => PressF5(oForm));
            Assert.Equal(new[] { "started", "ended" }, File.ReadAllLines(sFile));
            Assert.Contains("completed", oResults.Text);
            Assert.Contains("to stderr ", oOutput.Text);
            Assert.Contains("done", oOutput.Text);

            // The runtime error is marked where it happens, inside the function, not at the call.
            foreach (var (sScript, iLine, sError) in new[] { ("x = 1\nx = = 2\n", 2, "Syntax error"), ("x = 0\ndef f():\n    return 1 / x\nf()\n", 3, "ZeroDivisionError") })
            {
                oEditor.Text = sScript;
                PressF5(oForm);

                Assert.Contains(sError, oResults.Text);
                Assert.Contains("(line " + iLine + ")", oResults.Text);
                Assert.Equal(2, oEditor.NativeInterface.MarkerGet(iLine - 1) & 2);
            }
        }

        [Fact]
        public void StopScriptEndsARunningScript()
        {
            var oForm = NewEditor(out var oEditor, out var oOutput, out var oResults);

            oEditor.Text = "print('looping')\nwhile True: pass\n";
            // The loop never ends by itself, so the stop button pressed after 1.5 s is the only
            // way the run finishes.
            PressF5(oForm, 1500, () => TestSupport.CallPrivate(oForm, "ToolStripButtonStopScript_Click", oForm, EventArgs.Empty));
            Assert.Contains("stopped", oResults.Text);
            Assert.Contains("looping", oOutput.Text);

            // The next run starts with the flag cleared.
            oEditor.Text = "print(1)\n";
            PressF5(oForm);
            Assert.Contains("completed", oResults.Text);
        }

        // The editor with its engine as Load makes it, in an interactive run (a silent run exits after it).
        private FrmPythonEditor NewEditor(out Scintilla pEditor, out RichTextBox pOutput, out TextBox pResults)
        {
            Logger.SuppressPopups = false;
            // The form is never shown, so its engine is put into the private field by reflection,
            // writing to the form's own output box.
            var oForm = new FrmPythonEditor();
            pEditor = TestSupport.GetPrivate<Scintilla>(oForm, "scintillaCode");
            pOutput = TestSupport.GetPrivate<RichTextBox>(oForm, "textOutput");
            pResults = TestSupport.GetPrivate<TextBox>(oForm, "textResults");
            typeof(FrmPythonEditor).GetField("_Engine", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(oForm, new PythonEngine(pOutput));
            return oForm;
        }

        private static void PressF5(FrmPythonEditor pForm)
        {
            TestSupport.CallPrivate(pForm, "FrmPythonEditor_KeyUp", pForm, new KeyEventArgs(Keys.F5));
        }

        // Presses F5 and, pDelay ms into the run, does pDuring on the editor's thread.
        private static void PressF5(FrmPythonEditor pForm, int pDelay, Action pDuring)
        {
            using (var oTimer = new System.Windows.Forms.Timer { Interval = pDelay })
            {
                // The tick stops the timer first, so pDuring runs only once. The timer is disposed
                // when F5 returns.
                oTimer.Tick += (s, e) => { oTimer.Stop(); pDuring(); };
                oTimer.Start();
                PressF5(pForm);
            }
        }

        private string RunScript(string pScript)
        {
            var oBox = new RichTextBox();
            // Every script is prefixed with the header and with d set to the test folder.
            var sResult = new PythonEngine(oBox).Evaluate(Header + "d = r'" + _Folder + "'\n" + pScript);

            Assert.Contains("completed", sResult);
            // Removing "\r" lets the expected output use "\n" line ends only.
            return oBox.Text.Replace("\r", "");
        }
    }
}
