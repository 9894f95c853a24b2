// Stand-in for ScintillaNET 2: a plain WinForms control holding the document text, its styles,
// caret, selection, settings and undo history; it draws nothing of its own.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ScintillaNet
{
    public enum SmartIndent { None, CPP, CPP2, Simple }
    public enum FoldMarkerScheme { PlusMinus, BoxPlusMinus, CirclePlusMinus, Arrow, Custom }
    public enum MarginType { Symbol, Number, Back, Fore, Text, RText }
    public enum WhitespaceMode { Invisible, VisibleAlways, VisibleAfterIndent }
    public enum LineWrappingMode { None, Word, Char }
    public enum MarkerSymbol { Circle, RoundRectangle, Arrow, SmallRectangle, ShortArrow, Empty, ArrowDown, Minus, Plus, Background }
    public enum BindableCommand { FindForward, FindBackward, FindSelectedForward, FindSelectedBackward, FindIncrementalForward, FindIncrementalBackward }

    public class Scintilla : Control
    {
        internal readonly List<byte> CharStyles = new List<byte>();
        internal readonly Dictionary<int, LineState> LineStates = new Dictionary<int, LineState>();
        internal readonly List<MarkerInstance> MarkerInstances = new List<MarkerInstance>();
        internal readonly List<(int Start, int End, int Indicator)> Indicators = new List<(int, int, int)>();
        private bool modified;
        private int caret;

        public Scintilla()
        {
            Lines = new LineCollection(this);
            Caret = new CaretInfo(this);
            Selection = new Selection(this);
            UndoRedo = new UndoRedo(this);
            Markers = new MarkerCollection(this);
            Clipboard = new ClipboardAccess(this);
            NativeInterface = new NativeInterface(this);
        }

        public event EventHandler ModifiedChanged;
        public event EventHandler<NativeScintillaEventArgs> DocumentChange;
        public event EventHandler SelectionChanged;
        public event Action<bool> FocusChanged;
        public event EventHandler<TextModifiedEventArgs> TextInserted;
        public event EventHandler<TextModifiedEventArgs> TextDeleted;
        public event EventHandler<TextModifiedEventArgs> BeforeTextDelete;
        public event EventHandler<StyleNeededEventArgs> StyleNeeded;
        public event EventHandler<MarginClickEventArgs> MarginClick;

        public Encoding Encoding { get; set; } = Encoding.Default;
        public NativeInterface NativeInterface { get; }
        public LineCollection Lines { get; }
        public MarkerCollection Markers { get; }
        public CaretInfo Caret { get; }
        public Selection Selection { get; }
        public UndoRedo UndoRedo { get; }
        public ClipboardAccess Clipboard { get; }
        public Scrolling Scrolling { get; } = new Scrolling();
        public Indentation Indentation { get; } = new Indentation();
        public Folding Folding { get; } = new Folding();
        public MarginCollection Margins { get; } = new MarginCollection();
        public AutoComplete AutoComplete { get; } = new AutoComplete();
        public StyleCollection Styles { get; } = new StyleCollection();
        public Commands Commands { get; } = new Commands();
        public ConfigurationManager ConfigurationManager { get; } = new ConfigurationManager();
        public Lexing Lexing { get; } = new Lexing();
        public LineWrapping LineWrapping { get; } = new LineWrapping();
        public Whitespace Whitespace { get; } = new Whitespace();
        public EndOfLine EndOfLine { get; } = new EndOfLine();
        public Printing Printing { get; } = new Printing();
        public Find.FindReplace FindReplace { get; set; }
        public bool IsReadOnly { get; set; }
        public bool OverType { get; set; }

        /// <summary>Added to line indexes where line numbers are shown.</summary>
        public int LineNumberDisplayOffset { get; set; }

        public bool Modified
        {
            get => modified;
            set
            {
                if (modified == value)
                    return;
                modified = value;
                ModifiedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int TextLength => Text.Length;

        public int CurrentPos
        {
            get => caret;
            set
            {
                caret = Math.Max(0, Math.Min(value, TextLength));
                Selection.Set(caret, caret);
            }
        }

        /// <summary>Setting the whole text resets styles and fold state and counts as a change.</summary>
        public override string Text
        {
            get => base.Text;
            set
            {
                var old = base.Text;
                if (old.Length > 0)
                    BeforeTextDelete?.Invoke(this, new TextModifiedEventArgs(0, old.Length, old));
                base.Text = value ?? "";
                CharStyles.Clear();
                CharStyles.AddRange(new byte[base.Text.Length]);
                LineStates.Clear();
                Indicators.Clear();
                foreach (var marker in MarkerInstances.ToList())
                    marker.Delete();
                caret = Math.Min(caret, base.Text.Length);
                Selection.Set(caret, caret);
                if (old.Length > 0)
                    TextDeleted?.Invoke(this, new TextModifiedEventArgs(0, old.Length, old));
                if (base.Text.Length > 0)
                    TextInserted?.Invoke(this, new TextModifiedEventArgs(0, base.Text.Length, base.Text));
                Changed();
            }
        }

        public void InsertText(int position, string text)
        {
            if (IsReadOnly || string.IsNullOrEmpty(text))
                return;
            position = Math.Max(0, Math.Min(position, TextLength));
            UndoRedo.Record(position, "", text);
            base.Text = base.Text.Insert(position, text);
            CharStyles.InsertRange(position, new byte[text.Length]);
            MarkerInstances.ForEach(m => m.Moved(position, 0, text.Length));
            TextInserted?.Invoke(this, new TextModifiedEventArgs(position, text.Length, text));
            Changed();
        }

        public void InsertText(string text) => InsertText(CurrentPos, text);

        internal void Replace(int start, int end, string text)
        {
            if (IsReadOnly)
                return;
            var removed = base.Text.Substring(start, end - start);
            UndoRedo.Record(start, removed, text);
            if (removed.Length > 0)
            {
                BeforeTextDelete?.Invoke(this, new TextModifiedEventArgs(start, removed.Length, removed));
                base.Text = base.Text.Remove(start, removed.Length);
                CharStyles.RemoveRange(start, removed.Length);
                MarkerInstances.ForEach(m => m.Moved(start, removed.Length, 0));
                TextDeleted?.Invoke(this, new TextModifiedEventArgs(start, removed.Length, removed));
            }
            if (text.Length > 0)
            {
                base.Text = base.Text.Insert(start, text);
                CharStyles.InsertRange(start, new byte[text.Length]);
                MarkerInstances.ForEach(m => m.Moved(start, 0, text.Length));
                TextInserted?.Invoke(this, new TextModifiedEventArgs(start, text.Length, text));
            }
            Changed();
        }

        private void Changed()
        {
            Modified = true;
            DocumentChange?.Invoke(this, new NativeScintillaEventArgs());
            if (TextLength > 0)
                StyleNeeded?.Invoke(this, new StyleNeededEventArgs(new Range(0, TextLength, this)));
        }

        internal void OnSelectionChanged() => SelectionChanged?.Invoke(this, EventArgs.Empty);

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            FocusChanged?.Invoke(true);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            FocusChanged?.Invoke(false);
        }

        public Range GetRange(int start, int end) => new Range(start, end, this);

        public string GetCurrentLine() => Lines.Current.Text;

        /// <summary>The column of a position, with tabs counted to the next tab stop.</summary>
        public int GetColumn(int position)
        {
            var line = Lines.FromPosition(position);
            var column = 0;
            foreach (var c in Text.Substring(line.StartPosition, position - line.StartPosition))
                column = c == '\t' ? (column / Indentation.TabWidth + 1) * Indentation.TabWidth : column + 1;
            return column;
        }

        /// <summary>Fixed-pitch layout: a column is one average character wide, a line one font height.</summary>
        public int PointXFromPosition(int position) => GetColumn(position) * CharWidth - Scrolling.XOffset;

        public int PointYFromPosition(int position) => (Lines.FromPosition(position).Number - Scrolling.FirstLine) * Font.Height;

        internal int CharWidth => Math.Max(1, TextRenderer.MeasureText("x", Font).Width - 4);

        public void FireKeyDown(KeyEventArgs e) => OnKeyDown(e);

        /// <summary>Keys bound to find commands run them on the find-and-replace helper.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || FindReplace == null)
                return;
            var binding = new KeyBinding(e.KeyCode, e.Modifiers);
            foreach (var command in Commands.BoundTo(binding))
            {
                var up = command == BindableCommand.FindBackward || command == BindableCommand.FindSelectedBackward || command == BindableCommand.FindIncrementalBackward;
                if (command == BindableCommand.FindSelectedForward || command == BindableCommand.FindSelectedBackward)
                    FindReplace.FindText = Selection.Text;
                FindReplace.FindNext(up);
                e.Handled = true;
            }
        }

        internal void MoveCaret(int position) => caret = position;

        internal void OnMarginClick(MarginClickEventArgs e) => MarginClick?.Invoke(this, e);
    }

    internal class LineState
    {
        public int FoldLevel = 1024;
        public bool IsFoldPoint;
        public bool FoldExpanded = true;
        public bool IsFoldWhitespace;
    }

    public class NativeScintillaEventArgs : EventArgs
    {
    }

    public class TextModifiedEventArgs : EventArgs
    {
        public TextModifiedEventArgs(int position, int length, string text)
        {
            Position = position;
            Length = length;
            Text = text;
        }

        public int Position { get; }
        public int Length { get; }
        public string Text { get; }
    }

    public class StyleNeededEventArgs : EventArgs
    {
        public StyleNeededEventArgs(Range range)
        {
            Range = range;
        }

        public Range Range { get; }
    }

    public class MarginClickEventArgs : EventArgs
    {
        public MarginClickEventArgs(Keys modifiers, int position, Line line, Margin margin)
        {
            Modifiers = modifiers;
            Position = position;
            Line = line;
            Margin = margin;
        }

        public Keys Modifiers { get; }
        public int Position { get; }
        public Line Line { get; }
        public Margin Margin { get; }
    }

    /// <summary>A span of the document, from Start (inclusive) to End (exclusive).</summary>
    public class Range
    {
        protected readonly Scintilla Scintilla;

        public Range(int start, int end, Scintilla scintilla)
        {
            Scintilla = scintilla;
            Start = Math.Max(0, Math.Min(start, end));
            End = Math.Min(Math.Max(start, end), scintilla.TextLength);
            Start = Math.Min(Start, End);
        }

        public int Start { get; }
        public int End { get; }
        public int Length => End - Start;
        public string Text => Scintilla.Text.Substring(Start, Length);
        public Line StartingLine => Scintilla.Lines.FromPosition(Start);
        public Line EndingLine => Scintilla.Lines.FromPosition(End);
        public bool IsMultiLine => StartingLine.Number != EndingLine.Number;

        /// <summary>Each character then its style, then a closing zero pair.</summary>
        public byte[] StyledText
        {
            get
            {
                var bytes = new byte[Length * 2 + 2];
                for (var i = 0; i < Length; i++)
                {
                    bytes[2 * i] = (byte)Scintilla.Text[Start + i];
                    bytes[2 * i + 1] = Scintilla.CharStyles[Start + i];
                }
                return bytes;
            }
        }

        public void SetStyle(int style)
        {
            for (var i = Start; i < End; i++)
                Scintilla.CharStyles[i] = (byte)style;
        }

        public void Select() => Scintilla.Selection.Set(Start, End);

        public void SetIndicator(int indicator) => Scintilla.Indicators.Add((Start, End, indicator));
    }

    public class Line
    {
        private readonly Scintilla scintilla;

        internal Line(Scintilla scintilla, int number)
        {
            this.scintilla = scintilla;
            Number = number;
        }

        public int Number { get; }

        public int StartPosition => scintilla.Lines.Starts()[Number];

        /// <summary>The position after the line's end-of-line characters.</summary>
        public int EndPosition
        {
            get
            {
                var starts = scintilla.Lines.Starts();
                return Number + 1 < starts.Count ? starts[Number + 1] : scintilla.TextLength;
            }
        }

        public int Length => EndPosition - StartPosition;
        public string Text => scintilla.Text.Substring(StartPosition, Length);

        /// <summary>The position before the line's end-of-line characters.</summary>
        public int SelectionEndPosition => StartPosition + Text.TrimEnd('\r', '\n').Length;
        public Range Range => new Range(StartPosition, EndPosition, scintilla);
        public int Height => scintilla.Font.Height;
        public Line Previous => Number > 0 ? new Line(scintilla, Number - 1) : null;

        private LineState State
        {
            get
            {
                if (!scintilla.LineStates.TryGetValue(Number, out var state))
                    scintilla.LineStates[Number] = state = new LineState();
                return state;
            }
        }

        public int FoldLevel
        {
            get => State.FoldLevel;
            set => State.FoldLevel = value;
        }

        public bool IsFoldPoint
        {
            get => State.IsFoldPoint;
            set => State.IsFoldPoint = value;
        }

        public bool FoldExpanded => State.FoldExpanded;

        public bool IsFoldWhitespace
        {
            get => State.IsFoldWhitespace;
            set => State.IsFoldWhitespace = value;
        }

        public void ToggleFoldExpanded() => State.FoldExpanded = !State.FoldExpanded;

        /// <summary>Puts marker number markerNumber on the line; the mark moves with the text.</summary>
        public MarkerInstance AddMarker(int markerNumber) => scintilla.Markers[markerNumber].AddInstanceTo(Number);
    }

    public class MarkerCollection
    {
        private readonly Scintilla scintilla;
        private readonly Dictionary<int, Marker> markers = new Dictionary<int, Marker>();

        internal MarkerCollection(Scintilla scintilla)
        {
            this.scintilla = scintilla;
        }

        public Marker this[int number] => markers.TryGetValue(number, out var m) ? m : markers[number] = new Marker(scintilla, number);
    }

    public class Marker
    {
        private readonly Scintilla scintilla;

        internal Marker(Scintilla scintilla, int number)
        {
            this.scintilla = scintilla;
            Number = number;
        }

        /// <summary>Puts this mark on a line; the mark moves with the text.</summary>
        public MarkerInstance AddInstanceTo(int line)
        {
            var instance = new MarkerInstance(scintilla, this, scintilla.Lines[line].StartPosition);
            scintilla.MarkerInstances.Add(instance);
            return instance;
        }

        public int Number { get; }
        public Color BackColor { get; set; } = Color.White;
        public Color ForeColor { get; set; } = Color.Black;
        public MarkerSymbol Symbol { get; set; }
        internal Bitmap Image { get; private set; }
        internal Color ImageTransparentColor { get; private set; }

        public void SetImage(Bitmap image, Color transparentColor)
        {
            Image = image;
            ImageTransparentColor = transparentColor;
        }
    }

    public class MarkerInstance
    {
        private readonly Scintilla scintilla;
        private int? position;

        internal MarkerInstance(Scintilla scintilla, Marker marker, int position)
        {
            this.scintilla = scintilla;
            Marker = marker;
            this.position = position;
        }

        public Marker Marker { get; }

        /// <summary>The line the mark is on now, or null once deleted.</summary>
        public Line Line => position.HasValue ? scintilla.Lines.FromPosition(position.Value) : null;

        public void Delete()
        {
            position = null;
            scintilla.MarkerInstances.Remove(this);
        }

        internal void Moved(int at, int removed, int inserted)
        {
            if (position == null || position < at)
                return;
            position = position < at + removed ? at : position - removed + inserted;
        }
    }

    public class LineCollection : System.Collections.IEnumerable
    {
        private readonly Scintilla scintilla;

        internal LineCollection(Scintilla scintilla)
        {
            this.scintilla = scintilla;
        }

        /// <summary>Start positions of every line; a line ends after "\n", "\r\n" or a lone "\r".</summary>
        internal List<int> Starts()
        {
            var text = scintilla.Text;
            var starts = new List<int> { 0 };
            for (var i = 0; i < text.Length; i++)
            {
                if (text[i] == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    i++;
                if (text[i] == '\n' || text[i] == '\r')
                    starts.Add(i + 1);
            }
            return starts;
        }

        public int Count => Starts().Count;

        public Line this[int index] => new Line(scintilla, Math.Max(0, Math.Min(index, Count - 1)));

        public Line FromPosition(int position)
        {
            var starts = Starts();
            var index = starts.FindLastIndex(s => s <= position);
            return new Line(scintilla, Math.Max(index, 0));
        }

        public Line Current => FromPosition(scintilla.Caret.Position);

        public Line FirstVisible => this[scintilla.Scrolling.FirstLine];

        public int FirstVisibleIndex
        {
            get => scintilla.Scrolling.FirstLine;
            set => scintilla.Scrolling.FirstLine = Math.Max(0, Math.Min(value, Count - 1));
        }

        public System.Collections.IEnumerator GetEnumerator() => Enumerable.Range(0, Count).Select(i => new Line(scintilla, i)).GetEnumerator();
    }

    public class CaretInfo
    {
        private readonly Scintilla scintilla;

        internal CaretInfo(Scintilla scintilla)
        {
            this.scintilla = scintilla;
        }

        public int Position
        {
            get => scintilla.CurrentPos;
            set => scintilla.CurrentPos = value;
        }

        public int LineNumber => scintilla.Lines.FromPosition(Position).Number;
    }

    public class Selection
    {
        private readonly Scintilla scintilla;

        internal Selection(Scintilla scintilla)
        {
            this.scintilla = scintilla;
        }

        public int Start { get; private set; }
        public int End { get; private set; }
        public int Length => End - Start;
        public string Text => scintilla.Text.Substring(Start, Length);
        public Range Range => new Range(Start, End, scintilla);

        internal void Set(int start, int end)
        {
            start = Math.Max(0, Math.Min(start, scintilla.TextLength));
            end = Math.Max(0, Math.Min(end, scintilla.TextLength));
            Start = Math.Min(start, end);
            End = Math.Max(start, end);
            scintilla.MoveCaret(end);
            scintilla.OnSelectionChanged();
        }

        public void SelectAll() => Set(0, scintilla.TextLength);

        public void SelectNone() => Set(scintilla.Caret.Position, scintilla.Caret.Position);

        /// <summary>Deletes the selected text.</summary>
        public void Clear()
        {
            scintilla.Replace(Start, End, "");
            Set(Start, Start);
        }

        internal void Replace(string text)
        {
            var start = Start;
            scintilla.Replace(Start, End, text);
            Set(start + text.Length, start + text.Length);
        }
    }
}
