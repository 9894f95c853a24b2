using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Lsm.Tests;
using Melnotro.HostStandIn;
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Composition.Unity;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Messaging.GalaSoft;
using Melnotro.LayerStackManager;
using Melnotro.LayerStackManager.Component;
using Melnotro.LayerStackManager.Components;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Module.PcbIntegration;
using Melnotro.LayerStackManager.Module.PcbIntegration.Providers;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.Component;
using Melnotro.LayerStackManager.UI.Services;
using Melnotro.LayerStackManager.UI.ViewModels;
using Xunit;

namespace LsmUi.Tests
{
    /// <summary>
    /// The layer stack editor plug-in (121) as the host runs it: started by its loader (095), and
    /// its stack-up of a board opened from and saved back to the host's board. The editor's window
    /// is WPF and does not run here; the board import and export under it do.
    /// </summary>
    public class LayerStackEditorTests : IDisposable
    {
        private const string Board =
            "Layer;SolderMask;Top Solder;0.4\nLayer;Signal;Top Layer;1.4\nLayer;Prepreg;Prepreg 1;5\nLayer;Plane;GND;1.4\n" +
            "Layer;Core;Core 1;40\nLayer;Signal;Bottom Layer;1.4\nLayer;SolderMask;Bottom Solder;0.4\n";

        private readonly string boardFile = Path.Combine(Path.GetTempPath(), "LsmUi.Tests." + Guid.NewGuid().ToString("N") + ".PcbDoc");
        private readonly LsmHost host;
        private readonly ILayerStackManagerComponent lsm;
        private readonly PcbBoard board;

        public LayerStackEditorTests()
        {
            File.WriteAllText(boardFile, Board);
            // The host with its PCB server (which the editor asks for layer sets), and a board of it.
            var client = new HostClient(new IniFile(null), new StringWriter());
            DXP.GlobalVars.Client = client;
            client.StartServer(PcbServer.Name);
            board = PcbBoard.Read(boardFile);

            // The stack-up component and its technologies, loaded the way the editor's module loads them.
            host = new LsmHost();
            lsm = host.Lsm;
        }

        public void Dispose()
        {
            host.Dispose();
            File.Delete(boardFile);
        }

        /// <summary>The board's stack-up as the editor's PCB document opens it (LsmPcbDocument.CreateStackupDocument).</summary>
        private IStackupDocument OpenStackup()
        {
            var services = new PcbStackupIntegrationServicesProvider(lsm, new PcbLayerStackProviderManager(),
                HostObject.Wrap<PCBInterfaces.IPCB_Board4>(board), Path.GetFileName(boardFile) + ".pcbstackup");
            return lsm.CreateStackupDocument(services);
        }

        [Fact]
        public void Loader_StartsTheEditorFromTheFolderTheLegacyOptionNames()
        {
            foreach (var option in new[] { "true", "false" })
            {
                var host = new ProcessStartInfo("mono", "\"" + typeof(HostClient).Assembly.Location + "\" CSharpPlugin.dll LayerStackManager OpenPcbLayerStack --option Legacy.PCB.LSM=" + option + " --exit")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                };
                // The loader joins its folder and the editor's with a backslash.
                host.EnvironmentVariables["MONO_IOMAP"] = "all";
                string output;
                using (var process = Process.Start(host))
                {
                    output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                }
                // The editor's command then needs WPF (its documents hold WPF windows), which Mono lacks: only the start is checked.

                var folder = option == "true" ? "LayerStackManager" : "LayerStackManager2";
                Assert.Matches(@"\[server\] LayerStackManager started as LayerStackManager from .*[\\/]" + folder + @"[\\/]Melnotro\.LayerStackManager\.Module\.dll", output);
            }
        }

        [Fact]
        public void BoardStackup_OpensWithTheBoardsLayers()
        {
            using (var stackup = OpenStackup())
            {
                var layers = stackup.Stackup.DefaultStack.Layers;
                Assert.Equal(new[] { "Top Solder", "Top Layer", "Prepreg 1", "GND", "Core 1", "Bottom Layer", "Bottom Solder" }, layers.Select(l => l.Name));
                Assert.Equal(new[] { StandardLayerSchemaTypes.SignalLayerTypeId, StandardLayerSchemaTypes.PrepregLayerTypeId, StandardLayerSchemaTypes.PlaneLayerTypeId, StandardLayerSchemaTypes.CoreLayerTypeId },
                    layers.Skip(1).Take(4).Select(l => l.TypeId));
                Assert.Equal(40, layers[4].Thickness.ConvertTo(Melnotro.Data.Dimensional.LengthUnit.Mil).Value, 3);
                // Layers and the stack keep the board's ids.
                Assert.Equal(board.MasterStack.Layers.Select(l => new Guid(l.Id())), layers.Select(l => l.Id));
                Assert.Equal(new Guid(board.MainStack.Id()), stackup.Stackup.DefaultStack.Id);
            }
        }

        [Fact]
        public void EditedStackup_IsSavedBackToTheBoard()
        {
            Guid prepregId;
            using (var stackup = OpenStackup())
            {
                var stack = stackup.Stackup.DefaultStack;
                var core = stack.Layers.Single(l => l.Name == "Core 1");
                prepregId = stackup.DocumentEditor.LayerEditor.InsertDefaultLayer(StandardLayerSchemaTypes.PrepregLayerTypeId, stack.Id, core.Id, false).Id;
                stackup.Save();
            }

            // The board got the new dielectric under the core, and the stack-up reopens from it.
            // (Saving also adds the paste masks beside the solder masks.)
            var added = board.MasterStack.Layers.SkipWhile(l => l.Name != "Core 1").ElementAt(1);
            Assert.Equal(prepregId, new Guid(added.Id()));
            Assert.Equal("Prepreg", added.Kind);
            Assert.True(board.MainStack.Enabled.Contains(added));
            Assert.NotNull(board.MasterStack.CustomData);
            using (var reopened = OpenStackup())
            {
                var layers = reopened.Stackup.DefaultStack.Layers;
                Assert.Equal(prepregId, layers[5].Id);
                Assert.Equal(8, layers.Count);
            }
        }

        /// <summary>The editor's stacks list (038) on a stack-up document, under a document view model not yet initialized.</summary>
        private LayerStacksViewModel OpenStacksList(IStackupDocument document, Guid? selectedStackId)
        {
            var container = new UnityContainerAdapter();
            container.Configure(config =>
            {
                config.RegisterInstance<IStackupDocumentInternal>((IStackupDocumentInternal)document);
                config.RegisterInstance<ILayerStackManagerUIComponent>(new LsmUIComponentStandIn(lsm));
                config.RegisterType<IMessenger, GalaSoftMessenger>(LifetimePolicy.Singleton);
            });
            var documentViewModel = new DocumentSettingsDialogViewModel(container, string.Empty, "Stackup") { SelectedStackId = selectedStackId };
            return new LayerStacksViewModel(documentViewModel);
        }

        [Fact]
        public void StacksList_KeepsTheDocumentsSelectionOfAStackItDoesNotList()
        {
            using (var document = lsm.CreateNewStackupDocument())
            {
                var listed = document.Stackup.DefaultStack;
                var unlisted = document.DocumentEditor.StackEditor.InsertDefaultStack(null, false);
                var stacks = OpenStacksList(document, null);
                stacks.Stacks.Add(new LayerStackViewModel(stacks, listed, false));
                stacks.SelectedStack = stacks.Stacks[0];

                stacks.SelectedStackId = unlisted.Id;

                Assert.Null(stacks.SelectedStack);
                Assert.Equal(unlisted.Id, stacks.SelectedStackId);
                Assert.Equal(unlisted.Id, stacks.DocumentViewModel.SelectedStackId);
            }
        }

        [Fact]
        public void StacksList_ShowsTheDocumentsSelectedStackOnceLoaded()
        {
            using (var document = lsm.CreateNewStackupDocument())
            {
                var stack = document.Stackup.DefaultStack;
                var stacks = OpenStacksList(document, stack.Id);

                stacks.UpdateFromSource();

                Assert.Equal(stack.Id, stacks.SelectedStack?.Id);
                Assert.Equal(stack.Id, stacks.DocumentViewModel.SelectedStackId);
            }
        }

        [Fact]
        public void DocumentView_OpensWithoutATechnologyUIComponent()
        {
            using (var document = lsm.CreateNewStackupDocument())
            {
                var documentViewModel = OpenStacksList(document, null).DocumentViewModel;

                documentViewModel.Initialize();

                Assert.True(documentViewModel.IsInitialized);
                Assert.Null(documentViewModel.LayoutService);
            }
        }

        private sealed class LsmUIComponentStandIn : ILayerStackManagerUIComponent
        {
            public LsmUIComponentStandIn(ILayerStackManagerComponent lsm)
            {
                LayerStackManagerComponent = lsm;
            }

            public ILayerStackManagerComponent LayerStackManagerComponent { get; }
            public IComponent Owner => null;
            public IEnumerable<IComponent> Dependencies => Enumerable.Empty<IComponent>();
            public IComponentLoader ComponentLoader => null;
            public ILayerBrushResourceKeyProvider GetLayerBrushResourceKeyProvider() => null;
            public void Dispose() { }
        }
    }
}
