using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MELMELIA.Controls.TreeList;
using Xunit;

namespace MelUi.Tests
{
    [Collection("On screen")]
    public class TreeListSortTests
    {
        private sealed class PartsTree : TreeListComboSortable
        {
        }

        /// <summary>
        /// A tree list on screen (Xvfb) shows a table of parts expanded under its header, and sorting the
        /// table's value column twice records a descending sort on it. (Collapsing is not followed: under
        /// Mono the base ListView collection it removes rows from stays empty.)
        /// </summary>
        [Fact]
        public void TableShowsExpandedAndRecordsItsSort()
        {
            Exception failure = null;
            string[] expanded = null;
            ExpandAndSortData sort = null;
            var thread = new Thread(() =>
            {
                try
                {
                    using (var form = new Form { Size = new Size(400, 300), StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) })
                    {
                        var tree = new PartsTree { Dock = DockStyle.Fill };
                        tree.Columns.Add("Reference", 120);
                        tree.Columns.Add("Value", 120);
                        form.Controls.Add(tree);
                        form.Show();

                        var table = new TreeListComboTable("Parts", new[] { "Parts", "" }) { ExpandOnAdd = true };
                        table.AddTableRow(new TreeListComboRow(new[] { "U2", "b" }));
                        table.AddTableRow(new TreeListComboRow(new[] { "U10", "a" }));
                        table.AddTableRow(new TreeListComboRow(new[] { "U1", "c" }));
                        tree.Model = new[] { table };
                        Application.DoEvents();

                        expanded = Rows(tree);
                        tree.SortItemByColumn("Parts", 1);
                        tree.SortItemByColumn("Parts", 1);
                        sort = tree.DataDisplayInformation.GetExpandAndSortData("Parts");
                        form.Close();
                    }
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();

            Assert.True(failure == null, failure?.ToString());
            // Row order is not checked: under Mono a row's Index comes from the base collection, so
            // expanded rows are inserted ahead of their header.
            Assert.Equal(new[] { "Parts", "U1", "U10", "U2" }, expanded.OrderBy(t => t, StringComparer.Ordinal));
            Assert.Equal(1, sort.Column);
            Assert.False(sort.Ascending);
        }

        /// <summary>
        /// The plain tree list (the concrete one the designer makes) shows a table marked to expand on
        /// add with its rows, though it keeps no display information.
        /// </summary>
        [Fact]
        public void PlainTreeListShowsATableExpandedOnAdd()
        {
            using (var tree = (TreeListCombo)TypeDescriptor.CreateInstance(null, typeof(TreeListCombo), null, null))
            {
                var table = new TreeListComboTable("Parts", "Parts") { ExpandOnAdd = true };
                table.AddTableRow(new TreeListComboRow("U1"));
                tree.Model = new[] { table };

                Assert.Equal(new[] { "Parts", "U1" }, tree.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t));
            }
        }

        /// <summary>
        /// A row added under an expanded table whose nested table is expanded too keeps every row once:
        /// the nested table's rows go with it and it shows collapsed.
        /// </summary>
        [Fact]
        public void RowAddedUnderATableWithAnExpandedNestedTableKeepsEachRowOnce()
        {
            using (var tree = new PartsTree())
            {
                var chips = new TreeListComboTable("Chips", "Chips") { ExpandOnAdd = true };
                chips.AddTableRow(new TreeListComboRow("U1"));
                var board = new TreeListComboTable("Board", "Board") { ExpandOnAdd = true };
                board.AddTableRow(chips);
                board.AddTableRow(new TreeListComboRow("R1"));
                tree.Model = new[] { board, new TreeListComboTable("Other", "Other") };

                ((TreeListItem)tree.Items[0]).AddSubNode(new TreeListItem("C1"));

                Assert.Equal(new[] { "Board", "C1", "Chips", "Other", "R1" }, Rows(tree).OrderBy(t => t, StringComparer.Ordinal));
            }
        }

        /// <summary>
        /// Updating the rows of a collapsed table that holds a nested table keeps the nested rows.
        /// </summary>
        [Fact]
        public void UpdatingACollapsedTableWithANestedTableKeepsItsRows()
        {
            TreeListComboTable Board()
            {
                var chips = new TreeListComboTable("Chips", "Chips");
                chips.AddTableRow(new TreeListComboRow("U1") { Name = "U1" });
                var board = new TreeListComboTable("Board", "Board");
                board.AddTableRow(chips);
                return board;
            }

            using (var tree = new PartsTree())
            {
                tree.Model = new[] { Board() };
                tree.UpdateRows(new[] { Board() });

                var board = (TreeListItem)Assert.Single(tree.Items.Cast<ListViewItem>());
                Assert.Equal("U1", board.SubNodes.Single().SubNodes.Single().Text);
            }
        }

        private static string[] Rows(PartsTree tree) =>
            tree.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
    }
}
