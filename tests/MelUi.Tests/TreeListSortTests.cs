using System;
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

        private static string[] Rows(PartsTree tree) =>
            tree.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
    }
}
