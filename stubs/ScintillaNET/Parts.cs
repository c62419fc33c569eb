// Stand-in for the ScintillaNET editor control (written from the calls of FrmPythonEditor, on a
// Windows Forms RichTextBox): the parts the control hands out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ScintillaNET
{
    #region Held values...

    public enum Lexer { Null, Python }
    public enum MarkerSymbol { Circle, RoundRectangle, Underline }
    public enum SmartIndent { None, Simple }

    public class ConfigurationManager { public string Language { get; set; } }

    public class Indentation
    {
        public SmartIndent SmartIndentType { get; set; }
        public bool TabIndents { get; set; }
        public int TabWidth { get; set; } = 4;
        public bool UseTabs { get; set; }
    }

    public class Lexing
    {
        public Lexer Lexer { get; set; }
        public string LexerName { get; set; }
        public string[] Keywords { get; } = new string[9];
        public string LineCommentPrefix { get; set; }
        public string StreamCommentPrefix { get; set; }
        public string StreamCommentSufix { get; set; }
        public Dictionary<string, int> StyleNameMap { get; } = new Dictionary<string, int>
        {
            ["DEFAULT"] = 0, ["DOCUMENT_DEFAULT"] = 1, ["IDENTIFIER"] = 2, ["OPERATOR"] = 3, ["STRING"] = 4, ["WORD"] = 5, ["WORD2"] = 6
        };
    }

    public class Style
    {
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
    }

    public class StyleCollection
    {
        private readonly Dictionary<int, Style> _dStyles = new Dictionary<int, Style>();

        public Style this[int pIndex] => _dStyles.ContainsKey(pIndex) ? _dStyles[pIndex] : (_dStyles[pIndex] = new Style());

        public Style Default => this[-1];
        public Style LineNumber => this[-2];
        public Style BraceLight => this[-3];
        public Style BraceBad => this[-4];
        public void ResetDefault() => _dStyles.Clear();
    }

    public class Margin
    {
        public int Width { get; set; }
        public bool IsClickable { get; set; }
        public int AutoToggleMarkerNumber { get; set; }
    }

    public class MarginCollection
    {
        private readonly Margin[] _aMargins = { new Margin(), new Margin(), new Margin() };
        public Margin this[int pIndex] => _aMargins[pIndex];
        public Margin Margin1 => _aMargins[1];
    }

    #endregion


    #region Markers and lines...

    public class Marker
    {
        private readonly Scintilla _Owner;
        private Color _oBackColor = Color.Blue;

        internal Marker(Scintilla pOwner) { _Owner = pOwner; }

        public MarkerSymbol Symbol { get; set; }

        // Marked lines take it as text colour.
        public Color BackColor
        {
            get { return _oBackColor; }
            set { _oBackColor = value; _Owner.PaintMarkers(); }
        }
    }

    public class MarkerInstance
    {
        internal MarkerInstance(Marker pMarker) { Marker = pMarker; }
        public Marker Marker { get; }
    }

    // A line by number; a number before 0 or past the end takes no markers.
    public class Line
    {
        private readonly Scintilla _Owner;

        internal Line(Scintilla pOwner, int pNumber) { _Owner = pOwner; Number = pNumber; }

        public int Number { get; }
        public int StartPosition => _Owner.LineStart(Number);
        private int Length => Text.TrimEnd('\n').Length;

        // Get includes the line's "\n"; set replaces the text before it.
        public string Text
        {
            get { return _Owner.Text.Substring(StartPosition, _Owner.LineStart(Number + 1) - StartPosition); }
            set { _Owner.Edit(StartPosition, Length, value); }
        }

        // Leading columns, a tab counting TabWidth.
        public int Indentation => Text.Substring(0, Text.Length - Text.TrimStart(' ', '\t').Length)
            .Replace("\t", new string(' ', _Owner.Indentation.TabWidth)).Length;

        // Puts the caret at the line's start and scrolls to it.
        public void EnsureVisible()
        {
            _Owner.CurrentPos = StartPosition;
            _Owner.Box.ScrollToCaret();
        }

        public void Select() => _Owner.Box.Select(StartPosition, Length);

        public MarkerInstance AddMarker(int pMarker)
        {
            if (Number >= 0 && Number < _Owner.Lines.Count)
                SetMask(_Owner.NativeInterface.MarkerGet(Number) | (1 << pMarker));
            return new MarkerInstance(_Owner.GetMarker(pMarker));
        }

        public void DeleteMarker(int pMarker)
        {
            if (_Owner.Markers.ContainsKey(Number))
                SetMask(_Owner.Markers[Number] & ~(1 << pMarker));
        }

        private void SetMask(int pMask)
        {
            _Owner.Markers.Remove(Number);
            if (pMask != 0)
                _Owner.Markers[Number] = pMask;
            _Owner.PaintMarkers();
        }
    }

    public class LineCollection : IEnumerable<Line>
    {
        private readonly Scintilla _Owner;

        internal LineCollection(Scintilla pOwner) { _Owner = pOwner; }

        public Line this[int pNumber] => new Line(_Owner, pNumber);

        // Text ending in "\n" has an empty last line.
        public int Count => Scintilla.CountLf(_Owner.Text, _Owner.Text.Length) + 1;

        public Line FromPosition(int pPosition) => this[Scintilla.CountLf(_Owner.Text, Math.Min(pPosition, _Owner.Text.Length))];

        public IEnumerator<Line> GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
                yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    #endregion


    #region Parts working on the editor...

    public class NativeInterface
    {
        private readonly Scintilla _Owner;

        internal NativeInterface(Scintilla pOwner) { _Owner = pOwner; }

        public void ClearAll() => _Owner.Edit(0, _Owner.Text.Length, "");
        public void EmptyUndoBuffer() { _Owner.UndoStack.Clear(); _Owner.RedoStack.Clear(); }
        public void Undo() => _Owner.Revert(false);
        public void Redo() => _Owner.Revert(true);
        public void SetTabWidth(int pWidth) => _Owner.Indentation.TabWidth = pWidth;
        public void MarkerDefine(int pMarker, int pSymbol) => _Owner.GetMarker(pMarker).Symbol = (MarkerSymbol)pSymbol;
        public void StyleResetDefault() { }

        public int MarkerGet(int pLine) => _Owner.Markers.ContainsKey(pLine) ? _Owner.Markers[pLine] : 0;

        // First line from pLine on (pStep 1) or back (-1) with a marker in pMask, or -1.
        private int FindMarker(int pLine, uint pMask, int pStep)
        {
            int iCount = _Owner.Lines.Count;
            for (int i = pLine; i >= 0 && i < iCount; i += pStep)
                if (((uint)MarkerGet(i) & pMask) != 0)
                    return i;
            return -1;
        }

        public int MarkerNext(int pLine, uint pMask) => FindMarker(Math.Max(pLine, 0), pMask, 1);
        public int MarkerPrevious(int pLine, uint pMask) => FindMarker(Math.Min(pLine, _Owner.Lines.Count - 1), pMask, -1);

        // Replaces the line's leading blanks with pColumns spaces.
        public void SetLineIndentation(int pLine, int pColumns)
        {
            var oLine = _Owner.Lines[pLine];
            string sText = oLine.Text;
            int iBlanks = sText.Length - sText.TrimStart(' ', '\t').Length;
            _Owner.Edit(oLine.StartPosition, iBlanks, new string(' ', Math.Max(0, pColumns)));
        }
    }

    public class UndoRedo
    {
        private readonly Scintilla _Owner;

        internal UndoRedo(Scintilla pOwner) { _Owner = pOwner; }

        public bool CanUndo => _Owner.UndoStack.Count > 0;
        public bool CanRedo => _Owner.RedoStack.Count > 0;
    }

    public class Selection
    {
        private readonly Scintilla _Owner;

        internal Selection(Scintilla pOwner) { _Owner = pOwner; }

        public int Start
        {
            get { return _Owner.Box.SelectionStart; }
            set { _Owner.Box.Select(value, Length); }
        }

        // Mono's SelectionLength counts a "\n" inside the selection twice.
        public int Length
        {
            get { return _Owner.Box.SelectedText.Length; }
            set { _Owner.Box.Select(Start, value); }
        }

        public string Text => _Owner.Text.Substring(Start, Length);
        public void Clear() => _Owner.Edit(Start, Length, "");
    }

    public class CallTip
    {
        private static readonly ToolTip _oTip = new ToolTip();
        private readonly Scintilla _Owner;

        internal CallTip(Scintilla pOwner) { _Owner = pOwner; }

        public void Show(string pText) => _oTip.Show(pText, _Owner.Box, _Owner.CaretPoint(), 10000);
    }

    // A list at the caret: Enter or double-click inserts the word, Escape closes.
    // The list opens at the caret while the editor keeps the keys: typing narrows the choice, Enter or
    // Tab (or a double-click) puts the chosen word in place of what was typed, Escape or any other
    // character closes it.
    public class AutoComplete
    {
        private readonly Scintilla _Owner;
        private ListBox _lstWords;
        private int _iStartPos;

        internal AutoComplete(Scintilla pOwner) { _Owner = pOwner; }

        public bool IsCaseSensitive { get; set; }
        public string ListString { get; set; }
        public int MaxHeight { get; set; } = 8;

        internal bool IsActive => _lstWords != null && _lstWords.Visible;

        public void Show(string pList)
        {
            if (_lstWords == null)
            {
                _lstWords = new ListBox { Width = 260, ForeColor = SystemColors.WindowText, BackColor = SystemColors.Window };
                _lstWords.DoubleClick += (s, e) => Close(true);
                _lstWords.KeyDown += (s, e) => e.Handled = HandleKey(e.KeyCode);
                _Owner.Controls.Add(_lstWords);
            }

            ListString = pList;
            _iStartPos = _Owner.CurrentPos;
            _lstWords.Items.Clear();
            _lstWords.Items.AddRange(pList.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            _lstWords.Height = _lstWords.ItemHeight * Math.Min(_lstWords.Items.Count, MaxHeight) + 4;
            _lstWords.Location = _Owner.CaretPoint();
            _lstWords.SelectedIndex = 0;
            _lstWords.Show();
            _lstWords.BringToFront();
        }

        // Keys pressed while the list is open; true when the list used the key.
        internal bool HandleKey(Keys pKey)
        {
            if (pKey == Keys.Enter || pKey == Keys.Tab || pKey == Keys.Escape)
                Close(pKey != Keys.Escape);
            else if (pKey == Keys.Down || pKey == Keys.Up)
                _lstWords.SelectedIndex = Math.Max(0, Math.Min(_lstWords.Items.Count - 1, _lstWords.SelectedIndex + (pKey == Keys.Down ? 1 : -1)));
            else
                return false;

            return true;
        }

        // After a typed character: selects the first word starting with what was typed since Show.
        internal void Typed(char pChar)
        {
            string sTyped = _Owner.CurrentPos > _iStartPos ? _Owner.Text.Substring(_iStartPos, _Owner.CurrentPos - _iStartPos) : "";
            if (!Scintilla.IsWordChar(pChar))
            {
                _lstWords.Hide();
                return;
            }

            for (int i = 0; i < _lstWords.Items.Count; i++)
            {
                if (((string)_lstWords.Items[i]).StartsWith(sTyped, IsCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase))
                {
                    _lstWords.SelectedIndex = i;
                    return;
                }
            }
        }

        private void Close(bool pInsert)
        {
            int iPos = _Owner.CurrentPos;
            if (pInsert && _lstWords.SelectedItem != null && iPos >= _iStartPos)
                _Owner.CurrentPos = _iStartPos + _Owner.Edit(_iStartPos, iPos - _iStartPos, (string)_lstWords.SelectedItem);

            _lstWords.Hide();
            _Owner.Box.Focus();
        }
    }

    public class Printing
    {
        private readonly Scintilla _Owner;

        internal Printing(Scintilla pOwner) { _Owner = pOwner; }

        public void Print(bool pShowDialog)
        {
            var oDocument = new PrintDocument();
            if (pShowDialog && new PrintDialog { Document = oDocument }.ShowDialog() != DialogResult.OK)
                return;

            string sRest = _Owner.Text;
            oDocument.PrintPage += (s, e) =>
            {
                // Mono draws text in points whatever the PageUnit, so the page is laid out in points (the
                // margins come in hundredths of an inch). A line wider than the margins wraps; the rows that
                // fit whole print here, the rest on the next page.
                var oMargins = new RectangleF(e.MarginBounds.X * 0.72f, e.MarginBounds.Y * 0.72f, e.MarginBounds.Width * 0.72f, e.MarginBounds.Height * 0.72f);
                var oFormat = new StringFormat(StringFormatFlags.LineLimit);
                e.Graphics.PageUnit = GraphicsUnit.Point;
                e.Graphics.MeasureString(sRest, _Owner.Box.Font, oMargins.Size, oFormat, out int iChars, out _);
                e.Graphics.DrawString(sRest.Substring(0, iChars), _Owner.Box.Font, Brushes.Black, oMargins, oFormat);
                sRest = sRest.Substring(iChars);
                e.HasMorePages = iChars > 0 && sRest.Length > 0;
            };
            oDocument.Print();
        }
    }

    #endregion
}
