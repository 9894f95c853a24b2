using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using MELMELIA.AppsCommon;
using MELMELIA.AppsCommon.BusinessLayer.Controllers;
using MELMELIA.AppsCommon.PresentationLayer.Dialogs;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.Controllers;
using MELMELIA.Controls.Lists;
using MELMELIA.Controls.Validation;
using Xunit;

namespace MelUi.Tests
{
    [Collection("On screen")]
    public class ControlsBehaviourTests
    {
        /// <summary>
        /// The grid's pin-on-net search (devices and pins on nets) offers a device with the device
        /// itself, so picking it keeps the element instead of emptying the cell.
        /// </summary>
        [Fact]
        public void PinOnNetSearchOffersADeviceWithItsElement()
        {
            var device = new DeviceDescriptor("Board", "U1");
            var controller = new UpdatableNetlistElementController(
                Answers<IProjectChangedController>.Create(),
                Answers<IQueryNetController>.Create(),
                Answers<IQueryDeviceController>.Create(("GetDevicesInCircuit", _ => new[] { device })),
                Answers<IQueryPinController>.Create(("GetPinsInCircuit", _ => new PinDescriptor[0])));
            controller.Display = NetlistElementDisplay.Devices | NetlistElementDisplay.PinOnNets;

            var match = Assert.Single(controller.Search(10, "U1", out _, false));

            Assert.Same(device, match.Item);
        }

        /// <summary>
        /// The constant pin dialog opened on several pins at once (no single pin) shows their shared
        /// state.
        /// </summary>
        [Fact]
        public void PinDialogOnSeveralPinsShowsTheirState()
        {
            var queryPin = Answers<IQueryPinController>.Create(("GetPinsInCircuit", _ => new PinDescriptor[0]));
            using (var dialog = new PinStateDialog(queryPin))
            {
                dialog.SetPin(null, true, DriveValue.ONE, "held");

                Assert.Equal(DriveValue.ONE, dialog.SelectedState);
            }
        }

        /// <summary>
        /// Selecting a help contents path through a node whose children failed to load stops at that
        /// node, where its "Loading..." placeholder is left, and selects it.
        /// </summary>
        [Fact]
        public async Task SelectingThroughANodeWhoseLoadFailedSelectsThatNode()
        {
            var chip = Answers<IAsyncTreeViewNode>.Create(("get_Text", _ => "U1"));
            var board = Answers<IAsyncTreeViewNode>.Create(
                ("get_Text", _ => "Board"),
                ("get_HasChildren", _ => true),
                ("GetChildrenAsync", _ => Task.FromException<IEnumerable<IAsyncTreeViewNode>>(new IOException("offline"))));
            var root = Answers<IAsyncTreeViewNode>.Create(
                ("GetChildrenAsync", _ => Task.FromResult<IEnumerable<IAsyncTreeViewNode>>(new[] { board })));

            using (var tree = new AsyncTreeView())
            {
                tree.LoadError += (sender, e) => e.Handled = true;
                await tree.SetModelAsync(Answers<IAsyncTreeViewModel>.Create(("get_Root", _ => root)));

                await tree.SelectNodeAsync(new[] { board, chip });

                Assert.Equal("Board", tree.SelectedNode.Text);
            }
        }

        /// <summary>
        /// A header strip set to hidden shows again when it is set back to a shown style.
        /// </summary>
        [Fact]
        public void HiddenHeaderShowsAgainInAShownStyle()
        {
            using (var header = new HeaderStrip())
            {
                header.HeaderStyle = HeaderStripStyle.Hidden;
                header.HeaderStyle = HeaderStripStyle.Small;

                Assert.True(header.Visible);
            }
        }

        /// <summary>
        /// A dialog centred on a panel inside a form (Xvfb) sits over the panel's middle on screen.
        /// </summary>
        [Fact]
        public void DialogCentredOnAPanelInAFormSitsOverThePanel()
        {
            Point expected = Point.Empty, actual = Point.Empty;
            OnStaThread(() =>
            {
                using (var form = new Form { Size = new Size(500, 400), StartPosition = FormStartPosition.Manual, Location = new Point(100, 100) })
                {
                    var panel = new Panel { Location = new Point(120, 80), Size = new Size(200, 100) };
                    form.Controls.Add(panel);
                    form.Show();
                    ControlsOnScreenTests.Pump(300);

                    using (var dialog = new Form { Size = new Size(120, 60), FormBorderStyle = FormBorderStyle.None })
                    {
                        dialog.ShowCenteredInParent(panel);
                        ControlsOnScreenTests.Pump(300);

                        var panelOnScreen = panel.PointToScreen(Point.Empty);
                        expected = new Point(panelOnScreen.X + 100 - 60, panelOnScreen.Y + 50 - 30);
                        actual = dialog.Location;
                        dialog.Close();
                    }
                    form.Close();
                }
            });

            Assert.Equal(expected, actual);
        }

        /// <summary>
        /// Items added or inserted while a filter hides them come back when the filter is cleared
        /// with null.
        /// </summary>
        [Fact]
        public void ItemsHiddenByAFilterComeBackWhenTheFilterIsCleared()
        {
            var list = new XJBindingListView<Tuple<string>>(new[] { Tuple.Create("U1") });
            list.Filter = "Item1 = U1";
            list.Add(Tuple.Create("R1"));
            list.Insert(0, Tuple.Create("C1"));

            list.Filter = null;

            Assert.Equal(new[] { "U1", "R1", "C1" }, list.Cast<Tuple<string>>().Select(t => t.Item1));
        }

        /// <summary>
        /// Delete keeps read-only cells, and deletes every one of several selected rows.
        /// </summary>
        [Fact]
        public void GridDeleteKeepsReadOnlyCellsAndRemovesAllSelectedRows()
        {
            OnGrid(grid =>
            {
                grid.Columns[0].ReadOnly = true;
                grid[0, 0].Value = "U1";
                grid[1, 0].Value = "10k";
                grid.AllowCellDelete = true;
                grid[0, 0].Selected = true;
                grid[1, 0].Selected = true;
                grid.Press(Keys.Delete);
                Assert.Equal("U1", grid[0, 0].Value);
                Assert.Null(grid[1, 0].Value);

                grid[1, 3].Value = "4k7";
                grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                grid.AllowUserToDeleteRows = true;
                for (int i = 0; i < 3; i++)
                {
                    grid.Rows[i].Selected = true;
                }
                grid.Press(Keys.Delete);
                Assert.Equal("4k7", Assert.Single(grid.Rows.Cast<DataGridViewRow>()).Cells[1].Value);
            });
        }

        /// <summary>
        /// Pasting an HTML table keeps an empty (&amp;nbsp;) cell in its column, decodes entities,
        /// and stops at a row left without its closing tag.
        /// </summary>
        [Fact]
        public void GridPastesHtmlCellsInTheirColumnsDecoded()
        {
            OnGrid(grid =>
            {
                grid.CurrentCell = grid[0, 0];
                var data = new DataObject();
                data.SetData(DataFormats.Html, "<table><tr><td>U1</td><td>&nbsp;</td><td>A &amp; B</td></tr><tr><td>U2");
                Clipboard.SetDataObject(data);

                grid.Press(Keys.Control | Keys.V);

                Assert.Equal(new object[] { "U1", "", "A & B" }, new[] { grid[0, 0].Value, grid[1, 0].Value, grid[2, 0].Value });
            });
        }

        private class Grid : MultiEditDataGridView
        {
            public void Press(Keys keys) => OnPreviewKeyDown(new PreviewKeyDownEventArgs(keys));
        }

        /// <summary>
        /// Runs the check on a shown grid of three text columns and four rows.
        /// </summary>
        private static void OnGrid(Action<Grid> check)
        {
            OnStaThread(() =>
            {
                using (var form = new Form())
                {
                    var grid = new Grid { Dock = DockStyle.Fill, AllowUserToAddRows = false };
                    grid.Columns.Add("Designator", "Designator");
                    grid.Columns.Add("Value", "Value");
                    grid.Columns.Add("Comment", "Comment");
                    grid.Rows.Add(4);
                    form.Controls.Add(grid);
                    form.Show();
                    ControlsOnScreenTests.Pump(200);
                    check(grid);
                    form.Close();
                }
            });
        }

        /// <summary>
        /// Runs the body on a thread of its own in a single-threaded apartment, as WinForms needs, and
        /// fails with what it threw.
        /// </summary>
        private static void OnStaThread(Action body)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try
                {
                    body();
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
        }

        /// <summary>
        /// List view settings stored without widths, hidden columns or a sort order (both copies of
        /// the class) remap, and those parts stay unset.
        /// </summary>
        [Fact]
        public void ListViewSettingsStoredWithoutColumnsOrSortOrderRemap()
        {
            var settings = MELMELIA.Controls.Settings.ListViewSettings.FromXElement(new XElement("ListViewSettings"));
            var older = ListViewSettings.FromXElement(new XElement("ListViewSettings"));

            settings.Remap(i => i + 1);
            older.Remap(i => i + 1);

            Assert.Null(settings.SortOrder);
            Assert.Null(older.SortOrder);
        }

        /// <summary>
        /// An error about the items of a model's list shows on the list's control and names the
        /// item member.
        /// </summary>
        [Fact]
        public void ListItemErrorShowsOnTheListsControl()
        {
            var shown = new List<string>();
            var view = Answers<IDisplayValidationErrors>.Create(("SetError", a => { shown.Add($"{a[0]}: {a[1]} ({a[2]})"); return null; }));

            ModelValidator.ValidateModel(new PinTable(), view);

            Assert.Equal(new[] { "Pins: Pin numbers repeat (Number)" }, shown);
        }

        private sealed class PinTable : IValidate
        {
            public void Validate(List<ValidationResult> results) =>
                results.Add(new ListValidationResult("Pin numbers repeat", new[] { "Number" }, new ValidationContext(this) { MemberName = "Pins" }));
        }
    }
}
