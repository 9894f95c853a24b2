using System;
using System.Drawing;
using System.Windows.Forms;
using DiffPlex.DiffBuilder.Model;
using ScintillaNet;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls
{
    /// <summary>
    /// Two read-only editors under their headings, the current file's and the new file's, with the
    /// choice of side-by-side or merged view and of ignoring white space; changing either asks the
    /// controller to diff again (<see cref="UpdateDiff"/>).
    /// </summary>
    public class DiffViewerControl : UserControl
    {
        private readonly SplitContainer m_split = new SplitContainer { Dock = DockStyle.Fill };
        private readonly CheckBox m_sideBySide = new CheckBox { Text = "Side by side", Checked = true, AutoSize = true, Dock = DockStyle.Left };
        private readonly CheckBox m_ignoreWhitespace = new CheckBox { Text = "Ignore white space", AutoSize = true, Dock = DockStyle.Left };

        public Scintilla CurrentFileEditor { get; } = new Scintilla { Dock = DockStyle.Fill };
        public Scintilla NewFileEditor { get; } = new Scintilla { Dock = DockStyle.Fill };
        public Label CurrentHeading { get; } = new Label { Dock = DockStyle.Top, AutoEllipsis = true };
        public Label NewHeading { get; } = new Label { Dock = DockStyle.Top, AutoEllipsis = true };

        public bool IgnoreWhitespace => m_ignoreWhitespace.Checked;
        public DiffType CurrentDiffType => m_sideBySide.Checked ? DiffType.SideBySide : DiffType.OverUnder;

        public event EventHandler UpdateDiff;

        public DiffViewerControl()
        {
            foreach (var editor in new[] { CurrentFileEditor, NewFileEditor })
            {
                // Marker numbers are the diff's change types, as the controller marks lines with them.
                SetMarker(editor, ChangeType.Deleted, Color.MistyRose);
                SetMarker(editor, ChangeType.Inserted, Color.Honeydew);
                SetMarker(editor, ChangeType.Modified, Color.LightYellow);
            }

            m_split.Panel1.Controls.Add(CurrentFileEditor);
            m_split.Panel1.Controls.Add(CurrentHeading);
            m_split.Panel2.Controls.Add(NewFileEditor);
            m_split.Panel2.Controls.Add(NewHeading);

            var options = new Panel { Dock = DockStyle.Top, Height = 24 };
            options.Controls.Add(m_ignoreWhitespace);
            options.Controls.Add(m_sideBySide);
            Controls.Add(m_split);
            Controls.Add(options);

            m_sideBySide.CheckedChanged += (s, e) => UpdateDiff?.Invoke(this, EventArgs.Empty);
            m_ignoreWhitespace.CheckedChanged += (s, e) => UpdateDiff?.Invoke(this, EventArgs.Empty);
        }

        private static void SetMarker(Scintilla editor, ChangeType changeType, Color colour)
        {
            editor.Markers[(int)changeType].Symbol = MarkerSymbol.Background;
            editor.Markers[(int)changeType].BackColor = colour;
        }

        /// <summary>The new file has its own editor only side by side; merged, the current file's editor shows both.</summary>
        public void SetNewFileDisplayState(DiffType diffType)
        {
            m_split.Panel2Collapsed = diffType != DiffType.SideBySide;
        }

        /// <summary>Side by side, the new file's editor starts at the line the current file's shows.</summary>
        public void SetScrollbars(DiffType diffType)
        {
            if (diffType == DiffType.SideBySide)
                NewFileEditor.Lines.FirstVisibleIndex = CurrentFileEditor.Lines.FirstVisibleIndex;
        }

        /// <summary>Gives the two editors half the width each.</summary>
        public void SetSplitterDistance()
        {
            if (m_split.Width > 0)
                m_split.SplitterDistance = m_split.Width / 2;
        }
    }
}
