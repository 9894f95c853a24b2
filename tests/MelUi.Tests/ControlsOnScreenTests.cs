using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MELMELIA.Controls;
using Xunit;

namespace MelUi.Tests
{
    [Collection("On screen")]
    public class ControlsOnScreenTests
    {
        /// <summary>
        /// Shows the list view, the multi-select tree and the input box dialog on screen (Xvfb),
        /// saves a screenshot, and checks that column sorting orders the rows by number-aware text.
        /// </summary>
        [Fact]
        public void ListTreeAndDialogShowAndListSortsNumbersByValue()
        {
            Exception failure = null;
            string[] sorted = null;
            string shot = Path.Combine(Path.GetTempPath(), "melui-controls.png");

            var thread = new Thread(() =>
            {
                try
                {
                    using (var form = new Form { Text = "MELMELIA controls", Size = new Size(640, 360), StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) })
                    {
                        var list = new MELMELIAListView { View = View.Details, Dock = DockStyle.Left, Width = 300, FullRowSelect = true };
                        list.Columns.Add("Reference", 120);
                        list.Columns.Add("Value", 120);
                        // Mono's ListViewItemCollection(owner), which MELMELIAListView.Items is made
                        // from, keeps a list of its own that the control never shows, so the rows go
                        // through the base collection.
                        ListView baseList = list;
                        foreach (var (reference, value) in new[] { ("U10", "FPGA"), ("U2", "CPLD"), ("R1", "10k"), ("U1", "MCU") })
                        {
                            baseList.Items.Add(new ListViewItem(new[] { reference, value }));
                        }
                        list.SortOrder = new ListViewSortOrder(0, true, -1, true);
                        list.ColumnSortingEnabled = true;

                        var tree = new MultiSelectTreeView { Dock = DockStyle.Fill };
                        var board = tree.Nodes.Add("Board");
                        board.Nodes.Add("U1");
                        board.Nodes.Add("U2");
                        board.Expand();

                        form.Controls.Add(tree);
                        form.Controls.Add(list);
                        form.Show();

                        var dialog = new InputBoxDialog { Title = "Rename", Prompt = "New name:", InputString = "U3", StartPosition = FormStartPosition.Manual, Location = new Point(330, 200) };
                        dialog.Show(form);
                        Pump(500);

                        using (var bitmap = new Bitmap(640, 360))
                        {
                            using (var g = Graphics.FromImage(bitmap))
                            {
                                g.CopyFromScreen(0, 0, 0, 0, bitmap.Size);
                            }
                            bitmap.Save(shot, ImageFormat.Png);
                        }

                        sorted = baseList.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                        dialog.Close();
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

            Assert.Null(failure);
            Assert.True(new FileInfo(shot).Length > 0);
            Assert.Equal(new[] { "R1", "U1", "U2", "U10" }, sorted);
        }

        internal static void Pump(int milliseconds)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
