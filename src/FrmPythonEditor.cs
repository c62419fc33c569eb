/*
 * Hosts a Python script editor and runner built on a ScintillaNET control. On load it either
 * follows an unattended path driven by '/Silent=[...]' and '/Script=[...]' command-line values, or
 * shows a login dialog. It then configures the editor and opens the saved or requested script; in
 * silent mode it runs that script at once, logs the results, emails them and calls FinalExit. Edit
 * events feed a single dirty state, kept only as the text of the Edited status label, which the
 * close, open and new actions check before discarding work. Runs go through a PythonEngine that is
 * created with the output box, and the string it returns fills the results box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using Calranex.Unity.Connection.PythonScriptingHost.Properties;
using Calranex.Utility;
using ScintillaNET;

namespace Calranex.Unity.Connection.PythonScriptingHost
{
    /// <summary>
    /// A shared instance is available through Default, but the form can also be constructed
    /// directly; every instance's Load handler runs the full login and startup sequence.
    /// </summary>
    public class FrmPythonEditor : Form
    {
        #region Class variables...

        /// <summary>
        /// Number of columns added or removed by each indent or unindent step, and the tab width
        /// given to the editor at load.
        /// </summary>
        private const int IndentationChars = 4;

        /// <summary>
        /// Marker numbers in the editor's marker table, also used as bit positions: 1 &lt;&lt;
        /// MarkerBookmark is mask 1 and 1 &lt;&lt; MarkerError is mask 2 in the MarkerNext,
        /// MarkerPrevious and MarkerGet calls.
        /// </summary>
        private const int MarkerBookmark = 0;
        private const int MarkerError = 1;

        /// <summary>
        /// Text that the New button places in the editor: it loads the clr bridge, references the
        /// data assembly and this host's assembly so ProcDataType can be imported, and ends with a
        /// Helpers.SetActiveDatabase call.
        /// </summary>
        private const string ScriptTemplateCode =
            "import clr \r\n" +
            "clr.AddReference('System.Data')\r\n" +
            "clr.AddReference('Calranex.Unity.Connection.PythonScriptingHost')\r\n" +
            "from System.Data import DataTable\r\n" +
            "from System import DateTime\r\n" +
            "from Calranex.Unity.Connection.PythonScriptingHost import ProcDataType\r\n" +
            "\r\n" +
            "Helpers.SetActiveDatabase('UnityDirDb')\r\n";

        /// <summary>
        /// Null until the Load handler creates it; every run and every cancel request goes through
        /// it.
        /// </summary>
        private PythonEngine _Engine;
        /// <summary>
        /// PythonScripts folder under the application base directory; the open and save dialogs
        /// start here, and it supplies the fallback script when no path is given.
        /// </summary>
        private string _PythonScriptFolder;
        /// <summary>
        /// Path of the script in the editor, or empty for an unsaved one. Save writes here when it
        /// is set, SaveAs replaces it, SaveSettings stores it, and scheduling embeds it in the task
        /// arguments.
        /// </summary>
        private string _CurrentPythonScriptPath;

        #endregion


        #region Public properties and methods...

        #region Default Instance

        /// <summary>
        /// Created on first access to Default and cleared when that form closes, so the next access
        /// builds a fresh form.
        /// </summary>
        private static FrmPythonEditor _DefaultInstance;

        /// <summary>
        /// Only builds the controls; login, editor configuration and script loading wait for the
        /// Load event.
        /// </summary>
        public FrmPythonEditor()
        {
            Logger.Log("Loading FrmPythonEditor", true, true, false, true, false, true, false);

            InitializeComponent();

            Logger.Log("Finished Loading FrmPythonEditor", true, true, false, true, false, true, false);
        }

        /// <summary>
        /// The FormClosed hook is attached only to the instance created here, so a form made with
        /// new is never stored in or cleared from the shared field.
        /// </summary>
        public static FrmPythonEditor Default
        {
            get
            {
                if (_DefaultInstance == null)
                {
                    _DefaultInstance = new FrmPythonEditor();
                    _DefaultInstance.FormClosed += DefaultInstance_FormClosed;
                }
                return _DefaultInstance;
            }
        }

        /// <summary>
        /// Static, so it only resets the shared field and keeps no reference to the closed form.
        /// </summary>
        private static void DefaultInstance_FormClosed(object sender, FormClosedEventArgs e)
        {
            _DefaultInstance = null;
        }

        #endregion

        #endregion


        #region Delegates and Events...

        /// <summary>
        /// Signature used to marshal HighlightLine onto the editor's thread when a caller is on
        /// another thread.
        /// </summary>
        public delegate void HeighlightLineDelegate(int iLine);

        #endregion


        #region Private functions...

        /// <summary>
        /// Handles an unattended start. It hides the form, turns off popups, takes the server name
        /// between '/Silent=[' and the next ']' and the script path between '/Script=[' and its
        /// ']', starts the Diag log, checks that the script exists, stores it as the last script,
        /// opens the settings database, looks up stored credentials for the server and logs in.
        /// Each failure logs an error and calls FinalExit(false). For example '/Silent=[SRV1]
        /// /Script=[C:\a,b.py]' gives server SRV1 and path 'C:\a b.py', because commas become
        /// spaces.
        /// </summary>
        private void SilentRunLoad()
        {
            int iStart, iEnd;
            string sConnectionServer, sScriptPath;
            long lDatabaseHash;
            string sEncryptedUsername, sEncryptedPassword;

            Logger.Log("Parsing CLI command in RemoteLogin_Shown", true, true, false, true, false, true, false);

            // Hidden first so no window appears during the run. SuppressPopups is the flag later
            // code tests to choose its silent branches: the auto-run in Load, the cancelled close,
            // and the logging and email in Execute.
            Visible = false;
            Logger.SuppressPopups = true;

            Logger.Log("Executing application in silent mode with arguments=" + GlobalItems.CliArguments, true, true, false, false, false, true, false);

            // Only called when the arguments contain '/Silent=[', so iStart is not -1 here; adding
            // 9, the marker's length, moves past the '['. With the marker at index 0 and ']' at
            // 13, the name is the four characters from index 9.
            iStart = GlobalItems.CliArguments.IndexOf("/Silent=[");
            iEnd = GlobalItems.CliArguments.IndexOf(']', iStart);
            iStart += 9;

            // An empty name (']' right after '[') gives iEnd equal to iStart and is rejected as
            // well; an iEnd of -1 means no closing bracket was found.
            if (iEnd <= iStart)
            {
                Logger.Log("(error) parsing command line out looking for server.  CLI=" + GlobalItems.CliArguments, true, true, false, false, false, true, false);
                GlobalItems.FinalExit(false);
            }

            //Get the connection server from the CLI
            sConnectionServer = GlobalItems.CliArguments.Substring(iStart, iEnd - iStart);

            //Activate the DIAG log...
            Logger.Log("Starting diag file output in RemoteLogin_Shown", true, true, false, true, false, true, false);
            // Takes the parsed server name, so it has to come after the parse above.
            Logger.StartLogging("Diag", sConnectionServer, 0);

            //Parse out the path of the script to run and load it...
            iStart = GlobalItems.CliArguments.IndexOf("/Script=[");
            // A missing marker gives no ']' either, so the check below rejects it.
            iEnd = iStart < 0 ? -1 : GlobalItems.CliArguments.IndexOf(']', iStart);
            // Nine is also the length of '/Script=['. When the marker is missing, iStart becomes 8
            // and iEnd is -1, so the check below still fails.
            iStart += 9;

            if (iEnd <= iStart)
            {
                Logger.Log("(error) parsing command line out looking for script.  CLI=" + GlobalItems.CliArguments, true, true, false, false, false, true, false);
                GlobalItems.FinalExit(false);
            }

            //Get the script path from the CLI
            sScriptPath = GlobalItems.CliArguments.Substring(iStart, iEnd - iStart).Replace(",", " ");

            Logger.Log("RemoteLogin_Shown script path=" + sScriptPath, true, true, false, true, false, true, false);

            // The existence check applies to the path after commas have been turned into spaces.
            if (!File.Exists(sScriptPath))
            {
                Logger.Log("(error) script referenced for scheduled run not found - CLI=" + GlobalItems.CliArguments, true, true, false, false, false, true, false);
                GlobalItems.FinalExit(false);
            }

            // Persisting the path means LoadSettings, called later from Load, makes this script
            // the current one that is opened and then run.
            Settings.Default.LastPythonScript = sScriptPath;
            Settings.Default.Save();

            GlobalItems.DumpApplicationInfoToLog();

            Logger.Log("** starting scheduled run of Python Scripting Host, attempting to connection to:" + sConnectionServer, true, true, false, false, false, false, false);

            Logger.Log("Loading settings for server...", true, true, false, false, false, false, false);
            // Opened here, ahead of the credential lookup that follows.
            if (!SettingsSqliteDatabaseFunctions.OpenDatabase())
            {
                Logger.Log("(error) unable to open the settings.mdb database in the applciation installation folder.  Cannot continue, exiting.", true, true, false, false, false, true, false);
                GlobalItems.FinalExit(false);
            }
            Logger.Log("Settings loaded...", true, true, false, false, false, false, false);

            //Get info about the Connection server to attach to...
            if (SettingsSqliteDatabaseFunctions.GetServerLoginInfo(sConnectionServer, false, out sEncryptedUsername, out lDatabaseHash, out sEncryptedPassword))
            {
                // The username and password come back from the settings store still encrypted and
                // are passed to the blocking login unchanged.
                if (GlobalItems.CurrentConnectionServer.LoginDatabaseBlocking(sEncryptedUsername, sEncryptedPassword, sConnectionServer))
                {
                    Logger.Log("Starting scheduled run of Connection Python Scripting Host server:" + sConnectionServer +
                        " logged in as Windows user=" + Environment.UserName, true, true, false, false, false, true, false);

                    Logger.Log("Scheduled script name=" + sScriptPath, true, true, false, false, false, false, false);
                }
                else
                {
                    Logger.Log("(error) Failed attaching to Connection server passed in on command line." +
                        "CLI=" + GlobalItems.CliArguments + 
                        ", current Windows user=" + Environment.UserName, true, true, false, false, false, true, false);

                    GlobalItems.FinalExit(false);
                }
            }
            else
            {
                Logger.Log("(error) Connection server passed in on command line is not found in the settings.MDB database with the current Windows user." +
                    "CLI=" + GlobalItems.CliArguments + 
                    ", current Windows user=" + Environment.UserName, true, true, false, false, false, true, false);

                GlobalItems.FinalExit(false);
            }
        }

        /// <summary>
        /// Runs startup in a fixed order: pick the silent or interactive login, ensure the script
        /// folder exists, restore saved layout and script path, show server details, create the
        /// engine, configure the editor, let an interactive command-line path override the saved
        /// one, load the script, and in silent mode run it. The engine and editor must be ready
        /// before the silent run at the end.
        /// </summary>
        private void FrmPythonEditor_Load(object sender, EventArgs e)
        {
            Logger.Log("Loading in FrmPythonEditor_Load", true, true, false, true, false, true, false);

            // The silent path is chosen only by whether '/Silent=[' appears anywhere in the
            // argument string.
            if (GlobalItems.CliArguments.Contains("/Silent=["))
            {
                SilentRunLoad();
            }
            else
            {
                // Interactive start: cancelling the login dialog calls FinalExit(false); otherwise
                // startup continues and later reads GlobalItems.CurrentConnectionServer for the
                // status bar.
                using (var frmRemote = new RemoteLoginForm())
                {
                    Logger.Log("RemoteLoginForm created ", true, true, false, true, false, true, false);

                    if (frmRemote.ShowDialog() == DialogResult.Cancel)
                    {
                        GlobalItems.FinalExit(false);
                    }

                    Logger.Log("Finished FrmPythonEditor_Load", true, true, false, true, false, true, false);
                }

            }

            // BaseDirectory normally ends with a path separator, so plain concatenation yields a
            // PythonScripts subfolder.
            _PythonScriptFolder = AppDomain.CurrentDomain.BaseDirectory + "PythonScripts";

            //Create the script folder if it does not exist...
            if (!Directory.Exists(_PythonScriptFolder))
            {
                try
                {
                    Directory.CreateDirectory(_PythonScriptFolder);
                }
                catch (Exception ex)
                {
                    // A failure is only logged. LoadPythonScript checks Directory.Exists before
                    // listing the folder, so startup continues without it.
                    Logger.Log("(error) could not create python script folder:" + ex, true, true, false, false, false, true, false);
                }
            }

            // Must run before the command-line check below: it sets _CurrentPythonScriptPath from
            // settings, and a valid script path argument then replaces it.
            LoadSettings();

            // Both labels come from the connection that either login path established.
            toolStripStatusLabelServerVersion.Text = GlobalItems.CurrentConnectionServer.UnityVersionString;
            toolStripStatusLabelServerName.Text = GlobalItems.CurrentConnectionServer.DatabaseServerName;


            // The engine is given the output box; Execute clears that box before each run and logs
            // it after a silent run.
            _Engine = new PythonEngine(textOutput);

            // Both resets come before the lexer and keyword colours below; moving them later would
            // undo those settings.
            scintillaCode.Styles.ResetDefault();
            scintillaCode.NativeInterface.StyleResetDefault();

            //Configure the lexer...
            scintillaCode.Lexing.Lexer = Lexer.Python;
            scintillaCode.Lexing.LexerName = "python";

            InitScintillaKeyWords();


            //Set up margins...
            scintillaCode.Margins[0].Width = 30;

            // Margin 1 is made clickable with AutoToggleMarkerNumber set to the bookmark marker,
            // so clicking it toggles the same marker that the toolbar bookmark buttons use.
            scintillaCode.Margins.Margin1.IsClickable = true;
            scintillaCode.Margins.Margin1.Width = 16;
            scintillaCode.Margins.Margin1.AutoToggleMarkerNumber = MarkerBookmark;

            // Only the bookmark marker's look is defined here; the error marker gets its symbol
            // and colour each time HighlightLine adds it.
            scintillaCode.NativeInterface.MarkerDefine(MarkerBookmark, (int)MarkerSymbol.RoundRectangle);

            
            //Set up markers...
            scintillaCode.Styles.LineNumber.BackColor = Color.Gray;

            //Indentation stuff...
            scintillaCode.NativeInterface.SetTabWidth(IndentationChars);

            //Set up bracing settings...
            scintillaCode.Styles.BraceLight.ForeColor = Color.Red;
            scintillaCode.Styles.BraceLight.BackColor = Color.Black;

            scintillaCode.IsBraceMatching = true;

            // Interactive only: if the whole argument string, with trailing commas dropped, names
            // an existing file, it replaces the saved path. Length > 1 ignores empty and
            // one-character arguments. A silent run skips this and keeps the path that
            // SilentRunLoad saved.
            if (!Logger.SuppressPopups && GlobalItems.CliArguments.Length > 1)
            {
                if (File.Exists(GlobalItems.CliArguments.TrimEnd(',')))
                {
                    _CurrentPythonScriptPath = GlobalItems.CliArguments.TrimEnd(',');
                }
            }

            //Load the active script...
            LoadPythonScript(_CurrentPythonScriptPath);

            if (Logger.SuppressPopups)
            {
                Logger.Log("** starting scheduled script run **", true, true, false, false, false, false, false);
                // Runs the script synchronously from inside Load; in silent mode Execute logs,
                // emails and calls FinalExit at its end.
                ToolStripButtonExecute_Click(this, new EventArgs());
                Logger.Log("Finished scheduled script run", true, true, false, false, false, true, false);
            }
        }


        /// <summary>
        /// Each activation hides the splash form, focuses the editor and collapses any selection to
        /// the caret.
        /// </summary>
        private void FrmPythonEditor_Activated(object sender, EventArgs e)
        {
            FrmSplashScreen.Default.Hide();

            scintillaCode.Focus();
            scintillaCode.Selection.Length = 0;
        }

        /// <summary>
        /// A non-empty Edited label means unsaved changes. In silent mode the close is cancelled
        /// without a prompt; interactively, Cancel in the prompt keeps the form open and OK lets it
        /// close.
        /// </summary>
        private void FrmPythonEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Check to see if there are unsaved modifications...
            if (!string.IsNullOrEmpty(toolStripStatusLabelEdited.Text))
            {
                if (Logger.SuppressPopups)
                {
                    e.Cancel = true;
                    return;
                }

                if (
                    MessageBox.Show("There are pending changes that have not yet been saved.  Press OK to discard them and exit, press cancel to return to the edited script.",
                        "Pending Changes Will Be Lost!", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }


        /// <summary>
        /// Stores layout and the current script path once the close is final, then calls
        /// FinalExit(false), as every startup failure path does.
        /// </summary>
        private void FrmPythonEditor_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveSettings();
            GlobalItems.FinalExit(false);
        }

        /// <summary>
        /// The form sees these keys because the designer sets KeyPreview. Acting on key-up means a
        /// held key fires once, when it is released. F5 needs no modifier; the other shortcuts act
        /// only with Ctrl held.
        /// </summary>
        private void FrmPythonEditor_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.O://CTRL+0 open a file
                    {
                        if (e.Control)
                            OpenToolStripButton_Click(this, e);
                        break;
                    }
                case Keys.S://CTRL+S save file
                    {
                        if (e.Control)
                            SaveToolStripButton_Click(this, e);
                        break;
                    }
                case Keys.F://CTRL+F serach
                    {
                        if (e.Control)
                            ToolStripButtonSearch_Click(this, e);
                        break;
                    }
                case Keys.F5://F5 run script
                    {
                        // Like the toolbar button, which is disabled while a script runs.
                        if (toolStripButtonExecute.Enabled)
                            ToolStripButtonExecute_Click(this, e);
                        break;
                    }
                case Keys.Z: //CTRL+Z undo
                    {
                        if (e.Control)
                            ToolStripButtonUndo_Click(this, e);
                        break;
                    }
                case Keys.Y: //CTRL+Y Redo
                    {
                        if (e.Control)
                            ToolStripButtonRedo_Click(this, e);
                        break;
                    }
            }
        }

        /// <summary>
        /// Stores form bounds, splitter distances and the current script path, then saves once. An
        /// unsaved script stores an empty path, so the next start falls back to the first script in
        /// the folder.
        /// </summary>
        private void SaveSettings()
        {
            Settings.Default.PythonFormLeft = Left;
            Settings.Default.PythonFormTop = Top;
            Settings.Default.PythonFormHeight = Height;
            Settings.Default.PythonFormWidth = Width;

            Settings.Default.LastPythonScript = _CurrentPythonScriptPath;

            Settings.Default.PythonTopSplitterHeight = splitContainerTop.SplitterDistance;
            Settings.Default.PythonBottomSplitterHeight = splitContainerBottom.SplitterDistance;

            Settings.Default.Save();
        }

        /// <summary>
        /// The script path is always restored, but layout only when the saved left edge is at least
        /// 1; a window closed at x of 0 or less, or never saved, keeps the designer layout.
        /// </summary>
        private void LoadSettings()
        {
            _CurrentPythonScriptPath = Settings.Default.LastPythonScript;

            if (Settings.Default.PythonFormLeft < 1)
                return;

            Left = Settings.Default.PythonFormLeft;
            Top = Settings.Default.PythonFormTop;
            Height = Settings.Default.PythonFormHeight;
            Width = Settings.Default.PythonFormWidth;

            // Splitter distances are checked against the container's current size and panel
            // minimums (125/200 top, 75/125 bottom), which is why the form size is applied first.
            splitContainerTop.SplitterDistance = Settings.Default.PythonTopSplitterHeight;
            splitContainerBottom.SplitterDistance = Settings.Default.PythonBottomSplitterHeight;
        }

        /// <summary>
        /// Loads a file into the editor and makes it the current script. An empty path falls back
        /// to the folder's first .py file. A missing or unreadable file logs an error, clears the
        /// current path and marks the editor clean. On success the text replaces the buffer, the
        /// undo history is emptied so the load itself can't be undone, and the status bar shows the
        /// file name.
        /// </summary>
        private void LoadPythonScript(string pPathToScript)
        {
            //If there is no script passed pick the first python script file...
            if (string.IsNullOrEmpty(pPathToScript))
            {
                // With no path given, the first .py file listed in the script folder is opened; an
                // empty or missing folder leaves the editor untouched.
                var oScripts = Directory.Exists(_PythonScriptFolder) ? Directory.GetFiles(_PythonScriptFolder, "*.py") : new string[0];
                if (oScripts.Length > 0)
                {
                    pPathToScript = oScripts[0];
                }
                else
                {
                    //If there are no scripts...
                    return;
                }
            }

            // Checked again after the fallback, so a saved or command-line path that no longer
            // exists is reported here.
            if (string.IsNullOrEmpty(pPathToScript) || !File.Exists(pPathToScript))
            {
                Logger.Log("(error) Could not find script file:" + pPathToScript, true, true, false, false, true, true, false);
                _CurrentPythonScriptPath = "";

                ChangeEditedStatus(false);

                return;
            }

            // Cleared before the read, so a read failure leaves an empty editor.
            scintillaCode.NativeInterface.ClearAll();

            try
            {
                //Read the file...
                using (var sr = new StreamReader(pPathToScript))
                {
                    // Any change events raised by the clear and by this assignment mark the buffer
                    // edited; the final ChangeEditedStatus(false) resets that.
                    scintillaCode.Text = sr.ReadToEnd();

                    scintillaCode.NativeInterface.EmptyUndoBuffer();
                }
            }
            catch (Exception ex)
            {
                Logger.Log("(error) The file could not be read:" + pPathToScript + "," + ex.Message, true, true, false, false, true, true, false);

                // As for a missing file, the path is not adopted, so a later Save cannot overwrite
                // the unread script with the emptied editor.
                _CurrentPythonScriptPath = "";
                ChangeEditedStatus(false);

                return;
            }

            _CurrentPythonScriptPath = pPathToScript;
            toolStripStatusLabelScriptName.Text = Path.GetFileName(_CurrentPythonScriptPath);

            scintillaCode.NativeInterface.EmptyUndoBuffer();
            ChangeEditedStatus(false);
        }

        public void HighlightLine(int iLine)
        {
            if (scintillaCode.InvokeRequired)
                scintillaCode.Invoke(new HeighlightLineDelegate(HighlightLine), iLine);
            else
            {
                MarkerInstance oMarker = scintillaCode.Lines[iLine - 1].AddMarker(MarkerError);
                oMarker.Marker.Symbol = MarkerSymbol.Underline;
                oMarker.Marker.BackColor = Color.Red;

                scintillaCode.Lines[iLine - 1].EnsureVisible();
            }
        }

        /// <summary>
        /// Walks the bookmarks down the document. Each MarkerNext call with mask 1 starts on the
        /// line after the previous hit, returns the next bookmarked line or a negative value, and
        /// the marker is removed from the line found.
        /// </summary>
        public void ClearAllBookmarks()
        {
            int iLine = -1;

            //Find all of the bookmarks...
            do
            {
                iLine = scintillaCode.NativeInterface.MarkerNext(iLine + 1, 1u << MarkerBookmark);

                scintillaCode.Lines[iLine].DeleteMarker(MarkerBookmark);
            } while (iLine >= 0);
        }

        /// <summary>
        /// Same walk as ClearAllBookmarks with mask 2. It runs before every script run, on Clear
        /// Output and on New.
        /// </summary>
        public void ClearAllErrorIndications()
        {
            int iLine = -1;

            //Find all of the error markers...
            do
            {
                iLine = scintillaCode.NativeInterface.MarkerNext(iLine + 1, 1u << MarkerError);

                scintillaCode.Lines[iLine].DeleteMarker(MarkerError);
            } while (iLine >= 0);
        }

        /// <summary>
        /// Moves the caret back pCharsToJumpBack characters and returns the word at that spot,
        /// leaving the caret moved; callers restore it. With the caret at 0 or 1 and a jump of 1 it
        /// returns an empty string. After 'Helpers.' is typed, one step back lands just after the
        /// 's', and the word there is 'Helpers'.
        /// </summary>
        private string GetPreviousToken(int pCharsToJumpBack)
        {
            var iStart = scintillaCode.CurrentPos;

            if (iStart <= pCharsToJumpBack)
            {
                return "";
            }

            scintillaCode.CurrentPos = iStart - pCharsToJumpBack;

            return scintillaCode.GetWordFromPosition(scintillaCode.CurrentPos);
        }

        /// <summary>
        /// Opens a save dialog in the scripts folder with the name preset to '*.py'. Cancel changes
        /// nothing; otherwise SaveToFile writes the text and adopts the chosen path.
        /// OverwritePrompt asks before an existing file is replaced.
        /// </summary>
        private void SaveAs()
        {
            //Show a save file dialog...s
            using (var sfdFileBrowser = new SaveFileDialog())
            {
                sfdFileBrowser.Title = "Select new script file name";
                sfdFileBrowser.InitialDirectory = _PythonScriptFolder;
                sfdFileBrowser.FileName = "*.py";
                sfdFileBrowser.CheckFileExists = false;
                sfdFileBrowser.OverwritePrompt = true;

                if (sfdFileBrowser.ShowDialog() == DialogResult.Cancel)
                    return;

                SaveToFile(sfdFileBrowser.FileName);
            }
        }

        /// <summary>
        /// Writes the whole editor text, and only after a successful write adopts the path and
        /// clears the edited flag. The undo history is kept, so edits made before the save can
        /// still be undone afterwards.
        /// </summary>
        private void SaveToFile(string pFilePath)
        {
            //Write out the script...
            try
            {
                File.WriteAllText(pFilePath, scintillaCode.Text);
            }
            catch (Exception ex)
            {
                Logger.Log("(error) saving script file:" + ex, true, true, false, false, true, false, false);

                // The edits stay pending under the old path, so closing still prompts for them.
                return;
            }

            _CurrentPythonScriptPath = pFilePath;
            toolStripStatusLabelScriptName.Text = Path.GetFileName(_CurrentPythonScriptPath);

            ChangeEditedStatus(false);

        }

        /// <summary>
        /// The Edited label text is the only dirty flag: 'Edited*' means unsaved and empty means
        /// clean, and other methods test it by emptiness or by an exact match. Save is enabled only
        /// when dirty. Undo and Redo are refreshed from the editor's history on every call.
        /// </summary>
        private void ChangeEditedStatus(bool bIsDirty)
        {
            if (bIsDirty)
            {
                toolStripStatusLabelEdited.Text = "Edited*";
                saveToolStripButton.Enabled = true;
            }
            else
            {
                toolStripStatusLabelEdited.Text = "";
                saveToolStripButton.Enabled = false;
            }

            toolStripButtonUndo.Enabled = scintillaCode.UndoRedo.CanUndo;
            toolStripButtonRedo.Enabled = scintillaCode.UndoRedo.CanRedo;
        }

        /// <summary>
        /// Rebuilds the string without the first pChar and, by default, without any CR or LF
        /// characters. The character is dropped wherever it first occurs, not only at the start.
        /// For example '  # x = 1' with '#' gives '   x = 1'.
        /// </summary>
        private string RemoveFirstOccuranceOfCharacterInString(string pString, char pChar, bool pTrimCrLf = true)
        {
            bool bCharFound = false;
            string sNewString = "";

            foreach (var c in pString)
            {
                if (c.Equals(pChar) && !bCharFound)
                {
                    bCharFound = true;
                }
                else if (pTrimCrLf && (c.Equals('\n') | c.Equals('\r')))
                {

                }
                else
                {
                    sNewString += c;
                }
            }

            return sNewString;
        }

        /// <summary>
        /// Keyword set 0 holds Python keywords, and set 1 holds Helpers and its method names. The
        /// WORD and WORD2 styles below, which the lexer applies to those two sets, are coloured
        /// blue and dark violet. Styles are looked up by name through StyleNameMap; any failure in
        /// these lookups is caught and written to the console, so startup continues.
        /// </summary>
        private void InitScintillaKeyWords()
        {
            scintillaCode.Lexing.Keywords[0] =
                "and del for is raise assert elif from lambda return break else global not try class except if or while continue exec import pass yield def finally in print";

            scintillaCode.Lexing.Keywords[1] =
                "Helpers AddCommandParam AddFileToEmailNotification CreateDataTable WriteToLog AppendToFile GetCount GetSingleValue InsertDataTableIntoDatabase IsConnectionVersionAtLeast UploadWavFile DownloadWavFile Pause StartNewCommand ReadCsvFileIntoDataTable SaveDataTableAsCsvFile ExecuteProc_NoRet SetActiveDatabase ExecuteProc ExecuteQuery StartTimer StopTimer";

            try
            {
                scintillaCode.Styles[scintillaCode.Lexing.StyleNameMap["OPERATOR"]].ForeColor = Color.Black;
                scintillaCode.Styles[scintillaCode.Lexing.StyleNameMap["IDENTIFIER"]].ForeColor = Color.Black;
                scintillaCode.Styles[scintillaCode.Lexing.StyleNameMap["DEFAULT"]].ForeColor = Color.Black;
                scintillaCode.Styles[scintillaCode.Lexing.StyleNameMap["DOCUMENT_DEFAULT"]].ForeColor = Color.Black;

                scintillaCode.Styles[scintillaCode.Lexing.StyleNameMap["STRING"]].ForeColor = Color.DarkRed;
                scintillaCode.Styles[scintillaCode.Lexing.StyleNameMap["WORD"]].ForeColor = Color.Blue;
                scintillaCode.Styles[scintillaCode.Lexing.StyleNameMap["WORD2"]].ForeColor = Color.DarkViolet;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error=" + ex);
            }
        }

        /// <summary>
        /// After '.', if the word before the dot is 'Helpers' or 'ProcDataType', an auto-complete
        /// list of members opens. After '(', a known method name gets a ')' inserted and a call tip
        /// showing its signature; the misspelled Execut forms get the same tips as the correct
        /// names. The caret is saved first because GetPreviousToken moves it.
        /// </summary>
        private void ScintillaCode_CharAdded(object sender, CharAddedEventArgs e)
        {
            //Save the current position...
            var iPos = scintillaCode.CurrentPos;

            if (e.Ch == '.')
            {
                var sPreviousKeyword = GetPreviousToken(1);

                // Restored before the list is shown, so the list opens at the caret and typing
                // continues after the dot.
                scintillaCode.CurrentPos = iPos;

                if (sPreviousKeyword.Length == 0)
                    return;

                if (sPreviousKeyword.Equals("Helpers"))
                {
                    scintillaCode.AutoComplete.Show(
                        "AddCommandParam AddFileToEmailNotification AppendToFile CreateDataTable ExecuteProc DownloadWavFile ExecuteProc_NoRet ExecuteQuery GetCount GetSingleValue InsertDataTableIntoDatabase IsConnectionVersionAtLeast Pause ReadCsvFileIntoDataTable SaveDataTableAsCsvFile SetActiveDatabase StartNewCommand StartTimer StopTimer UploadWavFile WriteToLog");
                }
                else if (sPreviousKeyword.Equals("ProcDataType"))
                {
                    scintillaCode.AutoComplete.Show("BigInt Boolean Byte Char Date DateTime Integer LVarChar NVarChar SmallInt Text VarChar");
                }
            }
            else if (e.Ch == '(')
            {
                var sPreviousKeyword = GetPreviousToken(1);

                switch (sPreviousKeyword)
                {
                    case "AddCommandParam":
                        // CurrentPos is one character before the '(' at this point, so +1 puts the
                        // ')' right after the '(', and the restore below leaves the caret between
                        // them. With 'Pause(' typed and the caret at 6, the ')' goes in at 6 and
                        // the caret returns to 6.
                        scintillaCode.InsertText(scintillaCode.CurrentPos + 1, ")");
                        scintillaCode.CallTip.Show(
                            "void AddCommandParam(string pParamName, ProcDataType pDataType, string pValue)" + Environment.NewLine +
                            "void AddCommandParam(string pParamName, ProcDataType pDataType, bool pValue)" + Environment.NewLine +
                            "void AddCommandParam(string pParamName, ProcDataType pDataType, datetime pValue)" + Environment.NewLine +
                            "void AddCommandParam(string pParamName, ProcDataType pDataType, int pValue)" + Environment.NewLine +
                            "void AddCommandParam(string pParamName, ProcDataType pDataType, long pValue)");
                        break;
                    case "AddFileToEmailNotification":
                        scintillaCode.InsertText(scintillaCode.CurrentPos + 1, ")");
                        scintillaCode.CallTip.Show("bool AddFileToEmailNotification(string pPathToFile)");
                        break;
                    case "AppendToFile":
                        scintillaCode.InsertText(scintillaCode.CurrentPos + 1, ")");
                        scintillaCode.CallTip.Show("void AppendToFile(string pPathToFile, string pString)");
                        break;
                    case "CreateDataTable":
                        scintillaCode.InsertText(scintillaCode.CurrentPos + 1, ")");
                        scintillaCode.CallTip.Show("DataTable CreateDataTable(string pSql, string[] pParameters)");
                        break;
                    case "DownloadWavFile":
                        scintillaCode.InsertText(scintillaCode.CurrentPos + 1, ")");
                        scintillaCode.CallTip.Show("bool DownloadWavFile(string pLocalWavFilePath,string pConnectionFileName)");
                        break;
                    case "ExecuteProc":
                    case "ExecutProc":
                        scintillaCode.InsertText(scintillaCode.CurrentPos + 1, ")");
                        scintillaCode.CallTip.Show("string ExecuteProc(string pColumnName='')");
                        break;
                    case "ExecuteProc_NoRet":
                    case "ExecutProc_NoRet":
                        scintillaCode.InsertText(scintillaCode.CurrentPos + 1, ")");
                        scintillaCode.CallTip.Show("void ExecuteProc_NoRet()");
                        break;
                    case "GetCount":
                        scintillaCode.InsertText(scintillaCode.CurrentPos + 1, ")");
                        scintillaCode.CallTip.Show("int GetCount(string pCountQuery, string[] pParameters)");
                        break;
                    case "ExecuteQuery":
                        scintillaCode.InsertText(scintillaCode.CurrentPos + 1, ")");
                        scintillaCode.CallTip.Show("bool ExecuteQuery(string pQuery, string[] pParameters)");
                        break;
                    case "GetSingleValue":
                        scintillaCode.InsertText(scintillaCode.CurrentPos + 1, ")");
                        scintillaCode.CallTip.Show("string GetSingleValue(string pQueryString, params object[] pParams)");
                        break;
                    case "InsertDataTableIntoDatabase":
                        scintillaCode.InsertText(scintillaCode.CurrentPos + 1, ")");
                        scintillaCode.CallTip.Show("bool InsertDataTableIntoDatabase(DataTable pTable, string pTargetTableName)");
                        break;
                    case "IsConnectionVersionAtLeast":
                        scintillaCode.InsertText(scintillaCode.CurrentPos + 1, ")");
                        scintillaCode.CallTip.Show("bool IsConnectionVersionAtLeast(int pMajor, int pMinor, int pRev, int pBuild, int pEs)");
                        break;
                    case "Pause":
                        scintillaCode.InsertText(scintillaCode.CurrentPos + 1, ")");
                        scintillaCode.CallTip.Show("void Pause(string pMessage=\"\")");
                        break;
                    case "ReadCsvFileIntoDataTable":
                        scintillaCode.InsertText(scintillaCode.CurrentPos + 1, ")");
                        scintillaCode.CallTip.Show("DataTable ReadCsvFileIntoDataTable(string pPathToCsvFile)");
                        break;
                    case "SaveDataTableAsCsvFile":
                        scintillaCode.InsertText(scintillaCode.CurrentPos + 1, ")");
                        scintillaCode.CallTip.Show("void SaveDataTableAsCsvFile(DataTable pDataTable, string pTargetFileName)");
                        break;
                    case "SetActiveDatabase":
                        scintillaCode.InsertText(scintillaCode.CurrentPos + 1, ")");
                        scintillaCode.CallTip.Show("void SetActiveDatabase(string pDatabaseName)");
                        break;
                    case "StartNewCommand":
                        scintillaCode.InsertText(scintillaCode.CurrentPos + 1, ")");
                        scintillaCode.CallTip.Show("void StartNewCommand(string pStoredProcName)");
                        break;
                    case "StartTimer":
                        scintillaCode.InsertText(scintillaCode.CurrentPos + 1, ")");
                        scintillaCode.CallTip.Show("void StartTimer()");
                        break;
                    case "StopTimer":
                        scintillaCode.InsertText(scintillaCode.CurrentPos + 1, ")");
                        scintillaCode.CallTip.Show("long StopTimer() returns milliseconds elapsed");
                        break;
                    case "UploadWavFile":
                        scintillaCode.InsertText(scintillaCode.CurrentPos + 1, ")");
                        scintillaCode.CallTip.Show("string UploadWavFile(string pPathToWavFile, bool pConvertToPcmFirst)");
                        break;
                    case "WriteToLog":
                        scintillaCode.InsertText(scintillaCode.CurrentPos + 1, ")");
                        scintillaCode.CallTip.Show("void WriteToLog(string pString)");
                        break;
                }

                // Puts the caret back just after the '(' in every case, including names that
                // matched no entry.
                scintillaCode.CurrentPos = iPos;
            }
        }

        /// <summary>
        /// Every deletion marks the buffer edited, including those caused by loads, undo and redo;
        /// the loaders reset the flag afterwards.
        /// </summary>
        private void ScintillaCode_TextDeleted(object sender, TextModifiedEventArgs e)
        {
            ChangeEditedStatus(true);
        }

        /// <summary>
        /// Every insertion marks the buffer edited too, including the auto-inserted ')' and the
        /// comment marks.
        /// </summary>
        private void ScintillaCode_TextInserted(object sender, TextModifiedEventArgs e)
        {
            ChangeEditedStatus(true);
        }

        /// <summary>
        /// Clears error markers and both result boxes; the script and its edited state are left
        /// alone.
        /// </summary>
        private void ToolStripButtonClearOutput_Click(object sender, EventArgs e)
        {
            ClearAllErrorIndications();
            textResults.Text = "";
            textOutput.Text = "";
        }

        /// <summary>
        /// Runs the whole editor text synchronously on the UI thread. The toolbar is disabled and
        /// Stop enabled, and the 'Running script...' text and toolbar are repainted explicitly so
        /// they show before Evaluate occupies the thread. In silent mode the results and output are
        /// logged, logging is stopped, the email is sent and FinalExit(false) is called;
        /// interactively the buttons are then restored.
        /// </summary>
        private void ToolStripButtonExecute_Click(object sender, EventArgs e)
        {
            ClearAllErrorIndications();
            textResults.Text = "";
            textOutput.Text = "";

            SetEnableStatusOfToolstripButtons(false);
            textResults.Text = "Running script...";
            textResults.Refresh();
            toolStrip1.Refresh();
            Thread.Sleep(1);

            // Evaluate's return value replaces the 'Running script...' text.
            textResults.Text = _Engine.Evaluate(scintillaCode.Text);

            if (Logger.SuppressPopups)
            {
                Logger.Log("** scheduled script run complete **", true, true, false, false, false, false, false);
                Logger.Log("    ** Script results:", false, true, false, false, false, false, false);
                Logger.Log(textResults.Text, false, true, false, false, false, false, false);
                Logger.Log("    ** Script output:", false, true, false, false, false, false, false);
                Logger.Log(textOutput.Text, false, true, false, false, false, false, false);
                Logger.Log("Exiting...", true, true, false, false, false, false, false);
                // Flushed and stopped before the email step, which zips
                // Logger.MostRecentLogFileName, so the zipped log already holds these entries.
                Logger.FlushLogging();
                Logger.StopLogging();


                //This is for reporting the status of scheduled scripts where they are for monitoring...
                SendEmailNotificationOfResults(GlobalItems.AdditionalFilesToEmail);

                GlobalItems.FinalExit(false);
            }
            
            SetEnableStatusOfToolstripButtons(true);
        }

        /// <summary>
        /// Reads the notification settings and returns quietly if they can't be read or
        /// notifications are off. Otherwise it builds a plain-text body (start and finish times,
        /// script, server, Windows account, machine), zips the latest log and any files the script
        /// added into a file beside the log, and passes it all to SendMail. %Connection_Server% in
        /// the subject becomes the server name. Failures inside the zip and send step are logged,
        /// not thrown.
        /// </summary>
        private void SendEmailNotificationOfResults(List<string> pAdditionalFilesToEmail)
        {
            //Check if we are going to send out any EMAILs with the results...
            string sPathToSendMailExe, sEmailSmtpServer, sEmailFrom, sEmailTo, sEmailSubject, sEmailBody, sSmtpServerPort;
            int iSmtpServerPort;
            bool bEmailNotificationsEnabled, bUseQuietMode;

            // Two port values come back, an int and a string, and both are passed through to
            // SendMail.
            if (!SettingsSqliteDatabaseFunctions.GetEmailNotificationSettings(out sPathToSendMailExe, out sEmailSmtpServer, out sEmailFrom, out iSmtpServerPort,
                out sEmailSubject, out sEmailTo, out sSmtpServerPort, out bEmailNotificationsEnabled, out bUseQuietMode))
            {
                return;
            }

            if (!bEmailNotificationsEnabled)
                return;

            //Replace CONNECTION_SERVER variable if its in the email template...
            var sEmailRealSubject = sEmailSubject.Replace("%Connection_Server%", GlobalItems.CurrentConnectionServer.DatabaseServerName);

            var sEmailRealBody = "Calranex Unity Connection Python Scripting Host output:\n";
            sEmailRealBody += "Started at:" + Logger.LoggingStartTime + "\n";
            sEmailRealBody += "Finished at:" + DateTime.Now + "\n";
            sEmailRealBody += "Script run :" + _CurrentPythonScriptPath + "\n";
            sEmailRealBody += "Run against Connection server:" + GlobalItems.CurrentConnectionServer.DatabaseServerName + "\n";

            var windowsIdentity = WindowsIdentity.GetCurrent();

            if (windowsIdentity != null)
                sEmailRealBody += "Launched by:" + windowsIdentity.Name + "\n";

            sEmailRealBody += "Executed on:" + Environment.MachineName + "\n";

            try
            {
                //Get the path for the zip file to include the log file...
                var sZipFilePath = Directory.GetParent(Logger.MostRecentLogFileName) + "\\PythonScript_Output_" + GlobalItems.CurrentConnectionServer.DatabaseServerName + ".ZIP";

                //Remove the zip if it already exists, as if its existing it is from a failed run and has old info...
                if (File.Exists(sZipFilePath))
                    File.Delete(sZipFilePath);

                // Any zip left over from an earlier run has just been deleted, so the file sent
                // holds only this run's content.
                bool bZipSuccesful;

                //Is there anything in the AdditionalFilesToEmail property to include with the email?
                if (pAdditionalFilesToEmail != null && pAdditionalFilesToEmail.Count > 0)
                {
                    sEmailRealBody += "\n\rAdditional files added to email zip inclucded for script";

                    // Adds the log path to the caller's list in place, so the list passed in gains
                    // this entry.
                    pAdditionalFilesToEmail.Add(Logger.MostRecentLogFileName);
                    bZipSuccesful = CompressedFiles.CompressFilesToZip(sZipFilePath, false, "", pAdditionalFilesToEmail.ToArray());
                }
                else
                {
                    //No just include the log file...
                    bZipSuccesful = CompressedFiles.CompressFilesToZip(sZipFilePath, false, "", Logger.MostRecentLogFileName);
                }

                // The same zip path goes to SendMail whether or not zipping succeeded; a failure
                // only adds a note to the body.
                if (!bZipSuccesful)
                {
                    sEmailRealBody += "\n\r(error) Failed zipping log file or additional files for inclusion in the email";
                }


                string sErrorMessageString;

                if (!EmailNotifications.SendMail(sPathToSendMailExe, sEmailSmtpServer, sEmailFrom, iSmtpServerPort, sSmtpServerPort, sEmailRealSubject,
                    sEmailRealBody, sEmailTo, sZipFilePath, out sErrorMessageString, bUseQuietMode))
                {
                    Logger.Log("(error) Email notification of Python Scripting host output failed:" + sErrorMessageString, true, true, false, false, false, true, false);
                }
            }
            catch (Exception ex)
            {
                Logger.Log("(error) sending email notification of Python Scripting host output:" + ex, true, true, false, false, false, true, false);
            }
        }

        /// <summary>
        /// Only sets CancelScript on the engine. The button is enabled only while
        /// SetEnableStatusOfToolstripButtons(false) is in effect.
        /// </summary>
        private void ToolStripButtonStopScript_Click(object sender, EventArgs e)
        {
            _Engine.CancelScript = true;
        }

        /// <summary>
        /// Turns every ToolStripButton on the main toolbar on or off, then sets Stop to the
        /// opposite. Enabling everything would also switch on Save, Undo and Redo regardless of
        /// state, so on enable ChangeEditedStatus is applied again from the current label to
        /// correct them.
        /// </summary>
        private void SetEnableStatusOfToolstripButtons(bool pEnabled)
        {
            //Set the open, save, execute buttons...
            foreach (var oItem in toolStrip1.Items)
            {
                // The exact type check skips separators and any ToolStripButton subclass, so the
                // as-cast below can't return null.
                if (oItem.GetType() != typeof (ToolStripButton))
                    continue;

                var oButton = oItem as ToolStripButton;
                if (oButton != null)
                    oButton.Enabled = pEnabled;
            }

            //Set the stop script button to the opposite value...
            toolStripButtonStopScript.Enabled = !pEnabled;

            if (pEnabled)
                ChangeEditedStatus(toolStripStatusLabelEdited.Text == "Edited*");
        }

        /// <summary>
        /// Saves in place when a path is known and asks for one otherwise. Ctrl+S reaches this even
        /// when the Save button is disabled, so an unchanged script is simply written again.
        /// </summary>
        private void SaveToolStripButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_CurrentPythonScriptPath))
            {
                SaveAs();
            }
            else
            {
                SaveToFile(_CurrentPythonScriptPath);
            }
        }

        private void ToolStripButtonSaveAsNew_Click(object sender, EventArgs e)
        {
            SaveAs();
        }

        /// <summary>
        /// Cancelling the pending-changes prompt or the file dialog leaves the editor as it is.
        /// After LoadPythonScript, the undo history and edited flag are cleared again, which also
        /// covers a failed load.
        /// </summary>
        private void OpenToolStripButton_Click(object sender, EventArgs e)
        {
            //Check to see if there are unsaved modifications...
            if (!string.IsNullOrEmpty(toolStripStatusLabelEdited.Text))
            {
                if (
                    MessageBox.Show("There are pending changes that have not yet been saved.  Press OK to discard them and open the script file, press cancel to return to the edited script.",
                        "Pending Changes Will Be Lost!", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                    return;
            }

            //Show an open file dialog...
            using (var ofdFileBrowser = new OpenFileDialog())
            {
                ofdFileBrowser.FileName = "*.py";
                ofdFileBrowser.InitialDirectory = _PythonScriptFolder;
                ofdFileBrowser.Title = "Open Python Script File";

                if (ofdFileBrowser.ShowDialog() == DialogResult.Cancel)
                    return;

                LoadPythonScript(ofdFileBrowser.FileName);
            }

            //Clear edit history...
            scintillaCode.NativeInterface.EmptyUndoBuffer();
            ChangeEditedStatus(false);
        }

        /// <summary>
        /// Both buttons are refreshed because an undo changes what can be undone and redone; the
        /// text change it causes also marks the buffer edited.
        /// </summary>
        private void ToolStripButtonUndo_Click(object sender, EventArgs e)
        {
            if (scintillaCode.UndoRedo.CanUndo)
            {
                scintillaCode.NativeInterface.Undo();
            }

            toolStripButtonUndo.Enabled = scintillaCode.UndoRedo.CanUndo;
            toolStripButtonRedo.Enabled = scintillaCode.UndoRedo.CanRedo;
        }

        /// <summary>
        /// Mirrors Undo: both buttons are refreshed afterwards from the editor's history.
        /// </summary>
        private void ToolStripButtonRedo_Click(object sender, EventArgs e)
        {
            if (scintillaCode.UndoRedo.CanRedo)
            {
                scintillaCode.NativeInterface.Redo();
            }

            toolStripButtonUndo.Enabled = scintillaCode.UndoRedo.CanUndo;
            toolStripButtonRedo.Enabled = scintillaCode.UndoRedo.CanRedo;
        }

        private void ToolStripButtonBlockComment_Click(object sender, EventArgs e)
        {
            Line oLine;
            if (scintillaCode.Selection.Length == 0)
            {
                //Insert a comment character at the beginning of the line...
                oLine = scintillaCode.Lines.FromPosition(scintillaCode.CurrentPos);

                if (!string.IsNullOrWhiteSpace(oLine.Text))
                    scintillaCode.InsertText(oLine.StartPosition, "#");
            }
            else
            {
                int iBlockStart = scintillaCode.Selection.Start;
                var iBlockEnd = scintillaCode.Selection.Start + scintillaCode.Selection.Length;

                // Bottom-up, so each edit leaves the start positions of the lines still to do unchanged.
                foreach (Line oIteratedLine in scintillaCode.Lines.Reverse())
                {
                    if (oIteratedLine.StartPosition >= iBlockStart && oIteratedLine.StartPosition <= iBlockEnd)
                    {
                        if (!string.IsNullOrWhiteSpace(oIteratedLine.Text))
                            scintillaCode.InsertText(oIteratedLine.StartPosition, "#");
                    }
                }
            }
        }

        /// <summary>
        /// With no selection, the caret's line is changed only when its first character is styled
        /// as a comment, and then the first '#' on it is removed. A selection uses the same
        /// line-start rule as block comment.
        /// </summary>
        private void ToolStripButtonBlockUncomment_Click(object sender, EventArgs e)
        {
            Line oLine;

            if (scintillaCode.Selection.Length == 0)
            {
                //Remove the comment character from the beginning of the line...
                oLine = scintillaCode.Lines.FromPosition(scintillaCode.CurrentPos);

                // The style is tested at the line's first character, so an indented comment that
                // begins with a space does not pass this check.
                if (scintillaCode.PositionIsOnComment(oLine.StartPosition))
                {
                    oLine.Text = RemoveFirstOccuranceOfCharacterInString(oLine.Text, '#');
                }
            }
            else
            {
                int iBlockStart = scintillaCode.Selection.Start;
                var iBlockEnd = scintillaCode.Selection.Start + scintillaCode.Selection.Length;

                // Unlike the single-line case there is no comment-style check here: the first '#'
                // on each non-blank line is removed wherever it sits.
                // Bottom-up, so each edit leaves the start positions of the lines still to do unchanged.
                foreach (Line oIteratedLine in scintillaCode.Lines.Reverse())
                {
                    if (oIteratedLine.StartPosition >= iBlockStart && oIteratedLine.StartPosition <= iBlockEnd)
                    {
                        if (!string.IsNullOrWhiteSpace(oIteratedLine.Text))
                        {
                            oIteratedLine.Text = RemoveFirstOccuranceOfCharacterInString(oIteratedLine.Text, '#');
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds IndentationChars (4) columns through SetLineIndentation, which rewrites the line's
        /// leading whitespace to the new width; a line indented 6 becomes 10. A selection uses the
        /// same line-start rule as block comment and skips blank lines, while the single-line case
        /// indents even a blank line.
        /// </summary>
        private void ToolStripButtonBlockIndent_Click(object sender, EventArgs e)
        {
            Line oLine;

            if (scintillaCode.Selection.Length == 0)
            {
                oLine = scintillaCode.Lines.FromPosition(scintillaCode.CurrentPos);

                scintillaCode.NativeInterface.SetLineIndentation(oLine.Number, oLine.Indentation + IndentationChars);
            }
            else
            {
                int iBlockStart = scintillaCode.Selection.Start;
                var iBlockEnd = scintillaCode.Selection.Start + scintillaCode.Selection.Length;

                // Bottom-up, so each edit leaves the start positions of the lines still to do unchanged.
                foreach (Line oIteratedLine in scintillaCode.Lines.Reverse())
                {
                    if (oIteratedLine.StartPosition >= iBlockStart && oIteratedLine.StartPosition <= iBlockEnd)
                    {
                        if (!string.IsNullOrWhiteSpace(oIteratedLine.Text))
                        {
                            scintillaCode.NativeInterface.SetLineIndentation(oIteratedLine.Number, oIteratedLine.Indentation + IndentationChars);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Subtracts 4 columns and clamps at 0, so a line indented 2 goes to 0 and one indented 10
        /// goes to 6. Selection handling matches the indent button.
        /// </summary>
        private void ToolStripButtonBlockUnindent_Click(object sender, EventArgs e)
        {
            int iNewIndent;
            Line oLine;

            if (scintillaCode.Selection.Length == 0)
            {
                oLine = scintillaCode.Lines.FromPosition(scintillaCode.CurrentPos);

                iNewIndent = oLine.Indentation - IndentationChars;
                if (iNewIndent < 0)
                    iNewIndent = 0;

                scintillaCode.NativeInterface.SetLineIndentation(oLine.Number, iNewIndent);
            }
            else
            {
                int iBlockStart = scintillaCode.Selection.Start;
                var iBlockEnd = scintillaCode.Selection.Start + scintillaCode.Selection.Length;

                // Bottom-up, so each edit leaves the start positions of the lines still to do unchanged.
                foreach (Line oIteratedLine in scintillaCode.Lines.Reverse())
                {
                    if (oIteratedLine.StartPosition >= iBlockStart && oIteratedLine.StartPosition <= iBlockEnd)
                    {
                        if (!string.IsNullOrWhiteSpace(oIteratedLine.Text))
                        {
                            iNewIndent = oIteratedLine.Indentation - IndentationChars;
                            if (iNewIndent < 0)
                                iNewIndent = 0;

                            scintillaCode.NativeInterface.SetLineIndentation(oIteratedLine.Number, iNewIndent);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After the pending-changes check, clears markers and both result boxes, loads the
        /// template, empties the undo history so the template can't be undone away, marks the
        /// editor clean and forgets the path, so the next Save asks for a file name.
        /// </summary>
        private void NewToolStripButton_Click(object sender, EventArgs e)
        {
            //Check to see if there are unsaved modifications...
            if (!string.IsNullOrEmpty(toolStripStatusLabelEdited.Text))
            {
                if (
                    MessageBox.Show("There are pending changes that have not yet been saved.  Press OK to discard them and open the new file, press cancel to return to the edited script.",
                        "Pending Changes Will Be Lost!", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                    return;
            }

            ClearAllErrorIndications();
            ClearAllBookmarks();

            textResults.Text = "";
            textOutput.Text = "";

            scintillaCode.Text = ScriptTemplateCode;


            scintillaCode.NativeInterface.EmptyUndoBuffer();
            ChangeEditedStatus(false);

            _CurrentPythonScriptPath = "";
            toolStripStatusLabelScriptName.Text = "";
        }

        /// <summary>
        /// Only an explicit No aborts; Yes goes on to remove every bookmark.
        /// </summary>
        private void ToolStripButtonClearAllBookmarks_Click(object sender, EventArgs e)
        {
            if (
                MessageBox.Show("Are you sure you want to delete all bookmarks?", "Delete All Bookmarks",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            ClearAllBookmarks();

        }

        /// <summary>
        /// Each call creates and shows a new modeless dialog bound to the editor; dialogs opened
        /// earlier stay open.
        /// </summary>
        private void ToolStripButtonSearch_Click(object sender, EventArgs e)
        {
            var dlg = new FindReplaceDialog {Scintilla = scintillaCode};
            dlg.Show();
        }

        private void ToolStripButtonBookmarkNext_Click(object sender, EventArgs e)
        {
            var oLine = scintillaCode.Lines.FromPosition(scintillaCode.CurrentPos);
            var iLine = oLine.Number;

            iLine = scintillaCode.NativeInterface.MarkerNext(iLine + 1, 1u << MarkerBookmark);
            if (iLine < 0)
                return;

            var oBookmarkLine = scintillaCode.Lines[iLine];
            oBookmarkLine.EnsureVisible();
            oBookmarkLine.Select();
        }

        /// <summary>
        /// MarkerGet returns a bitmask of every marker on the line. A line holding only a bookmark
        /// (1), or a bookmark plus an error (3), loses the bookmark; any other value, such as 0 or
        /// an error alone (2), gets one added.
        /// </summary>
        private void ToolStripButtonBookMarkToggle_Click(object sender, EventArgs e)
        {
            var oLine = scintillaCode.Lines.FromPosition(scintillaCode.CurrentPos);

            var iMarkers = scintillaCode.NativeInterface.MarkerGet(oLine.Number);

            if ((iMarkers == (1 << MarkerBookmark)) | (iMarkers == ((1 << MarkerBookmark) | (1 << MarkerError))))
            {
                //Delete the marker...
                scintillaCode.Lines[oLine.Number].DeleteMarker(MarkerBookmark);
            }
            else
            {
                //Add a marker...
                scintillaCode.Lines[oLine.Number].AddMarker(MarkerBookmark);
            }
        }

        /// <summary>
        /// Mirrors BookmarkNext upward, starting from the line above the caret's; with no bookmark
        /// above, nothing happens.
        /// </summary>
        private void ToolStripButtonBookmarkPrevious_Click(object sender, EventArgs e)
        {
            var oLine = scintillaCode.Lines.FromPosition(scintillaCode.CurrentPos);
            var iLine = oLine.Number;

            iLine = scintillaCode.NativeInterface.MarkerPrevious(iLine - 1, 1u << MarkerBookmark);
            if (iLine < 0)
                return;

            var oBookmarkLine = scintillaCode.Lines[iLine];
            oBookmarkLine.EnsureVisible();
            oBookmarkLine.Select();
        }

        private void PrintToolStripMenuItem_Click(object sender, EventArgs e)
        {
            scintillaCode.Printing.Print(true);
        }

        /// <summary>
        /// Copies the selection to the clipboard and deletes it. An empty selection returns early,
        /// which also keeps Clipboard.SetText from rejecting an empty string.
        /// </summary>
        private void CutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (scintillaCode.Selection.Length == 0)
                return;

            Clipboard.SetText(scintillaCode.Selection.Text);
            scintillaCode.Selection.Clear();
        }

        private void CopyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (scintillaCode.Selection.Length == 0)
                return;

            Clipboard.SetText(scintillaCode.Selection.Text);
        }

        /// <summary>
        /// Inserts at the caret without replacing any selection. Clipboard.GetText returns an empty
        /// string when no text is present, which triggers the early return.
        /// </summary>
        private void PasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Clipboard.GetText().Length == 0)
                return;

            scintillaCode.InsertText(scintillaCode.CurrentPos, Clipboard.GetText());
        }

        /// <summary>
        /// Process.Start on a folder path opens it in the Windows shell's file browser.
        /// </summary>
        private void ViewScriptsFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start(_PythonScriptFolder);
        }

        private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ViewLogFileFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start(Path.GetDirectoryName(Logger.CurrentLogFileName));
        }

        /// <summary>
        /// Flushing first makes the opened file show the latest entries.
        /// </summary>
        private void ViewCurrentLogFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //Flush the log file...
            Logger.FlushLogging();

            //Show the log file...
            Process.Start(Logger.CurrentLogFileName);
        }

        private void FindAndReplaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripButtonSearch_Click(this, new EventArgs());
        }

        private void SelectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            scintillaCode.Selection.Start = 0;
            scintillaCode.Selection.Length = scintillaCode.Text.Length;
        }

        private void HelpToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            GlobalItems.OpenHelpFile();
        }

        private void AboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var frmAbout = new AboutBox())
            {
                frmAbout.ShowDialog();
            }
        }

        private void CheckForUpdatedVersionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ApplicationVersionCheck.CheckForUpdatedVersionBlocking(Settings.Default.AppHomePage, "", false);
        }

        /// <summary>
        /// Flips the check mark by hand, since CheckOnClick is not set, and copies it into
        /// Logger.DebugMode.
        /// </summary>
        private void DebugModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            debugModeToolStripMenuItem.Checked = !debugModeToolStripMenuItem.Checked;
            Logger.DebugMode = debugModeToolStripMenuItem.Checked;
        }

        /// <summary>
        /// Schedules a task that relaunches this executable with '/Silent=[server] /Script=[path]',
        /// the format SilentRunLoad parses. The path goes in as it stands: an unsaved script gives
        /// an empty path, which SilentRunLoad's parse check rejects, and pending edits are not
        /// saved first, so the task runs the file as last written.
        /// </summary>
        private void ScheduleScriptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var frmScheduler = new Scheduler(GlobalItems.CurrentConnectionServer.DatabaseServerName, 
                Logger.ApplicationName, "Scheduled Script"))
            {
                if (frmScheduler.ScheduleNewTask(Process.GetCurrentProcess().MainModule.FileName, "/Silent=[" +
                    GlobalItems.CurrentConnectionServer.DatabaseServerName +
                    "] /Script=[" + _CurrentPythonScriptPath + "]",
                    "Scheduled Python Scripting Host run for Connection server: " +
                    GlobalItems.CurrentConnectionServer.DatabaseServerName, true))
                {
                    MessageBox.Show("Task scheduled");
                }
                else
                {
                    MessageBox.Show("Task not scheduled");
                }
            }
        }

        /// <summary>
        /// Shows the shared email configuration form modally.
        /// </summary>
        private void ConfigureEmailNotificaitonsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FrmEmailConfiguration.Default.ShowDialog();
        }

        #endregion


        #region Windows Form Designer generated code

        private IContainer components;
        private System.Windows.Forms.Panel panelScintilla;
        private ScintillaNET.Scintilla scintillaCode;
        private System.Windows.Forms.SplitContainer splitContainerTop;
        private System.Windows.Forms.SplitContainer splitContainerBottom;
        private System.Windows.Forms.Label labelExecutionResults;
        private System.Windows.Forms.TextBox textResults;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonExecute;
        private System.Windows.Forms.ToolStripButton toolStripButtonClearOutput;
        private System.Windows.Forms.ToolStripButton newToolStripButton;
        private System.Windows.Forms.ToolStripButton openToolStripButton;
        private System.Windows.Forms.ToolStripButton saveToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelServerName;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelScriptName;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelServerVersion;
        /// <summary>
        /// Its text doubles as the dirty flag; the designer starts it as 'Edited*', and it becomes
        /// empty only when ChangeEditedStatus(false) runs.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelEdited;
        private System.Windows.Forms.ToolStripButton toolStripButtonSaveAsNew;
        private System.Windows.Forms.ToolStripButton toolStripButtonSearch;
        private System.Windows.Forms.ToolStripButton toolStripButtonBlockIndent;
        private System.Windows.Forms.ToolStripButton toolStripButtonBlockUnindent;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButtonBookMarkToggle;
        private System.Windows.Forms.ToolStripButton toolStripButtonBookmarkNext;
        private System.Windows.Forms.ToolStripButton toolStripButtonBookmarkPrevious;
        private System.Windows.Forms.ToolStripButton toolStripButtonClearAllBookmarks;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonUndo;
        private System.Windows.Forms.ToolStripButton toolStripButtonRedo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButtonBlockUncomment;
        private System.Windows.Forms.ToolStripButton toolStripButtonBlockComment;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        /// <summary>
        /// Starts disabled; only SetEnableStatusOfToolstripButtons turns it on, while a run is in
        /// progress.
        /// </summary>
        private System.Windows.Forms.ToolStripButton toolStripButtonStopScript;
        private System.Windows.Forms.RichTextBox textOutput;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewLogFileFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewCurrentLogFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdatedVersionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewScriptsFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem findAndReplaceToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem scheduleScriptsToRunToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scheduleScriptToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configureEmailNotificaitonsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem debugModeToolStripMenuItem;

        /// <summary>
        /// Standard designer disposal: the components container is released before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: menu and toolbar on top, then the editor, results box and output box
        /// stacked by two horizontal SplitContainers, with the status strip at the bottom; it also
        /// wires every event handler. KeyPreview lets the form's KeyUp see shortcuts typed into the
        /// editor. Margin1's width of 0 set here is replaced in Load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPythonEditor));
            this.panelScintilla = new System.Windows.Forms.Panel();
            this.scintillaCode = new ScintillaNET.Scintilla();
            this.splitContainerTop = new System.Windows.Forms.SplitContainer();
            this.splitContainerBottom = new System.Windows.Forms.SplitContainer();
            this.labelExecutionResults = new System.Windows.Forms.Label();
            this.textResults = new System.Windows.Forms.TextBox();
            this.textOutput = new System.Windows.Forms.RichTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.newToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.openToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSaveAsNew = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonUndo = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonBlockComment = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonBlockUncomment = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonExecute = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonStopScript = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonClearOutput = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonBlockIndent = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonBlockUnindent = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonBookMarkToggle = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonBookmarkNext = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonBookmarkPrevious = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonClearAllBookmarks = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSearch = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelServerName = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelServerVersion = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelScriptName = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelEdited = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewLogFileFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewCurrentLogFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.viewScriptsFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.findAndReplaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scheduleScriptsToRunToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scheduleScriptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configureEmailNotificaitonsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.debugModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.checkForUpdatedVersionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelScintilla.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scintillaCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTop)).BeginInit();
            this.splitContainerTop.Panel1.SuspendLayout();
            this.splitContainerTop.Panel2.SuspendLayout();
            this.splitContainerTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerBottom)).BeginInit();
            this.splitContainerBottom.Panel1.SuspendLayout();
            this.splitContainerBottom.Panel2.SuspendLayout();
            this.splitContainerBottom.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelScintilla
            // 
            this.panelScintilla.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelScintilla.Controls.Add(this.scintillaCode);
            this.panelScintilla.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelScintilla.Location = new System.Drawing.Point(0, 0);
            this.panelScintilla.Name = "panelScintilla";
            this.panelScintilla.Size = new System.Drawing.Size(1120, 232);
            this.panelScintilla.TabIndex = 24;
            // 
            // scintillaCode
            // 
            this.scintillaCode.AutoComplete.IsCaseSensitive = false;
            this.scintillaCode.AutoComplete.ListString = "";
            this.scintillaCode.AutoComplete.MaxHeight = 16;
            this.scintillaCode.ConfigurationManager.Language = "mssql";
            this.scintillaCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scintillaCode.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.scintillaCode.Indentation.SmartIndentType = ScintillaNET.SmartIndent.Simple;
            this.scintillaCode.Indentation.TabIndents = false;
            this.scintillaCode.Indentation.TabWidth = 4;
            this.scintillaCode.Indentation.UseTabs = false;
            this.scintillaCode.IsBraceMatching = true;
            this.scintillaCode.Lexing.Lexer = ScintillaNET.Lexer.Python;
            this.scintillaCode.Lexing.LexerName = "python";
            this.scintillaCode.Lexing.LineCommentPrefix = "";
            this.scintillaCode.Lexing.StreamCommentPrefix = "";
            this.scintillaCode.Lexing.StreamCommentSufix = "";
            this.scintillaCode.Location = new System.Drawing.Point(0, 0);
            this.scintillaCode.Margins.Margin1.Width = 0;
            this.scintillaCode.MatchBraces = false;
            this.scintillaCode.Name = "scintillaCode";
            this.scintillaCode.Size = new System.Drawing.Size(1116, 228);
            this.scintillaCode.Styles.BraceBad.ForeColor = System.Drawing.Color.Red;
            this.scintillaCode.Styles.Default.BackColor = System.Drawing.SystemColors.Window;
            this.scintillaCode.TabIndex = 21;
            this.scintillaCode.CharAdded += new System.EventHandler<ScintillaNET.CharAddedEventArgs>(this.ScintillaCode_CharAdded);
            this.scintillaCode.TextDeleted += new System.EventHandler<ScintillaNET.TextModifiedEventArgs>(this.ScintillaCode_TextDeleted);
            this.scintillaCode.TextInserted += new System.EventHandler<ScintillaNET.TextModifiedEventArgs>(this.ScintillaCode_TextInserted);
            // 
            // splitContainerTop
            // 
            this.splitContainerTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainerTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerTop.Location = new System.Drawing.Point(0, 0);
            this.splitContainerTop.Name = "splitContainerTop";
            this.splitContainerTop.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerTop.Panel1.Controls.Add(this.panelScintilla);
            this.splitContainerTop.Panel1MinSize = 125;
            this.splitContainerTop.Panel2.Controls.Add(this.splitContainerBottom);
            this.splitContainerTop.Panel2MinSize = 200;
            this.splitContainerTop.Size = new System.Drawing.Size(1124, 523);
            this.splitContainerTop.SplitterDistance = 236;
            this.splitContainerTop.TabIndex = 29;
            // 
            // splitContainerBottom
            // 
            this.splitContainerBottom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainerBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerBottom.Location = new System.Drawing.Point(0, 0);
            this.splitContainerBottom.Name = "splitContainerBottom";
            this.splitContainerBottom.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerBottom.Panel1.Controls.Add(this.labelExecutionResults);
            this.splitContainerBottom.Panel1.Controls.Add(this.textResults);
            this.splitContainerBottom.Panel1MinSize = 75;
            this.splitContainerBottom.Panel2.Controls.Add(this.textOutput);
            this.splitContainerBottom.Panel2.Controls.Add(this.label1);
            this.splitContainerBottom.Panel2MinSize = 125;
            this.splitContainerBottom.Size = new System.Drawing.Size(1124, 283);
            this.splitContainerBottom.SplitterDistance = 142;
            this.splitContainerBottom.TabIndex = 29;
            // 
            // labelExecutionResults
            // 
            this.labelExecutionResults.AutoSize = true;
            this.labelExecutionResults.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelExecutionResults.ForeColor = System.Drawing.Color.Navy;
            this.labelExecutionResults.Location = new System.Drawing.Point(3, 12);
            this.labelExecutionResults.Name = "labelExecutionResults";
            this.labelExecutionResults.Size = new System.Drawing.Size(113, 13);
            this.labelExecutionResults.TabIndex = 28;
            this.labelExecutionResults.Text = "Execution Results:";
            // 
            // textResults
            // 
            this.textResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textResults.Location = new System.Drawing.Point(3, 30);
            this.textResults.Multiline = true;
            this.textResults.Name = "textResults";
            this.textResults.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textResults.Size = new System.Drawing.Size(1114, 105);
            this.textResults.TabIndex = 27;
            // 
            // textOutput
            // 
            this.textOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textOutput.Location = new System.Drawing.Point(3, 26);
            this.textOutput.Name = "textOutput";
            this.textOutput.Size = new System.Drawing.Size(1117, 106);
            this.textOutput.TabIndex = 30;
            this.textOutput.Text = "";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Navy;
            this.label1.Location = new System.Drawing.Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 13);
            this.label1.TabIndex = 29;
            this.label1.Text = "Script Output:";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripButton,
            this.openToolStripButton,
            this.saveToolStripButton,
            this.toolStripButtonSaveAsNew,
            this.toolStripSeparator,
            this.toolStripButtonUndo,
            this.toolStripButtonRedo,
            this.toolStripSeparator2,
            this.toolStripButtonBlockComment,
            this.toolStripButtonBlockUncomment,
            this.toolStripSeparator5,
            this.toolStripButtonExecute,
            this.toolStripButtonStopScript,
            this.toolStripButtonClearOutput,
            this.toolStripSeparator4,
            this.toolStripButtonBlockIndent,
            this.toolStripButtonBlockUnindent,
            this.toolStripSeparator3,
            this.toolStripButtonBookMarkToggle,
            this.toolStripButtonBookmarkNext,
            this.toolStripButtonBookmarkPrevious,
            this.toolStripButtonClearAllBookmarks,
            this.toolStripSeparator6,
            this.toolStripButtonSearch});
            this.toolStrip1.Location = new System.Drawing.Point(3, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(564, 39);
            this.toolStrip1.TabIndex = 30;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // newToolStripButton
            // 
            this.newToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newToolStripButton.Image = global::Calranex.Unity.Connection.PythonScriptingHost.Properties.Resources.blank_page_32;
            this.newToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newToolStripButton.Name = "newToolStripButton";
            this.newToolStripButton.Size = new System.Drawing.Size(28, 36);
            this.newToolStripButton.Text = "&New";
            this.newToolStripButton.Click += new System.EventHandler(this.NewToolStripButton_Click);
            // 
            // openToolStripButton
            // 
            this.openToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.openToolStripButton.Image = global::Calranex.Unity.Connection.PythonScriptingHost.Properties.Resources.folder_24;
            this.openToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.openToolStripButton.Name = "openToolStripButton";
            this.openToolStripButton.Size = new System.Drawing.Size(28, 36);
            this.openToolStripButton.Text = "&Open";
            this.openToolStripButton.ToolTipText = "Open (Ctrl+0)";
            this.openToolStripButton.Click += new System.EventHandler(this.OpenToolStripButton_Click);
            // 
            // saveToolStripButton
            // 
            this.saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveToolStripButton.Image = global::Calranex.Unity.Connection.PythonScriptingHost.Properties.Resources.floppy_disc_32;
            this.saveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Size = new System.Drawing.Size(28, 36);
            this.saveToolStripButton.Text = "&Save";
            this.saveToolStripButton.ToolTipText = "Save  (Ctrl+S)";
            this.saveToolStripButton.Click += new System.EventHandler(this.SaveToolStripButton_Click);
            // 
            // toolStripButtonSaveAsNew
            // 
            this.toolStripButtonSaveAsNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSaveAsNew.Image = global::Calranex.Unity.Connection.PythonScriptingHost.Properties.Resources.floppy_disc_fav_32;
            this.toolStripButtonSaveAsNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSaveAsNew.Name = "toolStripButtonSaveAsNew";
            this.toolStripButtonSaveAsNew.Size = new System.Drawing.Size(28, 36);
            this.toolStripButtonSaveAsNew.Text = "Save as New";
            this.toolStripButtonSaveAsNew.Click += new System.EventHandler(this.ToolStripButtonSaveAsNew_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButtonUndo
            // 
            this.toolStripButtonUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUndo.Enabled = false;
            this.toolStripButtonUndo.Image = global::Calranex.Unity.Connection.PythonScriptingHost.Properties.Resources.Undo;
            this.toolStripButtonUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUndo.Name = "toolStripButtonUndo";
            this.toolStripButtonUndo.Size = new System.Drawing.Size(28, 36);
            this.toolStripButtonUndo.Text = "Undo";
            this.toolStripButtonUndo.ToolTipText = "Undo  (Ctrl+Z)";
            this.toolStripButtonUndo.Click += new System.EventHandler(this.ToolStripButtonUndo_Click);
            // 
            // toolStripButtonRedo
            // 
            this.toolStripButtonRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRedo.Image = global::Calranex.Unity.Connection.PythonScriptingHost.Properties.Resources.ReDo;
            this.toolStripButtonRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRedo.Name = "toolStripButtonRedo";
            this.toolStripButtonRedo.Size = new System.Drawing.Size(28, 36);
            this.toolStripButtonRedo.Text = "Redo";
            this.toolStripButtonRedo.ToolTipText = "Redo  (Ctrl+Y)";
            this.toolStripButtonRedo.Click += new System.EventHandler(this.ToolStripButtonRedo_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButtonBlockComment
            // 
            this.toolStripButtonBlockComment.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonBlockComment.Image = global::Calranex.Unity.Connection.PythonScriptingHost.Properties.Resources.horizontal_line_add_32;
            this.toolStripButtonBlockComment.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBlockComment.Name = "toolStripButtonBlockComment";
            this.toolStripButtonBlockComment.Size = new System.Drawing.Size(28, 36);
            this.toolStripButtonBlockComment.Text = "Block Comment";
            this.toolStripButtonBlockComment.Click += new System.EventHandler(this.ToolStripButtonBlockComment_Click);
            // 
            // toolStripButtonBlockUncomment
            // 
            this.toolStripButtonBlockUncomment.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonBlockUncomment.Image = global::Calranex.Unity.Connection.PythonScriptingHost.Properties.Resources.horizontal_line_remove_32;
            this.toolStripButtonBlockUncomment.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBlockUncomment.Name = "toolStripButtonBlockUncomment";
            this.toolStripButtonBlockUncomment.Size = new System.Drawing.Size(28, 36);
            this.toolStripButtonBlockUncomment.Text = "Block UnComment";
            this.toolStripButtonBlockUncomment.Click += new System.EventHandler(this.ToolStripButtonBlockUncomment_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButtonExecute
            // 
            this.toolStripButtonExecute.AutoSize = false;
            this.toolStripButtonExecute.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExecute.Image = global::Calranex.Unity.Connection.PythonScriptingHost.Properties.Resources.next_24;
            this.toolStripButtonExecute.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripButtonExecute.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonExecute.Name = "toolStripButtonExecute";
            this.toolStripButtonExecute.Size = new System.Drawing.Size(32, 32);
            this.toolStripButtonExecute.Text = "Run";
            this.toolStripButtonExecute.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolStripButtonExecute.ToolTipText = "Run (F5)";
            this.toolStripButtonExecute.Click += new System.EventHandler(this.ToolStripButtonExecute_Click);
            // 
            // toolStripButtonStopScript
            // 
            this.toolStripButtonStopScript.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStopScript.Enabled = false;
            this.toolStripButtonStopScript.Image = global::Calranex.Unity.Connection.PythonScriptingHost.Properties.Resources.x_24;
            this.toolStripButtonStopScript.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonStopScript.Name = "toolStripButtonStopScript";
            this.toolStripButtonStopScript.Size = new System.Drawing.Size(28, 36);
            this.toolStripButtonStopScript.Text = "Stop Script";
            this.toolStripButtonStopScript.Click += new System.EventHandler(this.ToolStripButtonStopScript_Click);
            // 
            // toolStripButtonClearOutput
            // 
            this.toolStripButtonClearOutput.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonClearOutput.Image = global::Calranex.Unity.Connection.PythonScriptingHost.Properties.Resources.erasure_32;
            this.toolStripButtonClearOutput.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonClearOutput.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonClearOutput.Name = "toolStripButtonClearOutput";
            this.toolStripButtonClearOutput.Size = new System.Drawing.Size(36, 36);
            this.toolStripButtonClearOutput.Text = "Clear Output";
            this.toolStripButtonClearOutput.Click += new System.EventHandler(this.ToolStripButtonClearOutput_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButtonBlockIndent
            // 
            this.toolStripButtonBlockIndent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonBlockIndent.Image = global::Calranex.Unity.Connection.PythonScriptingHost.Properties.Resources.increase_indent_32;
            this.toolStripButtonBlockIndent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBlockIndent.Name = "toolStripButtonBlockIndent";
            this.toolStripButtonBlockIndent.Size = new System.Drawing.Size(28, 36);
            this.toolStripButtonBlockIndent.Text = "Increase indent";
            this.toolStripButtonBlockIndent.Click += new System.EventHandler(this.ToolStripButtonBlockIndent_Click);
            // 
            // toolStripButtonBlockUnindent
            // 
            this.toolStripButtonBlockUnindent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonBlockUnindent.Image = global::Calranex.Unity.Connection.PythonScriptingHost.Properties.Resources.decrease_indent_32;
            this.toolStripButtonBlockUnindent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBlockUnindent.Name = "toolStripButtonBlockUnindent";
            this.toolStripButtonBlockUnindent.Size = new System.Drawing.Size(28, 36);
            this.toolStripButtonBlockUnindent.Text = "Decrease indent";
            this.toolStripButtonBlockUnindent.Click += new System.EventHandler(this.ToolStripButtonBlockUnindent_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButtonBookMarkToggle
            // 
            this.toolStripButtonBookMarkToggle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonBookMarkToggle.Image = global::Calranex.Unity.Connection.PythonScriptingHost.Properties.Resources.reminders_and_recalls_32;
            this.toolStripButtonBookMarkToggle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBookMarkToggle.Name = "toolStripButtonBookMarkToggle";
            this.toolStripButtonBookMarkToggle.Size = new System.Drawing.Size(28, 36);
            this.toolStripButtonBookMarkToggle.Text = "Bookmark";
            this.toolStripButtonBookMarkToggle.Click += new System.EventHandler(this.ToolStripButtonBookMarkToggle_Click);
            // 
            // toolStripButtonBookmarkNext
            // 
            this.toolStripButtonBookmarkNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonBookmarkNext.Image = global::Calranex.Unity.Connection.PythonScriptingHost.Properties.Resources.reminders_and_recalls_next_32;
            this.toolStripButtonBookmarkNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBookmarkNext.Name = "toolStripButtonBookmarkNext";
            this.toolStripButtonBookmarkNext.Size = new System.Drawing.Size(28, 36);
            this.toolStripButtonBookmarkNext.Text = "Next bookmark";
            this.toolStripButtonBookmarkNext.Click += new System.EventHandler(this.ToolStripButtonBookmarkNext_Click);
            // 
            // toolStripButtonBookmarkPrevious
            // 
            this.toolStripButtonBookmarkPrevious.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonBookmarkPrevious.Image = global::Calranex.Unity.Connection.PythonScriptingHost.Properties.Resources.reminders_and_recalls_back_32;
            this.toolStripButtonBookmarkPrevious.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBookmarkPrevious.Name = "toolStripButtonBookmarkPrevious";
            this.toolStripButtonBookmarkPrevious.Size = new System.Drawing.Size(28, 36);
            this.toolStripButtonBookmarkPrevious.Text = "Previous bookmark";
            this.toolStripButtonBookmarkPrevious.Click += new System.EventHandler(this.ToolStripButtonBookmarkPrevious_Click);
            // 
            // toolStripButtonClearAllBookmarks
            // 
            this.toolStripButtonClearAllBookmarks.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonClearAllBookmarks.Image = global::Calranex.Unity.Connection.PythonScriptingHost.Properties.Resources.reminders_and_recalls_close_32;
            this.toolStripButtonClearAllBookmarks.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonClearAllBookmarks.Name = "toolStripButtonClearAllBookmarks";
            this.toolStripButtonClearAllBookmarks.Size = new System.Drawing.Size(28, 36);
            this.toolStripButtonClearAllBookmarks.Text = "Clear all bookmarks";
            this.toolStripButtonClearAllBookmarks.Click += new System.EventHandler(this.ToolStripButtonClearAllBookmarks_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButtonSearch
            // 
            this.toolStripButtonSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSearch.Image = global::Calranex.Unity.Connection.PythonScriptingHost.Properties.Resources.binoculars_32;
            this.toolStripButtonSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSearch.Name = "toolStripButtonSearch";
            this.toolStripButtonSearch.Size = new System.Drawing.Size(28, 36);
            this.toolStripButtonSearch.Text = "Search";
            this.toolStripButtonSearch.ToolTipText = "Search  (Ctrl+F)";
            this.toolStripButtonSearch.Click += new System.EventHandler(this.ToolStripButtonSearch_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelServerName,
            this.toolStripStatusLabelServerVersion,
            this.toolStripStatusLabelScriptName,
            this.toolStripStatusLabelEdited});
            this.statusStrip1.Location = new System.Drawing.Point(0, 586);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1124, 22);
            this.statusStrip1.TabIndex = 31;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabelServerName
            // 
            this.toolStripStatusLabelServerName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripStatusLabelServerName.ForeColor = System.Drawing.Color.Blue;
            this.toolStripStatusLabelServerName.Name = "toolStripStatusLabelServerName";
            this.toolStripStatusLabelServerName.Size = new System.Drawing.Size(81, 17);
            this.toolStripStatusLabelServerName.Text = "Server Name";
            // 
            // toolStripStatusLabelServerVersion
            // 
            this.toolStripStatusLabelServerVersion.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripStatusLabelServerVersion.Name = "toolStripStatusLabelServerVersion";
            this.toolStripStatusLabelServerVersion.Size = new System.Drawing.Size(49, 17);
            this.toolStripStatusLabelServerVersion.Text = "Version";
            // 
            // toolStripStatusLabelScriptName
            // 
            this.toolStripStatusLabelScriptName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripStatusLabelScriptName.ForeColor = System.Drawing.Color.Blue;
            this.toolStripStatusLabelScriptName.Name = "toolStripStatusLabelScriptName";
            this.toolStripStatusLabelScriptName.Size = new System.Drawing.Size(76, 17);
            this.toolStripStatusLabelScriptName.Text = "Script Name";
            // 
            // toolStripStatusLabelEdited
            // 
            this.toolStripStatusLabelEdited.ForeColor = System.Drawing.Color.Red;
            this.toolStripStatusLabelEdited.Name = "toolStripStatusLabelEdited";
            this.toolStripStatusLabelEdited.Size = new System.Drawing.Size(45, 17);
            this.toolStripStatusLabelEdited.Text = "Edited*";
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainerTop);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(1124, 523);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(1124, 586);
            this.toolStripContainer1.TabIndex = 32;
            this.toolStripContainer1.Text = "toolStripContainer1";
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.Top;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1124, 24);
            this.menuStrip1.TabIndex = 31;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewLogFileFolderToolStripMenuItem,
            this.viewCurrentLogFileToolStripMenuItem,
            this.toolStripMenuItem6,
            this.viewScriptsFolderToolStripMenuItem,
            this.toolStripMenuItem1,
            this.printToolStripMenuItem,
            this.toolStripMenuItem5,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // viewLogFileFolderToolStripMenuItem
            // 
            this.viewLogFileFolderToolStripMenuItem.Name = "viewLogFileFolderToolStripMenuItem";
            this.viewLogFileFolderToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.viewLogFileFolderToolStripMenuItem.Text = "View Log File Folder";
            this.viewLogFileFolderToolStripMenuItem.Click += new System.EventHandler(this.ViewLogFileFolderToolStripMenuItem_Click);
            // 
            // viewCurrentLogFileToolStripMenuItem
            // 
            this.viewCurrentLogFileToolStripMenuItem.Name = "viewCurrentLogFileToolStripMenuItem";
            this.viewCurrentLogFileToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.viewCurrentLogFileToolStripMenuItem.Text = "View Current Log File";
            this.viewCurrentLogFileToolStripMenuItem.Click += new System.EventHandler(this.ViewCurrentLogFileToolStripMenuItem_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(183, 6);
            // 
            // viewScriptsFolderToolStripMenuItem
            // 
            this.viewScriptsFolderToolStripMenuItem.Image = global::Calranex.Unity.Connection.PythonScriptingHost.Properties.Resources.history_32;
            this.viewScriptsFolderToolStripMenuItem.Name = "viewScriptsFolderToolStripMenuItem";
            this.viewScriptsFolderToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.viewScriptsFolderToolStripMenuItem.Text = "View Scripts Folder";
            this.viewScriptsFolderToolStripMenuItem.Click += new System.EventHandler(this.ViewScriptsFolderToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(183, 6);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Image = global::Calranex.Unity.Connection.PythonScriptingHost.Properties.Resources.print_32;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.printToolStripMenuItem.Text = "Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.PrintToolStripMenuItem_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(183, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripMenuItem3,
            this.selectAllToolStripMenuItem,
            this.toolStripMenuItem4,
            this.findAndReplaceToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.CutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.CopyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.PasteToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(161, 6);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.selectAllToolStripMenuItem.Text = "Select All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.SelectAllToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(161, 6);
            // 
            // findAndReplaceToolStripMenuItem
            // 
            this.findAndReplaceToolStripMenuItem.Image = global::Calranex.Unity.Connection.PythonScriptingHost.Properties.Resources.binoculars_32;
            this.findAndReplaceToolStripMenuItem.Name = "findAndReplaceToolStripMenuItem";
            this.findAndReplaceToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.findAndReplaceToolStripMenuItem.Text = "Find and Replace";
            this.findAndReplaceToolStripMenuItem.Click += new System.EventHandler(this.FindAndReplaceToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scheduleScriptsToRunToolStripMenuItem,
            this.debugModeToolStripMenuItem});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.optionsToolStripMenuItem.Text = "Options";
            // 
            // scheduleScriptsToRunToolStripMenuItem
            // 
            this.scheduleScriptsToRunToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scheduleScriptToolStripMenuItem,
            this.configureEmailNotificaitonsToolStripMenuItem});
            this.scheduleScriptsToRunToolStripMenuItem.Name = "scheduleScriptsToRunToolStripMenuItem";
            this.scheduleScriptsToRunToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this.scheduleScriptsToRunToolStripMenuItem.Text = "Schedule Scripts to Run";
            // 
            // scheduleScriptToolStripMenuItem
            // 
            this.scheduleScriptToolStripMenuItem.Name = "scheduleScriptToolStripMenuItem";
            this.scheduleScriptToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.scheduleScriptToolStripMenuItem.Text = "Schedule Script";
            this.scheduleScriptToolStripMenuItem.Click += new System.EventHandler(this.ScheduleScriptToolStripMenuItem_Click);
            // 
            // configureEmailNotificaitonsToolStripMenuItem
            // 
            this.configureEmailNotificaitonsToolStripMenuItem.Name = "configureEmailNotificaitonsToolStripMenuItem";
            this.configureEmailNotificaitonsToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
            this.configureEmailNotificaitonsToolStripMenuItem.Text = "Configure Email Notificaitons";
            this.configureEmailNotificaitonsToolStripMenuItem.Click += new System.EventHandler(this.ConfigureEmailNotificaitonsToolStripMenuItem_Click);
            // 
            // debugModeToolStripMenuItem
            // 
            this.debugModeToolStripMenuItem.Name = "debugModeToolStripMenuItem";
            this.debugModeToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this.debugModeToolStripMenuItem.Text = "Debug Mode";
            this.debugModeToolStripMenuItem.Click += new System.EventHandler(this.DebugModeToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem1,
            this.aboutToolStripMenuItem,
            this.toolStripMenuItem2,
            this.checkForUpdatedVersionToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            this.helpToolStripMenuItem1.Size = new System.Drawing.Size(215, 22);
            this.helpToolStripMenuItem1.Text = "Help";
            this.helpToolStripMenuItem1.Click += new System.EventHandler(this.HelpToolStripMenuItem1_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(212, 6);
            // 
            // checkForUpdatedVersionToolStripMenuItem
            // 
            this.checkForUpdatedVersionToolStripMenuItem.Name = "checkForUpdatedVersionToolStripMenuItem";
            this.checkForUpdatedVersionToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.checkForUpdatedVersionToolStripMenuItem.Text = "Check for Updated Version";
            this.checkForUpdatedVersionToolStripMenuItem.Click += new System.EventHandler(this.CheckForUpdatedVersionToolStripMenuItem_Click);
            // 
            // FrmPythonEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1124, 608);
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FrmPythonEditor";
            this.Text = "Python Scripting Host";
            this.Activated += new System.EventHandler(this.FrmPythonEditor_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmPythonEditor_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmPythonEditor_FormClosed);
            this.Load += new System.EventHandler(this.FrmPythonEditor_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmPythonEditor_KeyUp);
            this.panelScintilla.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scintillaCode)).EndInit();
            this.splitContainerTop.Panel1.ResumeLayout(false);
            this.splitContainerTop.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTop)).EndInit();
            this.splitContainerTop.ResumeLayout(false);
            this.splitContainerBottom.Panel1.ResumeLayout(false);
            this.splitContainerBottom.Panel1.PerformLayout();
            this.splitContainerBottom.Panel2.ResumeLayout(false);
            this.splitContainerBottom.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerBottom)).EndInit();
            this.splitContainerBottom.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
