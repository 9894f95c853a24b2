// Stand-in for ScintillaNET 2: the editor's settings groups, undo history, clipboard and native calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace ScintillaNet
{
    /// <summary>Native messages the stand-in understands act on the control; the others are ignored.</summary>
    public class NativeInterface
    {
        private readonly Scintilla scintilla;

        internal NativeInterface(Scintilla scintilla)
        {
            this.scintilla = scintilla;
        }

        public event EventHandler<NativeScintillaEventArgs> NewUndo;

        internal int CodePage { get; private set; }
        internal bool UndoCollection { get; private set; } = true;

        public void SetCodePage(int codePage) => CodePage = codePage;
        public void SetVisiblePolicy(int visiblePolicy, int visibleSlop)
        {
        }

        /// <summary>Raw messages have no native editor to go to.</summary>
        public void SendMessageDirect(uint message, bool value)
        {
        }

        public void SetUndoCollection(bool collectUndo) => UndoCollection = collectUndo;
        public void GotoPos(int position) => scintilla.CurrentPos = position;
        public void GotoLine(int line) => scintilla.CurrentPos = scintilla.Lines[line].StartPosition;
        public void EnsureVisibleEnforcePolicy(int line) => scintilla.Scrolling.FirstLine = Math.Min(scintilla.Scrolling.FirstLine, line);
        public void SetSelBack(bool useSelectionBackColour, int colour) => SelectionBack = useSelectionBackColour ? ColorTranslator.FromWin32(colour) : null;
        public void SetSelFore(bool useSelectionForeColour, int colour) => SelectionFore = useSelectionForeColour ? ColorTranslator.FromWin32(colour) : null;

        internal Color? SelectionBack { get; private set; }
        internal Color? SelectionFore { get; private set; }

        public int WordStartPosition(int position, bool onlyWordCharacters)
        {
            var text = scintilla.Text;
            while (position > 0 && IsWord(text[position - 1], onlyWordCharacters))
                position--;
            return position;
        }

        public int WordEndPosition(int position, bool onlyWordCharacters)
        {
            var text = scintilla.Text;
            while (position < text.Length && IsWord(text[position], onlyWordCharacters))
                position++;
            return position;
        }

        private static bool IsWord(char c, bool onlyWordCharacters) => onlyWordCharacters ? char.IsLetterOrDigit(c) || c == '_' : !char.IsWhiteSpace(c);

        internal void OnNewUndo() => NewUndo?.Invoke(scintilla, new NativeScintillaEventArgs());
    }

    public class UndoRedo
    {
        private readonly Scintilla scintilla;
        private readonly Stack<List<(int Position, string Removed, string Inserted)>> undo = new Stack<List<(int, string, string)>>();
        private readonly Stack<List<(int Position, string Removed, string Inserted)>> redo = new Stack<List<(int, string, string)>>();
        private int groupDepth;
        private bool replaying;

        internal UndoRedo(Scintilla scintilla)
        {
            this.scintilla = scintilla;
        }

        public bool CanUndo => undo.Count > 0;
        public bool CanRedo => redo.Count > 0;

        internal void Record(int position, string removed, string inserted)
        {
            if (replaying || !scintilla.NativeInterface.UndoCollection)
                return;
            redo.Clear();
            if (groupDepth > 0 && undo.Count > 0)
                undo.Peek().Add((position, removed, inserted));
            else
            {
                undo.Push(new List<(int, string, string)> { (position, removed, inserted) });
                scintilla.NativeInterface.OnNewUndo();
            }
        }

        public void BeginUndoAction()
        {
            if (groupDepth++ == 0)
                undo.Push(new List<(int, string, string)>());
        }

        public void EndUndoAction()
        {
            if (groupDepth > 0 && --groupDepth == 0)
            {
                if (undo.Peek().Count == 0)
                    undo.Pop();
                else
                    scintilla.NativeInterface.OnNewUndo();
            }
        }

        public void EmptyUndoBuffer()
        {
            undo.Clear();
            redo.Clear();
            groupDepth = 0;
        }

        public void Undo() => Replay(undo, redo, true);
        public void Redo() => Replay(redo, undo, false);

        private void Replay(Stack<List<(int Position, string Removed, string Inserted)>> from, Stack<List<(int, string, string)>> to, bool backwards)
        {
            if (from.Count == 0)
                return;
            var group = from.Pop();
            replaying = true;
            try
            {
                foreach (var (position, removed, inserted) in backwards ? Enumerable.Reverse(group) : group)
                {
                    if (backwards)
                        scintilla.Replace(position, position + inserted.Length, removed);
                    else
                        scintilla.Replace(position, position + removed.Length, inserted);
                }
            }
            finally
            {
                replaying = false;
            }
            to.Push(group);
        }
    }

    public class ClipboardAccess
    {
        private readonly Scintilla scintilla;

        internal ClipboardAccess(Scintilla scintilla)
        {
            this.scintilla = scintilla;
        }

        public bool CanPaste => !scintilla.IsReadOnly && Clipboard.ContainsText();

        public void Copy()
        {
            if (scintilla.Selection.Length > 0)
                Clipboard.SetText(scintilla.Selection.Text);
        }

        public void Cut()
        {
            Copy();
            scintilla.Selection.Clear();
        }

        public void Paste()
        {
            if (CanPaste)
                scintilla.Selection.Replace(Clipboard.GetText());
        }
    }

    public class Scrolling
    {
        public int HorizontalWidth { get; set; }
        internal int FirstLine { get; set; }
        internal int XOffset { get; set; }

        public void ScrollBy(int columns, int lines)
        {
            FirstLine = Math.Max(0, FirstLine + lines);
            XOffset = Math.Max(0, XOffset + columns);
        }
    }

    public class Indentation
    {
        public SmartIndent SmartIndentType { get; set; }
        public bool UseTabs { get; set; } = true;
        public int TabWidth { get; set; } = 8;
    }

    public class Folding
    {
        public FoldMarkerScheme MarkerScheme { get; set; }
        public bool IsEnabled { get; set; } = true;
    }

    public class Margin
    {
        internal Margin(int number)
        {
            Number = number;
        }

        public int Number { get; }
        public int Width { get; set; }
        public MarginType Type { get; set; }
        public bool IsClickable { get; set; }
    }

    public class MarginCollection
    {
        public Margin Margin0 { get; } = new Margin(0) { Type = MarginType.Number };
        public Margin Margin1 { get; } = new Margin(1);
        public Margin Margin2 { get; } = new Margin(2);
        public Margin Margin3 { get; } = new Margin(3);

        public Margin this[int number] => new[] { Margin0, Margin1, Margin2, Margin3 }[number];
    }

    public class BeforeShowEventArgs : EventArgs
    {
        public BeforeShowEventArgs(string text, IEnumerable<string> list)
        {
            Text = text;
            List = list;
        }

        public string Text { get; }
        public IEnumerable<string> List { get; set; }
    }

    public class AutoComplete
    {
        public event EventHandler<BeforeShowEventArgs> BeforeShow;

        public bool IsCaseSensitive { get; set; } = true;
        public bool AutoHide { get; set; } = true;
        public bool CancelAtStart { get; set; } = true;
    }

    public class Style
    {
        public Color ForeColor { get; set; } = SystemColors.WindowText;
        public Color BackColor { get; set; } = SystemColors.Window;
        public Font Font { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
    }

    public class StyleCollection
    {
        private readonly Dictionary<int, Style> styles = new Dictionary<int, Style>();

        public Style this[int index] => styles.TryGetValue(index, out var s) ? s : styles[index] = new Style();

        public Style this[StylesCommon index] => this[(int)index];
    }

    /// <summary>The styles every lexer has, numbered after the lexers' own.</summary>
    public enum StylesCommon
    {
        Default = 32,
    }

    public struct KeyBinding : IEquatable<KeyBinding>
    {
        public KeyBinding(Keys keyCode, Keys modifiers)
        {
            KeyCode = keyCode;
            Modifiers = modifiers;
        }

        public Keys KeyCode { get; }
        public Keys Modifiers { get; }

        public bool Equals(KeyBinding other) => KeyCode == other.KeyCode && Modifiers == other.Modifiers;
        public override bool Equals(object obj) => obj is KeyBinding other && Equals(other);
        public override int GetHashCode() => (int)KeyCode ^ (int)Modifiers;
    }

    /// <summary>The find commands' keys: F3 and Ctrl+F3 (with Shift to go back), Ctrl+I and Ctrl+Shift+I.</summary>
    public class Commands
    {
        private readonly Dictionary<BindableCommand, List<KeyBinding>> bindings = new Dictionary<BindableCommand, List<KeyBinding>>
        {
            [BindableCommand.FindForward] = new List<KeyBinding> { new KeyBinding(Keys.F3, Keys.None) },
            [BindableCommand.FindBackward] = new List<KeyBinding> { new KeyBinding(Keys.F3, Keys.Shift) },
            [BindableCommand.FindSelectedForward] = new List<KeyBinding> { new KeyBinding(Keys.F3, Keys.Control) },
            [BindableCommand.FindSelectedBackward] = new List<KeyBinding> { new KeyBinding(Keys.F3, Keys.Control | Keys.Shift) },
            [BindableCommand.FindIncrementalForward] = new List<KeyBinding> { new KeyBinding(Keys.I, Keys.Control) },
            [BindableCommand.FindIncrementalBackward] = new List<KeyBinding> { new KeyBinding(Keys.I, Keys.Control | Keys.Shift) },
        };

        public List<KeyBinding> GetKeyBindings(BindableCommand command) => bindings.TryGetValue(command, out var list) ? list : new List<KeyBinding>();

        internal IEnumerable<BindableCommand> BoundTo(KeyBinding binding) => bindings.Where(b => b.Value.Contains(binding)).Select(b => b.Key).ToList();
    }

    public class ConfigurationManager
    {
        public string Language { get; set; }
    }

    public class KeywordCollection
    {
        private readonly Dictionary<int, string> lists = new Dictionary<int, string>();

        public string this[int index]
        {
            get => lists.TryGetValue(index, out var list) ? list : "";
            set => lists[index] = value;
        }
    }

    public class Lexing
    {
        public KeywordCollection Keywords { get; } = new KeywordCollection();
    }

    public class LineWrapping
    {
        public LineWrappingMode Mode { get; set; }
    }

    public class Whitespace
    {
        public WhitespaceMode Mode { get; set; }
    }

    public class EndOfLine
    {
        public string EolString { get; set; } = Environment.NewLine;
    }

    public class Printing
    {
        public PrintDocument PrintDocument { get; } = new PrintDocument();

        /// <summary>The stand-in draws no pages, so it prints none.</summary>
        public void Print()
        {
        }
    }
}
