using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELMELIA.AppsCommon;
using MELMELIA.AppsCommon.BusinessLayer.Controllers;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.Controllers;
using Xunit;

namespace MelUi.Tests
{
    [Collection("On screen")]
    public class ControlsMendsTests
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
            Exception failure = null;
            Point expected = Point.Empty, actual = Point.Empty;
            var thread = new Thread(() =>
            {
                try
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
            Assert.Equal(expected, actual);
        }
    }
}
