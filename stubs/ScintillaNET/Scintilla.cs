// Stand-in for the ScintillaNET editor control (written from the calls of FrmPythonEditor, on a
// Windows Forms RichTextBox).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Snapshot = System.Tuple<string, int>;

namespace ScintillaNET
{
    /// <summary>
    /// Imitates the ScintillaNET editor control on a docked RichTextBox, with a string that mirrors
    /// the box's text. Edits from the Text property, InsertText, typing, Ctrl+V and the box's own
    /// changes all pass through one change routine. That routine pushes the earlier text and a
    /// position onto the undo or redo stack, moves the line markers, and raises the delete and
    /// insert events. Undo and redo replace only the part of the text that differs between the two
    /// versions.
    /// </summary>
    public class CharAddedEventArgs : EventArgs
    {
        public CharAddedEventArgs(char pCh) { Ch = pCh; }
        public char Ch { get; }
    }

    public class TextModifiedEventArgs : EventArgs { }

    // Every "\r\n" or "\r" given (Text, InsertText, Enter, paste) is kept as "\n": Text has "\n"
    // line ends, one position each. Change keeps the undo history, moves markers, raises events.
    public class Scintilla : Control, ISupportInitialize
    {
        #region Class variables...

        internal readonly RichTextBox Box = new RichTextBox { Dock = DockStyle.Fill, WordWrap = false, HideSelection = false, AcceptsTab = true, Font = new Font(FontFamily.GenericMonospace, 10) };
        private string _sText = "";
        private bool _bBusy;
        internal readonly Stack<Snapshot> UndoStack = new Stack<Snapshot>();
        internal readonly Stack<Snapshot> RedoStack = new Stack<Snapshot>();
        // Line number -> marker bit mask.
        internal Dictionary<int, int> Markers = new Dictionary<int, int>();
        private readonly Marker[] _aMarkers = new Marker[32];

        #endregion

        public Scintilla()
        {
            Box.KeyPress += Box_KeyPress;
            Box.TextChanged += Box_TextChanged;
            Box.KeyDown += Box_KeyDown;
            Controls.Add(Box);
            AutoComplete = new AutoComplete(this);
        }

        #region Public properties and methods...

        public event EventHandler<CharAddedEventArgs> CharAdded;
        public event EventHandler<TextModifiedEventArgs> TextInserted;
        public event EventHandler<TextModifiedEventArgs> TextDeleted;

        public AutoComplete AutoComplete { get; }
        public CallTip CallTip => new CallTip(this);
        public ConfigurationManager ConfigurationManager { get; } = new ConfigurationManager();
        public Indentation Indentation { get; } = new Indentation();
        public Lexing Lexing { get; } = new Lexing();
        public LineCollection Lines => new LineCollection(this);
        public MarginCollection Margins { get; } = new MarginCollection();
        public NativeInterface NativeInterface => new NativeInterface(this);
        public Printing Printing => new Printing(this);
        public Selection Selection => new Selection(this);
        public StyleCollection Styles { get; } = new StyleCollection();
        public UndoRedo UndoRedo => new UndoRedo(this);
        public bool IsBraceMatching { get; set; }
        public bool MatchBraces { get; set; }

        public override string Text
        {
            get { return _sText; }
            set
            {
                Edit(0, _sText.Length, value);
                CurrentPos = 0;
            }
        }

        // The caret; setting it clears the selection.
        public int CurrentPos
        {
            get { return Box.SelectionStart; }
            set { Box.Select(Math.Max(0, Math.Min(value, _sText.Length)), 0); }
        }

        // The caret stays put unless the text goes in before it.
        public void InsertText(int pPosition, string pText) => Edit(pPosition, 0, pText);

        // The run of letters, digits and '_' touching pPosition on either side.
        public string GetWordFromPosition(int pPosition)
        {
            int iStart = pPosition;
            int iEnd = pPosition;

            while (iStart > 0 && IsWordChar(_sText[iStart - 1]))
                iStart--;
            while (iEnd < _sText.Length && IsWordChar(_sText[iEnd]))
                iEnd++;

            return _sText.Substring(iStart, iEnd - iStart);
        }

        // True when a '#' outside quotes is at or before pPosition on its line.
        public bool PositionIsOnComment(int pPosition)
        {
            char cQuote = '\0';

            for (int i = LineStart(CountLf(_sText, pPosition)); i <= pPosition && i < _sText.Length; i++)
            {
                char c = _sText[i];
                if (cQuote != '\0')
                    cQuote = c == cQuote ? '\0' : cQuote;
                else if (c == '\'' || c == '"')
                    cQuote = c;
                else if (c == '#')
                    return true;
            }

            return false;
        }

        public void BeginInit() { }
        public void EndInit() { }

        #endregion


        #region Internal functions...

        // One undo step; a caret after the range moves with the text. Returns the length put in.
        internal int Edit(int pStart, int pLength, string pText)
        {
            // Unlike this stub, Scintilla keeps the line ends passed to Text and InsertText as
            // they are.
            pText = pText.Replace("\r\n", "\n").Replace('\r', '\n');
            pStart = Math.Max(0, Math.Min(pStart, _sText.Length));
            pLength = Math.Max(0, Math.Min(pLength, _sText.Length - pStart));

            int iCaret = CurrentPos;
            if (iCaret > pStart)
                iCaret = Math.Max(pStart, iCaret + pText.Length - pLength);

            RedoStack.Clear();
            Change(pStart, pLength, pText, UndoStack, true, iCaret);
            return pText.Length;
        }

        // Undo (pRedo false) or redo the last change.
        internal void Revert(bool pRedo)
        {
            var stFrom = pRedo ? RedoStack : UndoStack;
            if (stFrom.Count == 0)
                return;

            var oSnapshot = stFrom.Pop();
            ApplyText(oSnapshot.Item1, pRedo ? UndoStack : RedoStack, true, oSnapshot.Item2);
        }

        // Changes only the part of the text that differs from pNew.
        internal void ApplyText(string pNew, Stack<Snapshot> pHistory, bool pApply, int pCaret)
        {
            int iMax = Math.Min(_sText.Length, pNew.Length);
            int iHead = 0;
            int iTail = 0;

            while (iHead < iMax && _sText[iHead] == pNew[iHead])
                iHead++;
            while (iTail < iMax - iHead && _sText[_sText.Length - 1 - iTail] == pNew[pNew.Length - 1 - iTail])
                iTail++;

            Change(iHead, _sText.Length - iHead - iTail, pNew.Substring(iHead, pNew.Length - iHead - iTail), pHistory, pApply, pCaret);
        }

        internal Marker GetMarker(int pNumber) => _aMarkers[pNumber] ?? (_aMarkers[pNumber] = new Marker(this));

        internal int LineStart(int pLine)
        {
            int iPos = 0;
            for (int i = 0; i < pLine && iPos < _sText.Length; i++)
            {
                int iLf = _sText.IndexOf('\n', iPos);
                iPos = iLf < 0 ? _sText.Length : iLf + 1;
            }
            return iPos;
        }

        internal static int CountLf(string pText, int pLength)
        {
            int iCount = 0;
            for (int i = 0; i < pLength; i++)
                if (pText[i] == '\n')
                    iCount++;
            return iCount;
        }

        internal Point CaretPoint() => Box.GetPositionFromCharIndex(CurrentPos) + new Size(0, Box.Font.Height);

        // A marked line takes its top marker's colour.
        internal void PaintMarkers()
        {
            _bBusy = true;
            int iStart = Box.SelectionStart;
            int iLength = Selection.Length;

            Box.Select(0, Box.TextLength);
            Box.SelectionBackColor = Box.BackColor;
            Box.SelectionColor = Box.ForeColor;
            foreach (var oPair in Markers)
            {
                int iMarker = 31;
                while ((oPair.Value & (1 << iMarker)) == 0)
                    iMarker--;

                Lines[oPair.Key].Select();
                Box.SelectionColor = GetMarker(iMarker).BackColor;
                Box.SelectionBackColor = ControlPaint.LightLight(Box.SelectionColor);
            }

            Box.Select(iStart, iLength);
            _bBusy = false;
        }

        #endregion


        #region Private functions...

        internal static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_';

        private void Change(int pStart, int pLength, string pText, Stack<Snapshot> pHistory, bool pApply, int pCaret)
        {
            if (pLength == 0 && pText.Length == 0)
                return;

            string sOld = _sText;
            pHistory.Push(Tuple.Create(sOld, pStart + pLength));
            if (pApply)
            {
                _bBusy = true;
                Box.Select(pStart, pLength);
                Box.SelectedText = pText;
                _bBusy = false;
            }
            _sText = Box.Text;

            // Markers below the change follow their lines; those on removed lines go.
            int iLine = CountLf(sOld, pStart);
            int iGone = CountLf(sOld, pStart + pLength) - iLine;
            int iAdded = CountLf(pText, pText.Length);
            if (iGone + iAdded > 0)
            {
                var dMoved = new Dictionary<int, int>();
                foreach (var oPair in Markers)
                {
                    if (oPair.Key <= iLine || oPair.Key > iLine + iGone)
                        dMoved[oPair.Key <= iLine ? oPair.Key : oPair.Key + iAdded - iGone] = oPair.Value;
                }
                Markers = dMoved;
                PaintMarkers();
            }

            if (pCaret >= 0)
                CurrentPos = pCaret;
            if (pLength > 0)
                TextDeleted?.Invoke(this, new TextModifiedEventArgs());
            if (pText.Length > 0)
                TextInserted?.Invoke(this, new TextModifiedEventArgs());
        }

        // Edits the box made itself (Backspace, Delete, cut).
        private void Box_TextChanged(object sender, EventArgs e)
        {
            if (_bBusy)
                return;
            RedoStack.Clear();
            ApplyText(Box.Text, UndoStack, false, -1);
        }

        // Typing: TextInserted, then CharAdded with the caret after the char; Tab gives spaces.
        private void Box_KeyPress(object sender, KeyPressEventArgs e)
        {
            char c = e.KeyChar == '\r' ? '\n' : e.KeyChar;
            if ((c < ' ' && c != '\n' && c != '\t') || c == (char)127)
                return;

            e.Handled = true;
            int iStart = Box.SelectionStart;
            CurrentPos = iStart + Edit(iStart, Selection.Length, c == '\t' ? new string(' ', Indentation.TabWidth) : c.ToString());
            if (AutoComplete.IsActive)
                AutoComplete.Typed(c);
            CharAdded?.Invoke(this, new CharAddedEventArgs(c));
        }

        // An open autocomplete list takes its keys first. Ctrl+V goes through the control's own history;
        // Ctrl+Z and Ctrl+Y only keep the box's own undo from running: the form's key-up takes the step.
        private void Box_KeyDown(object sender, KeyEventArgs e)
        {
            if (AutoComplete.IsActive && AutoComplete.HandleKey(e.KeyCode))
            {
                e.Handled = e.SuppressKeyPress = true;
                return;
            }

            e.Handled = e.Control && (e.KeyCode == Keys.Z || e.KeyCode == Keys.Y || e.KeyCode == Keys.V);
            if (e.Handled && e.KeyCode == Keys.V)
                CurrentPos = Box.SelectionStart + Edit(Box.SelectionStart, Selection.Length, Clipboard.GetText());
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Box.Focus();
        }

        #endregion
    }
}
