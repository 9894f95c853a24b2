// Stand-in for ScintillaNET 2's find and replace: the search settings, the dialog contract and
// the searches themselves (plain text or regular expression over the editor's text).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ScintillaNet.Find
{
    public class FindReplaceDialogModel
    {
        public string FindText { get; set; } = "";
        public string ReplaceText { get; set; } = "";
        public bool MatchCase { get; set; }
        public bool WholeWord { get; set; }
        public bool WordStart { get; set; }
        public bool UseRegularExpression { get; set; }
        public bool SearchUp { get; set; }
        public bool SearchSelection { get; set; }
        public Range SearchRange { get; set; }
        public List<string> MruFind { get; set; } = new List<string>();
        public List<string> MruReplace { get; set; } = new List<string>();
    }

    public interface IFindReplaceDialog
    {
        Scintilla Scintilla { get; set; }
        bool Visible { get; }
        event FormClosedEventHandler FormClosed;
        event EventHandler FindNextClick;
        event EventHandler ReplaceClick;
        event EventHandler ReplaceAllClick;
        event EventHandler MarkAllClick;
        event EventHandler ClearClick;
        void Show();
        void Close();
        void ShowFind(Range selRange);
        void ShowReplace(Range selRange);
    }

    public interface IIncrementalSearchHost
    {
        void SetIncrementalSearch(IncrementalSearcher searcher);
    }

    /// <summary>The bar an editor shows for searching as you type.</summary>
    public class IncrementalSearcher : UserControl
    {
    }

    public class FindReplace : IDisposable
    {
        protected FindReplaceDialogModel m_model;
        private IFindReplaceDialog dialog;
        private IIncrementalSearchHost incrementalHost;

        public FindReplace(Scintilla scintilla, IEnumerable<string> mruFind, IEnumerable<string> mruReplace)
        {
            m_model = new FindReplaceDialogModel { MruFind = mruFind.ToList(), MruReplace = mruReplace.ToList() };
            Scintilla = scintilla;
        }

        /// <summary>Reports search outcomes ("not found", counts) to the dialog.</summary>
        public event Action<string> SearchInformationChanged;

        public Scintilla Scintilla { get; private set; }

        internal string FindText
        {
            get => m_model.FindText;
            set => m_model.FindText = value;
        }

        public virtual void SetScintilla(Scintilla scintilla)
        {
            Scintilla = scintilla;
            if (dialog != null)
                dialog.Scintilla = scintilla;
        }

        /// <summary>Detaches the editor if it is the one attached; says whether it was.</summary>
        public bool ClearScintillaIfSet(Scintilla scintilla)
        {
            if (scintilla == null || Scintilla != scintilla)
                return false;
            SetScintilla(null);
            return true;
        }

        public void SetIncrementalSearchHost(IIncrementalSearchHost host) => incrementalHost = host;

        public void UpdateFindMru() => UpdateMru(m_model.MruFind, m_model.FindText);
        public void UpdateReplaceMru() => UpdateMru(m_model.MruReplace, m_model.ReplaceText);

        private static void UpdateMru(List<string> list, string text)
        {
            if (string.IsNullOrEmpty(text))
                return;
            list.Remove(text);
            list.Insert(0, text);
        }

        public void ShowFind() => ShowWindow()?.ShowFind(Scintilla?.Selection.Range);
        public void ShowReplace() => ShowWindow()?.ShowReplace(Scintilla?.Selection.Range);
        public virtual void ShowFindInProject() => ShowFind();

        /// <summary>Creates the dialog on first use and shows it, attached to the current editor.</summary>
        protected IFindReplaceDialog ShowWindow()
        {
            if (dialog == null)
            {
                dialog = CreateWindow();
                if (dialog == null)
                    return null;
                dialog.FormClosed += DialogClosed;
                dialog.FindNextClick += (s, e) => FindNext(m_model.SearchUp);
                dialog.ReplaceClick += (s, e) => ReplaceNext();
                dialog.ReplaceAllClick += (s, e) => ReplaceAll();
                dialog.MarkAllClick += (s, e) => MarkAll();
                dialog.ClearClick += (s, e) => Scintilla?.Selection.SelectNone();
            }
            dialog.Scintilla = Scintilla;
            if (!dialog.Visible)
                dialog.Show();
            return dialog;
        }

        protected virtual IFindReplaceDialog CreateWindow() => null;

        protected virtual void DialogClosed(object sender, EventArgs e) => dialog = null;

        public void FindNext() => FindNext(false);
        public void FindPrevious() => FindNext(true);

        /// <summary>Selects the next match after the selection (or the previous one before it), wrapping round.</summary>
        internal void FindNext(bool searchUp)
        {
            if (Scintilla == null)
                return;
            var matches = FindAll(out var error);
            if (error != null)
            {
                SearchInformationChanged?.Invoke(error);
                return;
            }
            if (matches.Count == 0)
            {
                SearchInformationChanged?.Invoke($"'{m_model.FindText}' was not found.");
                return;
            }
            var selection = Scintilla.Selection;
            var next = searchUp
                ? matches.LastOrDefault(r => r.End <= selection.Start && r.Start < selection.Start) ?? matches.Last()
                : matches.FirstOrDefault(r => r.Start >= selection.End && r.End > selection.Start) ?? matches.First();
            DisplayAndSelectSearchResultRange(next);
            SearchInformationChanged?.Invoke("");
        }

        public virtual void DisplayAndSelectSearchResultRange(Range range)
        {
            range.Select();
            Scintilla.NativeInterface.EnsureVisibleEnforcePolicy(range.StartingLine.Number);
        }

        private void ReplaceNext()
        {
            if (Scintilla == null || Scintilla.IsReadOnly)
                return;
            var selected = Scintilla.Selection.Range;
            if (FindAll(out _).Any(r => r.Start == selected.Start && r.End == selected.End))
                Scintilla.Selection.Replace(Replacement(selected.Text));
            FindNext(m_model.SearchUp);
        }

        private void ReplaceAll()
        {
            if (Scintilla == null || Scintilla.IsReadOnly)
                return;
            var matches = FindAll(out var error);
            Scintilla.UndoRedo.BeginUndoAction();
            foreach (var range in Enumerable.Reverse(matches))
            {
                range.Select();
                Scintilla.Selection.Replace(Replacement(range.Text));
            }
            Scintilla.UndoRedo.EndUndoAction();
            SearchInformationChanged?.Invoke(error ?? $"{matches.Count} occurrence(s) replaced.");
        }

        /// <summary>The stand-in draws no markers: it reports how many matches there are.</summary>
        private void MarkAll()
        {
            var matches = FindAll(out var error);
            SearchInformationChanged?.Invoke(error ?? $"{matches.Count} occurrence(s) found.");
        }

        private string Replacement(string matched)
            => m_model.UseRegularExpression ? Pattern().Replace(matched, m_model.ReplaceText ?? "", 1) : m_model.ReplaceText ?? "";

        private Regex Pattern()
        {
            var text = m_model.FindText ?? "";
            var pattern = m_model.UseRegularExpression ? text : Regex.Escape(text);
            if (m_model.WholeWord)
                pattern = @"\b" + pattern + @"\b";
            else if (m_model.WordStart)
                pattern = @"\b" + pattern;
            return new Regex(pattern, m_model.MatchCase ? RegexOptions.Multiline : RegexOptions.Multiline | RegexOptions.IgnoreCase);
        }

        /// <summary>Every match in the editor (or in the search selection); error holds a bad pattern's message.</summary>
        public List<Range> FindAll(out string error)
        {
            error = null;
            var found = new List<Range>();
            if (Scintilla == null || string.IsNullOrEmpty(m_model.FindText))
                return found;
            var scope = m_model.SearchSelection && m_model.SearchRange != null ? m_model.SearchRange : new Range(0, Scintilla.TextLength, Scintilla);
            try
            {
                foreach (Match m in Pattern().Matches(scope.Text))
                    if (m.Length > 0)
                        found.Add(new Range(scope.Start + m.Index, scope.Start + m.Index + m.Length, Scintilla));
            }
            catch (ArgumentException e)
            {
                error = e.Message;
            }
            return found;
        }

        public virtual void Dispose()
        {
            dialog?.Close();
            dialog = null;
        }
    }
}
