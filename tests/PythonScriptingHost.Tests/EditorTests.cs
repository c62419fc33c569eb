/*
 * Tests the Python editor form by loading a three-line script from a temp file and then calling
 * the form's private handlers and methods by name through the TestSupport reflection helpers. Each
 * test then checks the Scintilla text, the edited status label, the saved file or the saved
 * settings. Typing goes through the inner RichTextBox's OnKeyPress, so the editor's own key
 * handling runs. xUnit makes a new instance for every test, so each test gets its own form and
 * script file, and Dispose closes the form and deletes the file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Calranex.Unity.Connection.PythonScriptingHost;
using Calranex.Utility;
using ScintillaNET;
using Xunit;

namespace PythonScriptingHost.Tests
{
    /// <summary>
    /// What the editor does, each through the form's own handlers on a form loaded with a script.
    /// </summary>
    public class EditorTests : IDisposable
    {
        private readonly FrmPythonEditor _frmEditor = new FrmPythonEditor();
        private readonly Scintilla _Scintilla;
        /// <summary>
        /// The GUID in "N" form is 32 hex digits with no dashes, so every instance gets its own
        /// file name and tests cannot overwrite each other's script.
        /// </summary>
        private readonly string _sScriptPath = Path.Combine(Path.GetTempPath(), "EditorTest_" + Guid.NewGuid().ToString("N") + ".py");

        public EditorTests()
        {
            File.WriteAllText(_sScriptPath, "a = 1\nb = 2\nc = 3\n");
            // The editor control is read from the form's private field by name, so renaming that
            // field breaks every test here.
            _Scintilla = TestSupport.GetPrivate<Scintilla>(_frmEditor, "scintillaCode");
            // Every test starts from this loaded script, "a = 1\nb = 2\nc = 3\n", and from the
            // path it was loaded from.
            Call("LoadPythonScript", _sScriptPath);
        }

        public void Dispose()
        {
            _frmEditor.Dispose();
            File.Delete(_sScriptPath);
        }

        [Fact]
        public void SaveNewAndSettingsKeepTheScript()
        {
            Assert.Equal("", EditedLabel());
            Type("x");
            Assert.Equal("Edited*", EditedLabel());

            Click("SaveToolStripButton_Click");
            // The expected text has the x at position 0, which is where the caret sits after the
            // load.
            Assert.Equal("xa = 1\nb = 2\nc = 3\n", File.ReadAllText(_sScriptPath));
            Assert.Equal("", EditedLabel());

            // The next start loads the last script.
            Call("SaveSettings");
            using (var frmNext = new FrmPythonEditor())
            {
                // A second form reads back what SaveSettings wrote, which shows that the setting
                // outlives the form that saved it.
                TestSupport.CallPrivate(frmNext, "LoadSettings");
                Assert.Equal(_sScriptPath, TestSupport.GetPrivate<string>(frmNext, "_CurrentPythonScriptPath"));
            }

            Click("NewToolStripButton_Click");
            Assert.StartsWith("import clr", _Scintilla.Text);
            Assert.Equal("", TestSupport.GetPrivate<string>(_frmEditor, "_CurrentPythonScriptPath"));
            // New must also clear the undo history, so the template cannot be undone back into the
            // old script.
            Assert.False(_Scintilla.UndoRedo.CanUndo);
        }

        [Fact]
        public void LockedScriptAndMissingFolderLoseNothing()
        {
            // With popups suppressed, the failed save and load below only log, instead of blocking
            // on a message box.
            Logger.SuppressPopups = true;

            // With no script folder, a start without a script keeps the editor as it is.
            typeof(FrmPythonEditor).GetField("_PythonScriptFolder", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(_frmEditor, Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
            Call("LoadPythonScript", "");
            Assert.Equal("a = 1\nb = 2\nc = 3\n", _Scintilla.Text);

            Type("x");
            // FileShare.None locks the script file, so both the save's write and the load's read
            // fail while this stream is open.
            using (new FileStream(_sScriptPath, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                // A save that fails leaves the edits pending.
                Click("SaveToolStripButton_Click");
                Assert.Equal("Edited*", EditedLabel());

                // A script that can't be read is not taken as the one to save to.
                Call("LoadPythonScript", _sScriptPath);
                Assert.Equal("", TestSupport.GetPrivate<string>(_frmEditor, "_CurrentPythonScriptPath"));
            }

            Logger.SuppressPopups = false;
        }

        [Fact]
        public void UndoRedoKeysAndClipboard()
        {
            Type("x");
            // Ctrl+Z goes through the form's key-up handler, and the toolbar button does the redo.
            Call("FrmPythonEditor_KeyUp", _frmEditor, new KeyEventArgs(Keys.Control | Keys.Z));
            Assert.Equal("a = 1\nb = 2\nc = 3\n", _Scintilla.Text);
            Click("ToolStripButtonRedo_Click");
            Assert.Equal("xa = 1\nb = 2\nc = 3\n", _Scintilla.Text);

            Click("SelectAllToolStripMenuItem_Click");
            // Cut and paste go through the system clipboard, so the pasted text is whatever the
            // cut put there.
            Click("CutToolStripMenuItem_Click");
            Assert.Equal("", _Scintilla.Text);
            Click("PasteToolStripMenuItem_Click");
            Assert.Equal("xa = 1\nb = 2\nc = 3\n", _Scintilla.Text);
        }

        [Fact]
        public void BlockCommentAndIndentEveryLineOfTheSelection()
        {
            Click("SelectAllToolStripMenuItem_Click");
            Click("ToolStripButtonBlockComment_Click");
            Assert.Equal("#a = 1\n#b = 2\n#c = 3\n", _Scintilla.Text);
            Click("SelectAllToolStripMenuItem_Click");
            Click("ToolStripButtonBlockUncomment_Click");
            Assert.Equal("a = 1\nb = 2\nc = 3\n", _Scintilla.Text);

            Click("SelectAllToolStripMenuItem_Click");
            Click("ToolStripButtonBlockIndent_Click");
            Assert.Equal("    a = 1\n    b = 2\n    c = 3\n", _Scintilla.Text);

            // With no selection only the caret's line changes, and never below column 0.
            _Scintilla.Selection.Length = 0;
            _Scintilla.CurrentPos = 0;
            Click("ToolStripButtonBlockUnindent_Click");
            Click("ToolStripButtonBlockUnindent_Click");
            Click("ToolStripButtonBlockComment_Click");
            Assert.Equal("#a = 1\n    b = 2\n    c = 3\n", _Scintilla.Text);
        }

        [Fact]
        public void BookmarksToggleMoveAndClear()
        {
            _Scintilla.CurrentPos = 0;
            Click("ToolStripButtonBookMarkToggle_Click");
            _Scintilla.CurrentPos = _Scintilla.Lines[2].StartPosition;
            Click("ToolStripButtonBookMarkToggle_Click");
            _Scintilla.CurrentPos = _Scintilla.Lines[1].StartPosition;
            Click("ToolStripButtonBookMarkToggle_Click");
            Click("ToolStripButtonBookMarkToggle_Click");

            _Scintilla.CurrentPos = 0;
            Click("ToolStripButtonBookmarkNext_Click");
            Assert.Equal(2, _Scintilla.Lines.FromPosition(_Scintilla.CurrentPos).Number);
            Click("ToolStripButtonBookmarkPrevious_Click");
            Assert.Equal(0, _Scintilla.Lines.FromPosition(_Scintilla.CurrentPos).Number);

            _frmEditor.ClearAllBookmarks();
            // MarkerNext returns -1 when no line from 0 on has marker 0 (mask 1) set.
            Assert.Equal(-1, _Scintilla.NativeInterface.MarkerNext(0, 1u));
        }

        [Fact]
        public void FindAndReplaceAll()
        {
            Click("FindAndReplaceToolStripMenuItem_Click");
            // The dialog is shown without blocking, so it is found among the open forms; Single
            // fails unless exactly one is open.
            var frmFind = Application.OpenForms.OfType<FindReplaceDialog>().Single();

            // Find searches child controls recursively by name, so these lines depend on the
            // dialog's control names.
            frmFind.Controls.Find("textFind", true)[0].Text = " = ";
            frmFind.Controls.Find("textReplace", true)[0].Text = "=";
            ((Button)frmFind.Controls.Find("buttonReplaceAll", true)[0]).PerformClick();
            frmFind.Close();

            Assert.Equal("a=1\nb=2\nc=3\n", _Scintilla.Text);
        }

        [Fact]
        public void AutocompleteListsAndCallTipBrackets()
        {
            _Scintilla.CurrentPos = _Scintilla.Text.Length;
            // Typing "Helpers." with the caret at the end opens the word list, which is a ListBox
            // added to the editor control.
            Type("Helpers.");
            var lstWords = _Scintilla.Controls.OfType<ListBox>().Single();
            Assert.Contains("ExecuteProc_NoRet", lstWords.Items.Cast<string>());

            lstWords.SelectedItem = "Pause";
            // Enter is sent straight to the list's OnKeyDown to accept the selected word.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lstWords, new object[] { new KeyEventArgs(Keys.Enter) });
            Type("(");
            Assert.EndsWith("Helpers.Pause()", _Scintilla.Text);
            // Typing "(" after the word gives "()" with the caret between the brackets, so the
            // caret is one short of the text's length.
            Assert.Equal(_Scintilla.Text.Length - 1, _Scintilla.CurrentPos);

            // The newline ends the call, and "ProcDataType." opens the list again with that type's
            // members.
            Type(")\nProcDataType.");
            Assert.Contains("VarChar", lstWords.Items.Cast<string>());
        }

        private string EditedLabel()
        {
            return TestSupport.GetPrivate<ToolStripStatusLabel>(_frmEditor, "toolStripStatusLabelEdited").Text;
        }

        private void Call(string pMethodName, params object[] pArguments)
        {
            TestSupport.CallPrivate(_frmEditor, pMethodName, pArguments);
        }

        private void Click(string pHandlerName)
        {
            // The handlers take (object, EventArgs), so the form is passed as sender with empty
            // arguments.
            Call(pHandlerName, _frmEditor, EventArgs.Empty);
        }

        // Types through the editor's own key handling, as a keyboard does.
        private void Type(string pText)
        {
            var oOnKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (var cChar in pText)
            {
                // The editor's single RichTextBox child gets each char as a key press, one call
                // per char.
                oOnKeyPress.Invoke(_Scintilla.Controls.OfType<RichTextBox>().Single(), new object[] { new KeyPressEventArgs(cChar) });
            }
        }
    }
}
