using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.Selectors;
using MELMELIA.DI;
using MELMELIA.Controls.TreeList;
using MELMELIA.IO;
using MELMELIA.LayoutViewer.BusinessLayer;
using MELMELIA.LayoutViewer.BusinessLayer.Settings;
using MELMELIA.Odb;
using MELMELIA.Odb.Archive;
using Xunit;
using Layer = MELMELIA.Odb.Layer;

namespace MelViewers.Tests
{
    public class LayoutViewerTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "lv" + Guid.NewGuid().ToString("N"));

        public LayoutViewerTests()
        {
            Write("job/matrix/matrix",
                "STEP {\n COL=1\n NAME=pcb\n}\n" +
                Row(1, "COMPONENT", "comp_+_top") + Row(2, "SIGNAL", "top") + Row(3, "SIGNAL", "bottom") + Row(4, "COMPONENT", "comp_+_bot"));
            Write("job/misc/info", "JOB_NAME=demo\nUNITS=MM\n");
            Write("job/steps/pcb/eda/data", "HDR demo\nUNITS=MM\nLYR top bottom\nNET GND\nPKG R0805 1.27 -1 -0.5 1 0.5\nPIN 1 S -0.9 0 0 E S\nPIN 2 S 0.9 0 0 E S\n");
            Write("job/steps/pcb/layers/comp_+_top/components", "UNITS=MM\nCMP 0 10 20 0 N R1 RES\nTOP 0 9.1 20 0 N 0 0 R1-1\nTOP 1 10.9 20 0 N 0 0 R1-2\n");
        }

        public void Dispose() => Directory.Delete(m_folder, true);

        private static string Row(int row, string type, string name) =>
            $"LAYER {{\n ROW={row}\n CONTEXT=BOARD\n TYPE={type}\n NAME={name}\n POLARITY=POSITIVE\n}}\n";

        private void Write(string path, string text)
        {
            string full = Path.Combine(m_folder, path);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            File.WriteAllText(full, text);
        }

        /// <summary>The viewer's layer list for the board, the way the board controller fills it.</summary>
        private static LayerSelector LoadLayers(Step step, PerBoardSettings settings)
        {
            var colours = new LayerColours(new LayoutViewerSettings());
            colours.InitialiseLayers(step.Layers);
            colours.ApplySetting(settings);
            var selector = new LayerSelector(colours);
            selector.SetSettings(settings, true);
            selector.InitLayers(step.Layers.Select(l => (l.Type.ToString(), l.Name, colours.GetSystemDrawingColor(l.Name), l.IsImageLayer)).ToList());
            return selector;
        }

        [Fact]
        public void LoadsAnOdbJobIntoTheLayerModel()
        {
            using (var project = new OdbProject(ArchiveFactory.Get(new BaseIoContext(m_folder), "job")))
            {
                Step step = project.GetRootStepAsync().Result;
                LayerSelector layers = LoadLayers(step, new PerBoardSettings(step.Name));

                // Adjacent signal layers form one group; the top component layer is shown first.
                var rows = layers.RecalculateTreeModel().ToList();
                Assert.Equal(new[] { "comp_+_top", "Signal", "comp_+_bot" }, rows.Select(r => r.RowData[0]));
                Assert.Equal(new[] { "top", "bottom" }, ((TreeListComboTable)rows[1]).TableRows.Select(r => r.Name));
                Assert.Equal(new[] { "comp_+_top" }, layers.SelectedLayers);

                var component = step.Layers["comp_+_top"].GetComponentsAsync().Result.Single();
                Assert.Equal("R1", component.Reference);
            }
        }

        /// <summary>
        /// The viewer's net selector lists the board's nets under the category it asks for, and an added filter
        /// moves the nets it refuses out of the tree and brings them back when it is lifted.
        /// </summary>
        [Fact]
        public void TheNetSelectorListsTheBoardsNetsUnderItsCategoryAndFiltersThem()
        {
            var nets = new LayoutNetSelectorQueryService();
            nets.Initialise(new[] { new NetDescriptor("pcb", "GND"), new NetDescriptor("pcb", "VCC"), new NetDescriptor("pcb", "GND_A") }, "pcb");
            var builder = new ContainerBuilder();
            builder.RegisterInstance(nets).As<INetSelectorQueryService>();
            builder.RegisterType<NullDeviceSelectorQueryService>().As<IDeviceSelectorQueryService>();
            builder.RegisterType<NullViewToolStripItems>().As<IViewToolStripItems>();
            using (var container = builder.Build())
            using (var selector = new AllNetSelector())
            {
                new Autowirer(container).Wire(selector);
                selector.CreateCategoriesAndPopulate(CategoryName.AllNets, "pcb");
                string[] Listed() => selector.Test_TreeView.Nodes.Cast<TreeNode>().SelectMany(c => c.Nodes.Cast<TreeNode>().Select(n => c.Text + "/" + n.Text)).OrderBy(t => t).ToArray();

                Assert.Equal(new[] { "All Nets/GND", "All Nets/GND_A", "All Nets/VCC" }, Listed());
                selector.AdditionalFilter = n => n.NetName.StartsWith("GND");
                Assert.Equal(new[] { "All Nets/GND", "All Nets/GND_A" }, Listed());
                selector.AdditionalFilter = null;
                Assert.Equal(new[] { "All Nets/GND", "All Nets/GND_A", "All Nets/VCC" }, Listed());
            }
        }

        [Fact]
        public void SavedBoardSettingsAreRestoredOnReload()
        {
            using (var project = new OdbProject(ArchiveFactory.Get(new BaseIoContext(m_folder), "job")))
            {
                Step step = project.GetRootStepAsync().Result;
                var settings = new PerBoardSettings(step.Name);
                LoadLayers(step, settings).SelectMultipleLayers(new[] { "bottom" }, true, true);

                // The second load reads the saved selection: nothing falls back to the component layer.
                LayerSelector reloaded = LoadLayers(step, settings);
                Assert.Equal(new[] { "bottom" }, reloaded.SelectedLayers);
            }
        }

        [Fact]
        public void SpatialKeysEitherSideOfTheOriginAreKeptApartWhenSorted()
        {
            var left = new SpatialKey(0, -1, 0);
            var right = new SpatialKey(0, 1, 0);

            Assert.True(left.CompareTo(right) < 0);
            Assert.True(right.CompareTo(left) > 0);
            Assert.Equal(2, new System.Collections.Generic.SortedSet<SpatialKey> { left, right }.Count);
        }
    }
}
