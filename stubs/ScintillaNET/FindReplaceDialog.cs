// Stand-in for the ScintillaNET editor control (written from the calls of FrmPythonEditor, on a
// Windows Forms RichTextBox): the find and replace dialog.
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ScintillaNET
{
    public class FindReplaceDialog : Form
    {
        public FindReplaceDialog()
        {
            InitializeComponent();
        }

        // The editor searched and changed.
        public Scintilla Scintilla { get; set; }

        #region Private functions...

        private StringComparison Comparison => checkMatchCase.Checked ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;

        // Selects the next match after the selection, wrapping round to the top.
        private void ButtonFindNext_Click(object sender, EventArgs e)
        {
            string sText = Scintilla.Text;
            if (textFind.Text.Length == 0)
                return;

            int iFound = sText.IndexOf(textFind.Text, Scintilla.Selection.Start + Scintilla.Selection.Length, Comparison);
            if (iFound < 0)
                iFound = sText.IndexOf(textFind.Text, Comparison);
            if (iFound < 0)
                return;

            Scintilla.Selection.Start = iFound;
            Scintilla.Selection.Length = textFind.Text.Length;
        }

        // A selection that is a match is replaced, then the next match is selected.
        private void ButtonReplace_Click(object sender, EventArgs e)
        {
            int iStart = Scintilla.Selection.Start;
            if (textFind.Text.Length > 0 && string.Equals(Scintilla.Selection.Text, textFind.Text, Comparison))
                Scintilla.CurrentPos = iStart + Scintilla.Edit(iStart, Scintilla.Selection.Length, textReplace.Text);

            ButtonFindNext_Click(sender, e);
        }

        // Every match at once, as one undo step.
        private void ButtonReplaceAll_Click(object sender, EventArgs e)
        {
            if (textFind.Text.Length == 0)
                return;

            string sNew = Regex.Replace(Scintilla.Text, Regex.Escape(textFind.Text), textReplace.Text.Replace("$", "$$"),
                checkMatchCase.Checked ? RegexOptions.None : RegexOptions.IgnoreCase);
            Scintilla.RedoStack.Clear();
            Scintilla.ApplyText(sNew, Scintilla.UndoStack, true, Scintilla.CurrentPos);
        }

        #endregion


        #region Windows Form Designer generated code

        private TextBox textFind;
        private TextBox textReplace;
        private CheckBox checkMatchCase;

        private void InitializeComponent()
        {
            this.textFind = new TextBox { Name = "textFind", Location = new Point(92, 8), Width = 200 };
            this.textReplace = new TextBox { Name = "textReplace", Location = new Point(92, 36), Width = 200 };
            this.checkMatchCase = new CheckBox { Name = "checkMatchCase", Location = new Point(92, 62), Text = "Match case" };
            var buttonFindNext = new Button { Name = "buttonFindNext", Location = new Point(300, 6), Width = 90, Text = "Find Next" };
            var buttonReplace = new Button { Name = "buttonReplace", Location = new Point(300, 34), Width = 90, Text = "Replace" };
            var buttonReplaceAll = new Button { Name = "buttonReplaceAll", Location = new Point(300, 62), Width = 90, Text = "Replace All" };
            buttonFindNext.Click += new EventHandler(this.ButtonFindNext_Click);
            buttonReplace.Click += new EventHandler(this.ButtonReplace_Click);
            buttonReplaceAll.Click += new EventHandler(this.ButtonReplaceAll_Click);
            //
            // FindReplaceDialog
            //
            this.AcceptButton = buttonFindNext;
            this.ClientSize = new Size(398, 94);
            this.Controls.AddRange(new Control[] {
                new Label { Location = new Point(8, 11), Text = "Find what:" }, this.textFind,
                new Label { Location = new Point(8, 39), Text = "Replace with:" }, this.textReplace,
                this.checkMatchCase, buttonFindNext, buttonReplace, buttonReplaceAll });
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FindReplaceDialog";
            this.ShowInTaskbar = false;
            this.Text = "Find and Replace";
            this.TopMost = true;
        }

        #endregion
    }
}
