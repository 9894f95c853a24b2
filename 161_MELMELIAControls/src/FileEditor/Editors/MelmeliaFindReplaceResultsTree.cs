/*
 * Builds and draws a find-in-files results tree with three levels: category headings, then one
 * node per file, then one row per match showing line and column. DisplayResults resets the
 * per-search state, builds nodes through GetResultsNodes, adds them, and then registers an
 * ascending sort for the children of every displayed item. SelectNextResult walks the flat Items
 * list and expands collapsed nodes as it goes, stepping from one match row to the next. Match rows
 * are recognised everywhere by having exactly three sub-items, and OnDrawSubItem uses that test to
 * draw them in a monospace font with a translucent highlight over the matched text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Controls.FileEditors;
using MELMELIA.Controls.Lists;
using MELMELIA.Controls.TreeList;

namespace MELMELIA.Controls.FileEditor.Editors
{
    internal class MelmeliaFindReplaceResultsTree : OwnerDrawnTreeListCombo
    {
        /// <summary>
        /// Counts every result entry passed to DisplayResults, including condition entries, and not
        /// only the file nodes that survive grouping.
        /// </summary>
        public int FilesWithResultsCount { get; private set; } = 0;
        public int ResultsCount { get; private set; } = 0;

        /// <summary>
        /// Index of the last single selection, recorded by OnSelectedIndexChanged; -1 after a
        /// reset. SelectNextResult starts from it when something is selected.
        /// </summary>
        private int m_currentSelectedIndex = -1;
        /// <summary>
        /// Node keys that already have sort data, so each key is registered once per search.
        /// </summary>
        private readonly HashSet<string> m_sortedItems = new HashSet<string>();

        private Font m_codePreviewFont;
        private Font m_modifiedFileCodePreviewFont;
        private bool m_disposed;

        /// <summary>
        /// Top visible item captured just before a node expands, so it can be restored afterwards.
        /// </summary>
        private ListViewItem m_currentTopItem;

        public MelmeliaFindReplaceResultsTree()
        {
            Columns.Add("Code", 245);
            Columns.Add("Line #");
            Columns.Add("Col #");
            Columns[1].TextAlign = HorizontalAlignment.Right;
            Columns[2].TextAlign = HorizontalAlignment.Right;

            // The preview fonts use the control's current font size, and the italic variant marks
            // files modified since the search. Both are released in Dispose.
            m_codePreviewFont = new Font("Courier New", Font.Size);
            m_modifiedFileCodePreviewFont = new Font(m_codePreviewFont, FontStyle.Italic);

            MultiSelect = false;
            ShowItemToolTips = true;

            // Saving TopItem before an expansion and restoring it afterwards keeps the view from
            // scrolling when nodes open.
            ExpandedStateChanging += NodeExpanding;
            ExpandedStateChanged += NodeExpanded;
        }

        /// <summary>
        /// Clearing the sorted keys lets file nodes from a new search be sorted again, even if
        /// their text matches an earlier search.
        /// </summary>
        public void SetUpForNewResults()
        {
            m_currentSelectedIndex = -1;
            m_sortedItems.Clear();

            Refresh();
        }

        public void DisplayResults(IEnumerable<FindInFilesSearchResult> results, string searchTerm)
        {
            SetUpForNewResults();

            IEnumerable<TreeListItem> displayNodes = GetResultsNodes(results);

            // The placeholder node has no sub-nodes. ResultsCount is still taken from results, so
            // it stays 0 and SelectNextResult returns at once.
            if (!displayNodes.Any())
            {
                displayNodes = new TreeListItem[] { new TreeListItem($"No results found for '{searchTerm}'") };
            }

            AddNodes(displayNodes);
            SelectedItems.Clear();

            // Both counts come from the input results, not from the nodes that were built.
            FilesWithResultsCount = results.Count();
            ResultsCount = results.SelectMany(r => r.MatchesInFile).Count();
            // This stretches the code column to fill the remaining width. For example, a 600 px
            // client area with 60 px line and column widths gives 600 - 60 - 60 - 1 = 479.
            Columns[0].Width = ClientSize.Width - Columns[1].Width - Columns[2].Width - 1;

            // need to sort nodes after they are added (other methods fail when called within listviews DrawItem because
            // the listview is mid drawing and can't change/redraw
            foreach (TreeListItem n in Items)
            {
                // The children of each displayed item are sorted on column 1 (Line #), keyed by
                // their text, such as "name.c (3)".
                foreach (TreeListItem subNode in n.SubNodes)
                {
                    SortItemByColumn(subNode.Text, 1);
                }
            }
        }

        /// <summary>
        /// Registers an ascending sort on the given column only the first time a key is seen. Later
        /// calls with the same key do nothing until SetUpForNewResults clears the set.
        /// </summary>
        public override void SortItemByColumn(string key, int column)
        {
            if (!m_sortedItems.Contains(key))
            {
                m_sortedItems.Add(key);
                var newData = new ExpandAndSortData(key) { Ascending = true, Column = column };

                (DataDisplayInformation as ExpandAndSortDataCollection).ReplaceSortData(newData);
            }
        }

        public void SelectNextResult(bool forwards = true)
        {
            if (ResultsCount == 0)
            {
                return;
            }

            // BeginUpdate comes after the early return, so every path that reaches it also reaches
            // EndUpdate.
            BeginUpdate();

            // With nothing selected, the walk starts at row 0; otherwise it resumes from the last
            // recorded selection.
            int selectedIndex = SelectedItems.Count == 0 ? 0 : m_currentSelectedIndex;
            int increment = forwards ? 1 : -1;

            // Only match rows are built with three texts (code, line and column), so three
            // sub-items identifies a match.
            bool CurrentNodeIsResultNode() => Items[selectedIndex].SubItems.Count == 3;

            // Wraps in both directions. For example, with 10 items, index 0 and increment -1: (0 -
            // 1 + 10) % 10 = 9.
            void ShiftCurrentSelectedIndex() => selectedIndex = (selectedIndex + increment + Items.Count) % Items.Count;

            // Steps off the current match first. Going backwards always steps first, so a search
            // that starts on a header begins at the row above it.
            if (CurrentNodeIsResultNode() || !forwards)
            {
                ShiftCurrentSelectedIndex();
            }

            // Collapsed headers are expanded on the way, so their match rows are inserted into
            // Items and can be reached by this loop.
            while (!CurrentNodeIsResultNode())
            {
                TreeListItem node = Items[selectedIndex] as TreeListItem;

                if (!node.Expanded)
                {
                    node.ExpandNode();

                    // When going backwards, skip past the rows just inserted. For example, a node
                    // at index 5 that opens 3 rows moves to 5 + 3 + 1 = 9, and the shift below
                    // lands on 8, its last child.
                    if (!forwards)
                    {
                        // so loop continues at the end of the sub nodes, not at current position
                        selectedIndex += node.TotalExpandedNodesCount + 1;
                    }
                }

                ShiftCurrentSelectedIndex();
            }

            // Clearing first keeps exactly one row selected. EnsureVisible then scrolls that row
            // into view.
            ClearSelection();
            Items[selectedIndex].Selected = true;
            Items[selectedIndex].EnsureVisible();

            EndUpdate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // A resize can arrive after Dispose has run, and the flag stops Columns from being
            // touched then.
            if (!m_disposed)
            {
                Columns[0].Width = ClientSize.Width - Columns[1].Width - Columns[2].Width - 1;
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);

            // The index is recorded only for a single selection. Clearing the selection keeps the
            // previous value.
            if (SelectedIndices.Count == 1)
            {
                m_currentSelectedIndex = SelectedIndices[0];
            }
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {   
            // Match rows draw their line and column cells right-aligned. Header and file rows use
            // the default drawing. Only the code cell of a match row gets the preview font and the
            // highlight.
            if (e.Item.SubItems.Count != 3 || e.ColumnIndex != 0)
            {
                if (e.Item.SubItems.Count == 3)
                {
                    e.DrawText(TextFormatFlags.Right);
                }
                else
                {
                    // Category headings have no Tag, and condition file nodes are tagged with
                    // FindInFilesResultEventArgs, so for both the result is null and no graying
                    // happens.
                    FindInFilesSearchResult result = e.Item.Tag as FindInFilesSearchResult;

                    if (result?.ModifiedSinceSearch == true)
                    {
                        e.Item.ForeColor = Color.Gray;
                    }

                    base.OnDrawSubItem(e);
                }
            }
            else
            {
                MELMELIAListViewItem melmeliaListViewItem = e.Item as MELMELIAListViewItem;
                var resultInfo = melmeliaListViewItem.Tag as FindInFilesResultEventArgs;

                // The font is set before the base draw so that HighlightText measures with the
                // same font the text was drawn in.
                e.SubItem.Font = resultInfo.ModifiedSinceSearch ? m_modifiedFileCodePreviewFont : m_codePreviewFont;

                base.OnDrawSubItem(e);

                // The highlight is painted after the text and is semi-transparent, so the text
                // stays readable under it.
                HighlightText(e, melmeliaListViewItem, resultInfo);
            }
        }

        private void HighlightText(DrawListViewSubItemEventArgs e, MELMELIAListViewItem melmeliaListViewItem, FindInFilesResultEventArgs resultInfo)
        {
            if (resultInfo.Match.Length == 0 || resultInfo.Match.HighlightLength == 0)
            {
                return;
            }

            Rectangle subItemBounds = GetSubItemBounds(e, melmeliaListViewItem, out int firstColumnWidth);
            string preMatchString = resultInfo.Match.FindResultTextToDisplay.Substring(0, resultInfo.Match.HighlightColumnNumber);
            // This width includes padding. If the text before the match already fills the cell, no
            // highlight is drawn.
            int preMatchStringWidth = TextRenderer.MeasureText(e.Graphics, preMatchString, e.SubItem.Font, subItemBounds.Size, TextFormatFlags.NoClipping).Width;

            if (preMatchStringWidth < subItemBounds.Size.Width)
            {
                int highlightStartAdjustment;

                // A match at column 0 is offset by half of one unpadded character width minus one
                // pixel. For example, a width of 8 gives (8 - 1) / 2 = 3 px.
                if (resultInfo.Match.HighlightColumnNumber == 0)
                {
                    int characterWidth = TextRenderer.MeasureText(e.Graphics, "A", e.SubItem.Font, subItemBounds.Size, TextFormatFlags.NoClipping | TextFormatFlags.NoPadding).Width;
                    highlightStartAdjustment = (characterWidth - 1) / 2;
                }
                else
                {
                    int textWidthNoPadding = TextRenderer.MeasureText(e.Graphics, preMatchString, e.SubItem.Font, subItemBounds.Size, TextFormatFlags.NoClipping | TextFormatFlags.NoPadding).Width;
                    // The offset is the unpadded prefix width plus half of the remaining padding.
                    // For example, 70 px padded and 56 px unpadded gives 56 + (70 - 56 - 1) / 2 =
                    // 62.
                    highlightStartAdjustment = textWidthNoPadding + (preMatchStringWidth - textWidthNoPadding - 1) / 2;
                }

                // This requires HighlightColumnNumber + HighlightLength to be no longer than the
                // display text.
                string highlightText = resultInfo.Match.FindResultTextToDisplay.Substring(resultInfo.Match.HighlightColumnNumber, resultInfo.Match.HighlightLength);
                
                // just guessing what the change to MeasureText background is on the first column
                // as there doesn't seem to be a formatting setting that will match this extra
                // space
                // the extra pixel on the width causes the match highlighter to display correctly
                int highlightTextWidth = TextRenderer.MeasureText(e.Graphics, highlightText, e.SubItem.Font, subItemBounds.Size, TextFormatFlags.NoPadding).Width + 1;

                var highlightBounds = new Rectangle(subItemBounds.X + highlightStartAdjustment,
                                                    subItemBounds.Y,
                                                    highlightTextWidth,
                                                    subItemBounds.Height);
                int cellEnd = subItemBounds.X + subItemBounds.Width;

                // check this first, as can lead to overlapping highlights in next column(s), because drawing has overflow in list
                if (highlightBounds.X < cellEnd)
                {
                    // The highlight is clipped at the cell edge. For example, X 300 with width 80
                    // and the cell ending at 350 gives width 50.
                    if (highlightBounds.X + highlightBounds.Width > cellEnd)
                    {
                        highlightBounds.Width = cellEnd - highlightBounds.X;
                    }

                    using SolidBrush highlightBrush = new SolidBrush(Color.FromArgb(128, 0, 255, 255));
                    e.Graphics.FillRectangle(highlightBrush, highlightBounds);
                }
            }

            // The tooltip is set during drawing, so it changes on each repaint. The full line is
            // measured in the item's font, not the preview font.
            if (TextRenderer.MeasureText(resultInfo.Match.FindResultTextToDisplay, e.Item.Font).Width > subItemBounds.Width)
            {
                e.Item.ToolTipText = resultInfo.Match.FindResultTextToDisplay;;
            }
            else
            {
                e.Item.ToolTipText = null;
            }
        }

        /// <summary>
        /// Files are grouped under one heading per type, with files sorted by name and matches
        /// sorted by line. Headings with no files are dropped.
        /// </summary>
        private IEnumerable<TreeListItem> GetResultsNodes(IEnumerable<FindInFilesSearchResult> results)
        {
            var testDeviceResults = new List<TreeListItem>();
            var circuitCodeResults = new List<TreeListItem>();
            var bsdlResults = new List<TreeListItem>();
            var XJEaseLibraryResults = new List<TreeListItem>();
            var conditionResult = new List<TreeListItem>();

            IOrderedEnumerable<FindInFilesSearchResult> sortedByName = results.OrderBy(r => r.File.ProjectFileName);

            foreach (FindInFilesSearchResult fileResult in sortedByName)
            {
                TreeListItem node;

                // A condition entry gets no match count in its text. Its Tag holds event args with
                // an empty MatchLocation rather than the result itself, and a null name becomes
                // "".
                if (fileResult.FileType != ResultType.Condition)
                {
                    node = new TreeListItem($"{fileResult.File.ProjectFileName} ({fileResult.MatchesInFile.Count})")
                    {
                        Tag = fileResult
                    };
                }
                else
                {
                    node = new TreeListItem(fileResult.File.ProjectFileName ?? "")
                    {
                        Tag = new FindInFilesResultEventArgs(fileResult.File, new MatchLocation(), fileResult.FileType, fileResult.PreambleLength)
                    };
                }
                
                // nodes sorted already so results within file are in order
                var matchesInFile = new List<TreeListItem>();

                // Matches are ordered by the first line of their range. OrderBy is stable, so
                // matches on the same line keep their original order.
                IOrderedEnumerable<MatchLocation> sortedByLine = fileResult.MatchesInFile.OrderBy(m => m.LineRange.Item1);
                
                foreach (MatchLocation m in sortedByLine)
                {
                    // Columns are shown one-based, so ColumnNumber 0 displays as "1". The line
                    // number is shown unchanged.
                    var matchNode = new TreeListItem(m.FindResultTextToDisplay, m.LineRange.Item1.ToString(), (m.ColumnNumber + 1).ToString())
                    {
                        Tag = new FindInFilesResultEventArgs(fileResult.File, m, fileResult.FileType, fileResult.PreambleLength)
                    };

                    matchesInFile.Add(matchNode);
                }

                node.AddSubNodes(matchesInFile);

                // A result whose FileType is none of these five cases is built but never placed
                // under a heading.
                switch (fileResult.FileType)
                {
                    case ResultType.TestDeviceFile: testDeviceResults.Add(node); break;
                    case ResultType.CircuitCodeFile: circuitCodeResults.Add(node); break;
                    case ResultType.BSDLFile: bsdlResults.Add(node); break;
                    case ResultType.XJEaseLibraryFile: XJEaseLibraryResults.Add(node); break;
                    case ResultType.Condition: conditionResult.Add(node); break;
                }
            }

            // Heading counts add up match rows across the files. For example, files with 3 and 2
            // matches give "(5)".
            TreeListItem tdFilesNode = new TreeListItem($"Test Device Files ({testDeviceResults.SelectMany(n => n.SubNodes).Count()})")
                                                        { ExpandOnAdd = true };
            tdFilesNode.AddSubNodes(testDeviceResults);

            TreeListItem ccFilesNode = new TreeListItem($"Circuit Code Files ({circuitCodeResults.SelectMany(n => n.SubNodes).Count()})")
                                                        { ExpandOnAdd = true };
            ccFilesNode.AddSubNodes(circuitCodeResults);

            TreeListItem bsdlNode = new TreeListItem($"BSDL Files ({bsdlResults.SelectMany(n => n.SubNodes).Count()})")
                                                        { ExpandOnAdd = true };
            bsdlNode.AddSubNodes(bsdlResults);

            TreeListItem xjLibNode = new TreeListItem($"XJEase Library Files ({XJEaseLibraryResults.SelectMany(n => n.SubNodes).Count()})")
                                                        { ExpandOnAdd = true };
            xjLibNode.AddSubNodes(XJEaseLibraryResults);

            // The condition heading counts condition nodes, not matches.
            TreeListItem conditionFilesNode = new TreeListItem($"Test Conditions ({conditionResult.Count()})")
                                                        { ExpandOnAdd = true };
            conditionFilesNode.AddSubNodes(conditionResult);

            var output = new List<TreeListItem>()
            {
                tdFilesNode,
                ccFilesNode,
                bsdlNode,
                xjLibNode,
                conditionFilesNode
            };

            // The heading list is built eagerly, and Where filters it again each time the result
            // is enumerated.
            return output.Where(n => n.SubNodes.Any());
        }

        protected override void Dispose(bool disposing)
        {
            // The fonts are disposed and the flag is set before the base teardown, so a resize
            // raised during that teardown skips the column code.
            m_codePreviewFont.Dispose();
            m_modifiedFileCodePreviewFont.Dispose();

            m_disposed = true;

            base.Dispose(disposing);
        }

        private void NodeExpanding(object sender, TreeListComboEventArgs e)
        {
            // Records the top item before expansion changes the item list.
            m_currentTopItem = TopItem;
        }

        private void NodeExpanded(object sender, TreeListComboEventArgs e)
        {
            // The top item is restored only if one was recorded, so an empty list leaves the view
            // alone.
            if (m_currentTopItem != null)
            {
                TopItem = m_currentTopItem;
            }
        }
    }
}
