/*
 * Runs one board layout viewer window. It opens a board through OdbReader, fills the layer
 * collection with placeholders, builds the geometry selector, layer reader and net feature
 * converter over the same layers and cancel token, reads the two component layers and registers
 * the form and renderer events. After that it turns UI events (mouse, zoom, rotation, layer
 * toggles, selectors, image layers) into calls on the view, selection, opacity and colouring
 * services. Most view and selection changes also record an undoable command in CommandHistory and
 * then request a redraw. Background work runs through TaskPit, whose cancel token is checked
 * between open steps. Closing takes two passes: the first FormClosing is cancelled while tasks are
 * cancelled and drained, and the form is then closed again.
 */
namespace MELMELIA.LayoutViewer.Controllers
{
    using Autofac;
    using Common;
    using ColorMine.ColorSpaces;
    using Hwif;
    using MELMELIA.IO;
    using NetClasses;
    using Odb;
    using MELMELIA.LayoutViewer.Controllers;
    using MELMELIA.LayoutViewer.BusinessLayer;
    using BusinessLayer.Settings;
    using MELMELIA.LayoutViewer.PresentationLayer;
    using PresentationLayer;
    using ProjectClasses;
    using Settings;
    using Shapes;
    using SharpDX;
    using SharpDX.Direct2D1;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Reactive.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using MELMELIA.Errors;
    using T1 = MELMELIA.LayoutViewer.BusinessLayer.DeviceSelectionChangedEventArgs;
    using T2 = MELMELIA.LayoutViewer.BusinessLayer.NetSelectionChangedEventArgs;
    using MELMELIA.Utility;
    using MELMELIA.Odb.Rt;
    using MELMELIA.Controls.Settings;
    using MELMELIA.Controls.Selectors;
    using Color = System.Drawing.Color;
    using Point = System.Drawing.Point;
    using Component = MELMELIA.LayoutViewer.Shapes.Component;
    using Units = MELMELIA.LayoutViewer.BusinessLayer.Units;
    using Layer = MELMELIA.Odb.Layer;

    [Lifetime(Lifetime.InstancePerLifetimeScope, LifetimeScope.LayoutFormController)]
    internal class LayoutBoardController : IDisposable
    {
        /// <summary>
        /// Binary semaphore (initial and maximum count 1) shared by ColourPinsAsync and
        /// ColourNetsAsync, so only one colouring sequence changes layer suppression and object
        /// colours at a time; it is disposed in Dispose.
        /// </summary>
        private readonly SemaphoreSlim m_colorSemaphore = new SemaphoreSlim(1, 1);
        private readonly IImageLayerEditController m_imageLayerEditController;
        private readonly LayoutFormLauncher m_layoutFormLauncher;
        private readonly WarningsForm.Factory m_warningsFormFactory;
        /// <summary>
        /// Created in the constructor and passed to the layer reader and to on-demand layer loads;
        /// Progress&lt;T&gt; raises ProgressChanged on the SynchronizationContext captured when it
        /// was constructed.
        /// </summary>
        private readonly Progress<ProgressReport> m_progress;
        private readonly IndexedGeometryCache m_indexingCache;
        private readonly IProgressReporter m_progressReporter;
        private readonly IRenderTaskManager m_renderTaskManager;
        private readonly IViewManager m_viewManager;
        private readonly CommandHistory m_commandHistory;
        private readonly PrintService m_printService;
        private readonly IBoundsService m_boundsService;
        private readonly ISelectionManager m_selectionManager;
        private readonly ILayerSelector m_layerSelector;
        private readonly ModeServiceFactory m_modeServiceFactory;
        private readonly LayoutForm m_layoutForm;
        private readonly LayoutViewerState m_layoutViewerState;
        private readonly Factory m_direct2dFactory;
        private readonly ILayerCollection m_layers;
        private readonly IColouringManager m_colouringManager;
        private readonly INetSelectorQueryService m_netSelectorQueryService;
        private readonly IDeviceSelectorQueryService m_deviceSelectorQueryService;
        /// <summary>
        /// Replaced on every mouse mode change by CreateModeService, which exits and disposes the
        /// previous instance first. It is null until DisplayBoard runs during open, and the
        /// handlers that call it without a null check are only registered by that same call.
        /// </summary>
        private ModeServiceBase m_modeService;
        /// <summary>
        /// Starts as a default instance and is replaced by SetSettings; UnitsButton_Click writes
        /// the chosen unit abbreviation back into whichever instance is current.
        /// </summary>
        private PerBoardSettings m_perBoardSettings = new PerBoardSettings();
        private GeometrySelector m_geometrySelector;
        /// <summary>
        /// Last location handled by RenderControl_MouseMove, compared against the next event so a
        /// repeat at the same point is dropped once; null means there is nothing to compare
        /// against.
        /// </summary>
        private Point? m_lastMouseMoveLocation;
        private OdbReader m_odbReader;
        /// <summary>
        /// Window state seen by the last Layout event. It starts at the enum's zero value, Normal,
        /// and is used to notice a restore from Minimized.
        /// </summary>
        private FormWindowState m_windowState;
        private bool m_isDisposed;
        private WarningsForm m_warningsForm;
        /// <summary>
        /// Set only after CloseAsync has drained the task pit. Once true, FormClosing stops
        /// cancelling the close and CloseAsync returns at once.
        /// </summary>
        private bool m_isDrained;
        private readonly IOpacityManager m_opacityManager;
        private readonly LayerColours m_layerColours;
        private NetFeatureConverter m_netFeatureConverter;
        private LayerReader m_layerReader;
        private LayoutViewerSettings m_layoutViewerSettings;
        /// <summary>
        /// UTC time of the last SizeChanged; mouse moves within 100 ms of it are ignored.
        /// </summary>
        private DateTime LastTimeFormResized;
        /// <summary>
        /// Its CancelToken is handed to the reader, geometry selector, layer reader and net feature
        /// converter built in OpenAsync, so a single Cancel reaches all of them. DetachFormAsync
        /// and CloseAsync both cancel it.
        /// </summary>
        private readonly TaskPit m_taskPit;
        /// <summary>
        /// Set by RegisterFormEvents so repeated AttachForm calls do not add the closing and
        /// warnings handlers twice.
        /// </summary>
        private bool m_formEventsAreRegistered;
        /// <summary>
        /// True from a left button press on the render control until its release; MouseUp ignores a
        /// release with no matching press, and the wheel is ignored while it is true.
        /// </summary>
        private bool m_mouseDown;

        public IRenderer Renderer { get; }

        /// <summary>
        /// Only stores the injected services and takes the form from the launcher; no board is
        /// loaded until one of the OpenAsync overloads runs.
        /// </summary>
        public LayoutBoardController(
            LayoutFormLauncher launcher,
            LayoutViewerState state,
            IRenderer renderer,
            WarningsForm.Factory warningsFormFactory,
            IImageLayerEditController imageLayerEditController,
            TaskPit taskPit,
            IProgressReporter progressReporter,
            IRenderTaskManager renderTaskManager,
            IViewManager viewManager,
            CommandHistory commandHistory,
            IBoundsService boundsService,
            ISelectionManager selectionManager,
            IndexedGeometryCache indexingCache,
            ILayerSelector layerSelector,
            ModeServiceFactory modeServiceFactory,
            Factory direct2dFactory,
            PrintService printService,
            IOpacityManager opacityManager,
            ILayerCollection layers,
            IColouringManager colouringManager,
            LayerColours layerColours,
            LayoutViewerSettings layoutViewerSettings,
            INetSelectorQueryService netSelectorQueryService,
            IDeviceSelectorQueryService deviceSelectorQueryService)
        {
            m_layoutFormLauncher = launcher;
            m_warningsFormFactory = warningsFormFactory;
            m_progressReporter = progressReporter;
            m_renderTaskManager = renderTaskManager;
            m_viewManager = viewManager;
            m_commandHistory = commandHistory;
            m_boundsService = boundsService;
            m_imageLayerEditController = imageLayerEditController;
            m_selectionManager = selectionManager;
            m_indexingCache = indexingCache;
            m_layerSelector = layerSelector;
            m_modeServiceFactory = modeServiceFactory;
            m_layoutViewerState = state;
            m_layoutForm = launcher.LayoutForm;
            Renderer = renderer;
            m_taskPit = taskPit;
            m_direct2dFactory = direct2dFactory;
            m_printService = printService;
            m_layers = layers;
            m_colouringManager = colouringManager;

            // The progress handler is attached once here and forwards every report to the progress
            // reporter for the lifetime of the controller.
            m_progress = new Progress<ProgressReport>();
            m_progress.ProgressChanged += ProgressChanged;
            m_opacityManager = opacityManager;
            m_layerColours = layerColours;
            m_layoutViewerSettings = layoutViewerSettings;
            m_netSelectorQueryService = netSelectorQueryService;
            m_deviceSelectorQueryService = deviceSelectorQueryService;
        }

        #region IDisposable implementation
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Releases the reader, the current mode service and the colour semaphore, and empties the
        /// command history so commands holding references to board objects are dropped. The
        /// renderer is not disposed here; LayoutForm_FormClosed does that.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed && disposing)
            {
                m_odbReader?.Dispose();
                m_modeService?.Dispose();
                m_colorSemaphore.Dispose();
                m_commandHistory.Clear();
            }
            m_isDisposed = true;
        }
        #endregion

        /// <summary>
        /// Picks the Units member whose abbreviation equals the stored DisplayUnits text. If none
        /// matches, FirstOrDefault yields default(Units), the enum's zero value. The layer selector
        /// then receives the same settings together with the loadLayers flag.
        /// </summary>
        public void SetSettings(PerBoardSettings settings, bool loadLayers)
        {
            m_perBoardSettings = settings;
            m_layoutViewerState.SetUnits(
                Reflection.EnumExtensions.GetValues<Units>().FirstOrDefault(unit => unit.GetAbbreviation() == m_perBoardSettings.DisplayUnits));
            m_layerSelector.SetSettings(settings, loadLayers);
        }

        /// <summary>
        /// Toggles units based on the button's current text: text equal to the millimetres
        /// abbreviation switches to inches, and any other text switches to millimetres. The new
        /// abbreviation goes to the button, the viewer state and the per-board settings.
        /// </summary>
        private void UnitsButton_Click(object sender, EventArgs e)
        {
            Units toUnits = Units.Millimetres;
            if (m_layoutForm.UnitsButton.Text == Units.Millimetres.GetAbbreviation())
            {
                toUnits = Units.Inches;
            }

            m_layoutForm.UnitsButton.Text = toUnits.GetAbbreviation();
            m_layoutViewerState.SetUnits(toUnits);
            m_perBoardSettings.DisplayUnits = toUnits.GetAbbreviation();
        }

        public async Task OpenAsync(IProject project, string boardName)
        {
            await OpenAsync(project, boardName, null);
        }

        /// <summary>
        /// A null filename opens the board through the project; otherwise the file is opened
        /// through a BaseIoContext built with ".". Each cancellation check returns normally, so a
        /// cancelled open completes without error and leaves whatever was built so far.
        /// </summary>
        private async Task OpenAsync(IProject project, string boardName, string filename)
        {
            // Reset the form's warning count, board name and controls before loading, so nothing
            // from a previous board stays on screen.
            m_layoutForm.WarningCount = 0;
            m_layoutForm.Board = boardName;
            m_layoutForm.ShowControls(true);

            SetCursorByMouseMode();
            OpacifyAll();

            try
            {
                Renderer.Initialise(m_layoutForm.RenderControl);
                // The reader gets the shared cancel token and layer colours. The licence check
                // needs this instance because it depends on whether the board comes from a pack
                // file.
                m_odbReader = new OdbReader(project, boardName, m_direct2dFactory, m_taskPit.CancelToken, m_layerColours);
                PerformLicenceCheck(m_odbReader);

                if (filename == null)
                {
                    await m_odbReader.OpenAsync();
                }
                else
                {
                    await m_odbReader.OpenAsync(new BaseIoContext("."), filename);
                }

                if (m_taskPit.CancelToken.IsCancellationRequested)
                {
                    return;
                }

                // The counter lives in the lambda's closure; each warning increments it and writes
                // the total to the form on the synchronization context that is current here.
                int warningCount = 0;
                m_odbReader.Warnings
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(_ => m_layoutForm.WarningCount = ++warningCount);

                // Order matters. The root step is set first, then every ODB layer gets a
                // placeholder, then the selector, reader and converter are built over that same
                // collection.
                await m_odbReader.SetRootStep();
                InitLayerCollection();
                m_geometrySelector =
                    new GeometrySelector(Renderer, m_odbReader, m_indexingCache, m_taskPit.CancelToken, m_layers);
                m_layerReader =
                    new LayerReader(m_taskPit.CancelToken, m_layers, m_odbReader, m_geometrySelector, Renderer, m_progressReporter, m_progress);
                m_netFeatureConverter = new NetFeatureConverter(m_odbReader, m_geometrySelector, m_layers, m_layerReader, m_taskPit.CancelToken);
                // Both component layers are read before the profile, home view and first display,
                // so components are present when the board first appears.
                await m_layerReader.ReadLayerAsync("comp_+_top");

                if (m_taskPit.CancelToken.IsCancellationRequested)
                {
                    return;
                }

                await m_layerReader.ReadLayerAsync("comp_+_bot");

                if (m_taskPit.CancelToken.IsCancellationRequested)
                {
                    return;
                }

                // The profile and home bounds are set before GoToHomeView, and DisplayBoard
                // registers the render events and creates the first mode service.
                await CreateProfileAndSetBounds();
                m_viewManager.GoToHomeView();
                DisplayBoard();
                if (m_taskPit.CancelToken.IsCancellationRequested)
                {
                    return;
                }

                // The selector index is built after the board is displayed, so the board can be
                // seen before the net, component and pin lists and the selectors are filled.
                await m_geometrySelector.InitialiseAsync();
                m_layoutFormLauncher.NetlistController.SetLists(
                    m_geometrySelector.NetDescriptors, m_geometrySelector.ComponentDescriptors, m_geometrySelector.PinDescriptors);
                PopulateSelectors();
                if (m_taskPit.CancelToken.IsCancellationRequested)
                {
                    return;
                }
            }
            catch (Exception e) when (e is IOException || e is OdbException || e is SharpDXException)
            {
                throw new LayoutViewerException(e.Message, e);
            }
        }

        /// <summary>
        /// No licence is needed for boards read from a pack file. Otherwise either module is
        /// enough: the second checkout is tried only when the first returns false, and a
        /// LicensingException from either one becomes a LayoutViewerException.
        /// </summary>
        private static void PerformLicenceCheck(OdbReader reader)
        {
            if (reader.RunningFromPackFile)
            {
                return;
            }
            try
            {
                if (!Licensing.Checkout(AuthModule.MelmeliaDesignStudio) && !Licensing.Checkout(AuthModule.MelmeliaHwif))
                {
                    throw new LayoutViewerException("No licence was found for this application.");
                }
            }
            catch (LicensingException e)
            {
                throw new LayoutViewerException(e.Message, e);
            }
        }

        private async Task CreateProfileAndSetBounds()
        {
            // The profile is placed on the renderer before SetHomeBounds is called.
            Renderer.Profile = await m_odbReader.GetProfileAsync();
            m_boundsService.SetHomeBounds();
        }

        /// <summary>
        /// Called from another thread, it re-posts itself to the form's thread with BeginInvoke and
        /// returns before the attach has happened.
        /// </summary>
        public void AttachForm()
        {
            if (m_layoutForm.InvokeRequired)
            {
                m_layoutForm.BeginInvoke(new Action(AttachForm));
                return;
            }

            m_layoutForm.Controller = this;
            m_layoutForm.State = m_layoutViewerState;
            m_layoutForm.EnsureVisible();
            RegisterFormEvents();
        }

        /// <summary>
        /// Stops input handling first, then cancels pit tasks and renderer work, and removes the
        /// form events last. Unlike CloseAsync, it does not wait for the pit to drain.
        /// </summary>
        public async Task DetachFormAsync()
        {
            m_modeService?.Exit();
            UnRegisterRenderEvents();
            m_warningsForm?.Close();
            m_taskPit.Cancel();
            if (Renderer != null)
            {
                await Renderer.CancelAllAsync();
            }

            UnRegisterFormEvents();
        }

        public void BeginTask(Func<Task> taskFunc)
        {
            m_taskPit.Begin(taskFunc);
        }

        /// <summary>
        /// The old selection is copied before clearing so CommandClearSelection can restore it on
        /// undo. The form's net and device selectors are cleared too, so the lists agree with the
        /// board.
        /// </summary>
        public void ClearSelection()
        {
            IHighlightable[] oldSelection = m_selectionManager.GetSelectedItems().ToArray();
            m_selectionManager.ClearSelection();
            m_layoutForm.NetSelector.ClearSelection();
            m_layoutForm.DeviceSelector.ClearSelection();
            m_modeService.SetTransients();

            CommandClearSelection command = new CommandClearSelection(oldSelection, m_selectionManager, m_opacityManager);
            m_commandHistory.Add(command);
            m_renderTaskManager.Redraw();
        }

        public void OpacifyAll()
        {
            // 1 is fully opaque; the display methods lower these values to the muted setting.
            m_opacityManager.ComponentOpacity = 1F;
            m_opacityManager.NetOpacity = 1F;
        }

        /// <summary>
        /// Every shape and line on every geometry layer gets Color.Empty; highlight flags are
        /// cleared only when asked. The two component layers then get their configured colours
        /// back, and all layer colour suppression is lifted.
        /// </summary>
        public void ResetColours(bool clearHighlights)
        {
            foreach (IGeometryLayer layer in m_layers.GeometryLayers)
            {
                foreach (Shape shape in layer.Shapes)
                {
                    shape.Colour = Color.Empty;
                    if (clearHighlights)
                    {
                        shape.IsHighlighted = false;
                    }
                }

                foreach (Line line in layer.Lines)
                {
                    line.Colour = Color.Empty;
                    if (clearHighlights)
                    {
                        line.IsHighlighted = false;
                    }
                }
            }

            SetComponentLayerColour("comp_+_top", m_layerColours.GetColour("comp_+_top").ToSystemDrawingColor());
            SetComponentLayerColour("comp_+_bot", m_layerColours.GetColour("comp_+_bot").ToSystemDrawingColor());
            m_layerSelector.ClearLayerSuppression();
        }

        /// <summary>
        /// Names not present in the layer collection are ignored. For a known layer, suppression is
        /// applied before the colour is set.
        /// </summary>
        public void SetComponentColours(string layer, Color colour)
        {
            if (m_layers.Keys.Contains(layer))
            {
                m_layerSelector.SuppressLayerColours(new List<string> { layer });
                SetComponentLayerColour(layer, colour);
            }
        }

        public async Task ColourPinsAsync(IEnumerable<NCPin> pins, Color colour, bool highlight, DFTView view)
        {
            // Components are dimmed to 0.15 before the pin features are awaited, so the dimming
            // stays even if the lookup finds no pins.
            m_opacityManager.ComponentOpacity = 0.15F;

            (IEnumerable<string> padLayers, List<Shape> shapes) = await m_netFeatureConverter.GetPinFeatures(pins, view);
            // Highlight flags are set outside the semaphore, right after the lookup.
            if (highlight)
            {
                foreach (Shape shape in shapes)
                {
                    shape.IsHighlighted = true;
                }
            }

            // The semaphore makes colouring calls run one at a time. Suppressing layer colours,
            // activating layers, setting colours and hiding objects must not interleave between
            // two concurrent calls. The features are fetched before entering, so the slow lookup
            // is outside the lock. Release is in a finally block, so an exception inside the lock
            // does not leave the semaphore held.
            await m_colorSemaphore.WaitAsync();
            try
            {
                // Only the layers that carry the pins' pads have their colours suppressed, are
                // switched on and have their uncoloured objects hidden.
                m_layerSelector.SuppressLayerColours(padLayers);
                IEnumerable<string> not_used = padLayers.Where(l =>
                    l == "comp_+_top" && view != DFTView.Bottom ||
                    l == "comp_+_bot" && view != DFTView.Top);
                IEnumerable<string> selectedLayers = padLayers.Union(not_used);
                ActivateLayers(selectedLayers);
                // Pins yield only shapes, so an empty line list is passed.
                m_colouringManager.SetObjectColours(colour, shapes, new List<Line>());

                m_colouringManager.HideUncolouredObjects(padLayers);
            }
            finally
            {
                m_colorSemaphore.Release();
            }
        }

        /// <summary>
        /// Features are fetched and highlighted before the semaphore is taken. Inside it, the
        /// layers carrying the nets have their colours suppressed. displayComponents adds the
        /// connected components' layers and also selects those components. activateLayers only
        /// controls whether the layers are switched on; colouring and hiding happen in either case.
        /// </summary>
        public async Task ColourNetsAsync(IEnumerable<NCNet> nets, Color colour, bool displayComponents, bool activateLayers, bool highlight)
        {
            var (shapes, lines, selectedLayers, _) = await m_netFeatureConverter.GetNetFeaturesAsync(nets);
            if (highlight)
            {
                foreach (Shape shape in shapes)
                {
                    shape.IsHighlighted = true;
                }

                foreach (Line line in lines)
                {
                    line.IsHighlighted = true;
                }
            }

            await m_colorSemaphore.WaitAsync();
            try
            {
                m_layerSelector.SuppressLayerColours(selectedLayers);
                if (displayComponents)
                {
                    // This await runs while the semaphore is held, and it can load component
                    // layers from the reader.
                    IEnumerable<string> layers = await GetConnectedComponentLayers(nets);
                    selectedLayers = selectedLayers.Union(layers);
                }
                if (activateLayers)
                {
                    ActivateLayers(selectedLayers);
                }

                m_colouringManager.SetObjectColours(colour, shapes, lines);

                m_colouringManager.HideUncolouredObjects(selectedLayers);
            }
            finally
            {
                m_colorSemaphore.Release();
            }
        }

        private void ActivateLayers(IEnumerable<string> selectedLayers)
        {
            m_layerSelector.SelectMultipleLayers(selectedLayers, true);
        }

        /// <summary>
        /// The disposable from CreateSelectionCommand spans the awaited lookup and is disposed even
        /// if it throws. The net features go into the second argument of SetSelected, the one
        /// DisplayNetsAsync leaves null.
        /// </summary>
        public async Task ClearNetsAsync(IEnumerable<NCNet> nets)
        {
            using (CreateSelectionCommand())
            {
                var (netShapes, netLines, _, _) = await m_netFeatureConverter.GetNetFeaturesAsync(nets);
                var toClear = netShapes.Concat<IHighlightable>(netLines);
                m_selectionManager.SetSelected(null, toClear);
            }
        }

        /// <summary>
        /// Optionally clears the selection, selects every shape and line of the nets, and
        /// optionally adds the connected components' layers. The view then zooms to the selection
        /// and switches those layers on.
        /// </summary>
        public async Task DisplayNetsAsync(IEnumerable<NCNet> nets, bool clearSelection, bool displayComponents)
        {
            using (CreateSelectionCommand())
            {
                if (clearSelection)
                {
                    m_selectionManager.ClearSelection();
                }

                var (netShapes, netLines, selectedLayers, _) = await m_netFeatureConverter.GetNetFeaturesAsync(nets);
                IEnumerable<IHighlightable> selected = netShapes.Concat<IHighlightable>(netLines);
                m_selectionManager.SetSelected(selected, null);
                if (displayComponents)
                {
                    IEnumerable<string> layers = await GetConnectedComponentLayers(nets);
                    selectedLayers = selectedLayers.Union(layers);
                }

                // Components are muted only when a component layer is involved. For example, nets
                // on a signal layer plus "comp_+_top" mute both components and nets, while nets on
                // signal layers alone mute only nets.
                if (selectedLayers.Contains("comp_+_top") || selectedLayers.Contains("comp_+_bot"))
                {
                    m_opacityManager.ComponentOpacity = m_layoutViewerSettings.MutedOpacity;
                }

                m_opacityManager.NetOpacity = m_layoutViewerSettings.MutedOpacity;
                m_viewManager.ZoomToSelection();
                ActivateLayers(selectedLayers);
                m_renderTaskManager.Redraw();
            }
        }

        public async Task ClearDevicesAsync(IEnumerable<DeviceRef> devices)
        {
            using (CreateSelectionCommand())
            {
                // Only the device references are used; the layers they were found on are
                // discarded.
                var (deviceShapes, _) = await GetDeviceComponentsAsync(devices.Select(d => d.Reference));
                m_selectionManager.SetSelected(null, deviceShapes);
            }
        }

        /// <summary>
        /// Every pin of every net is taken, the owning components are deduplicated, and their
        /// references go to SelectDevicesAsync. This also adds those components to the selection,
        /// not just returns their layers.
        /// </summary>
        private Task<IEnumerable<string>> GetConnectedComponentLayers(IEnumerable<NCNet> nets)
        {
            IEnumerable<NCPin> connectedPins = nets.SelectMany(n => n.AllConnectedPins);
            IEnumerable<NCComponent> components = connectedPins.Select(p => p.Component).Distinct();
            IEnumerable<string> deviceRefs = components.Select(c => c.Reference);
            return SelectDevicesAsync(deviceRefs);
        }

        /// <summary>
        /// ConfigureAwait(false) means SetSelected may run on a thread-pool thread when the lookup
        /// does not complete synchronously.
        /// </summary>
        private async Task<IEnumerable<string>> SelectDevicesAsync(IEnumerable<string> deviceRefs)
        {
            (List<Component> components, HashSet<string> layers) =
                await GetDeviceComponentsAsync(deviceRefs).ConfigureAwait(false);
            m_selectionManager.SetSelected(components, null);
            return layers;
        }

        /// <summary>
        /// Selects the components, zooms to the selection and switches on the component layers
        /// where they were found.
        /// </summary>
        public async Task DisplayDevicesAsync(IEnumerable<string> deviceRefs, bool clearSelection)
        {
            using (CreateSelectionCommand())
            {
                if (clearSelection)
                {
                    m_selectionManager.ClearSelection();
                }

                IEnumerable<string> layers = await SelectDevicesAsync(deviceRefs);
                m_viewManager.ZoomToSelection();
                ActivateLayers(layers);
                // Components are muted only when fully opaque, so an opacity that is already
                // lowered is kept.
                if (m_opacityManager.ComponentOpacity == 1)
                {
                    m_opacityManager.ComponentOpacity = m_layoutViewerSettings.MutedOpacity;
                }

                m_renderTaskManager.Redraw();
            }
        }

        private void PopulateSelectors()
        {
            PopulateNetSelector();
            PopulateDeviceSelector();
        }

        /// <summary>
        /// The query service is initialised only when it is a
        /// LayoutSelectorQueryService&lt;NetDescriptor&gt;; the selector is populated under "All
        /// Nets" either way.
        /// </summary>
        private void PopulateNetSelector()
        {
            LayoutSelectorQueryService<NetDescriptor> queryService = m_netSelectorQueryService as LayoutSelectorQueryService<NetDescriptor>;
            if (queryService != null)
            {
                queryService.Initialise(m_geometrySelector.NetDescriptors, m_layoutForm.Board);
            }

            m_layoutForm.NetSelector.CreateCategoriesAndPopulate("All Nets", m_layoutForm.Board);
        }

        /// <summary>
        /// The query service is initialised only when it is a
        /// LayoutSelectorQueryService&lt;DeviceDescriptor&gt;; the selector is populated with a
        /// single all-devices category either way.
        /// </summary>
        private void PopulateDeviceSelector()
        {
            LayoutSelectorQueryService<DeviceDescriptor> queryService = m_deviceSelectorQueryService as LayoutSelectorQueryService<DeviceDescriptor>;
            if (queryService != null)
            {
                queryService.Initialise(m_geometrySelector.ComponentDescriptors, m_layoutForm.Board);
            }

            m_layoutForm.DeviceSelector.CreateCategoriesAndPopulate(new[] { new AllDevicesCategory() });
        }

        /// <summary>
        /// Every selection-changing method wraps its work in a using block on this object, which is
        /// built from the history, selection, layer, view and opacity services.
        /// </summary>
        private IDisposable CreateSelectionCommand()
        {
            return new SelectionCommandCreator(m_commandHistory,
                m_selectionManager, m_layerSelector, m_viewManager, m_opacityManager);
        }

        /// <summary>
        /// For each reference, loaded component layers are searched first and the search stops at
        /// the first match. If none matches, unread layers (null values) are loaded one at a time,
        /// stored in the layer collection, and searched, stopping once found. For example, "U1"
        /// found on a loaded top layer adds U1 and "comp_+_top"; "R5" found only after loading the
        /// bottom layer adds R5 and that layer. References found nowhere add nothing, and the
        /// HashSet keeps each layer name once.
        /// </summary>
        private async Task<(List<Component> components, HashSet<string> layers)> GetDeviceComponentsAsync(
            IEnumerable<string> deviceRefs)
        {
            HashSet<string> layers = new HashSet<string>();
            List<Component> components = new List<Component>();
            Dictionary<string, IGeometryLayer> componentLayers = m_layers.ComponentLayerDictionary;
            foreach (string reference in deviceRefs)
            {
                Component component = null;
                foreach (KeyValuePair<string, IGeometryLayer> l in componentLayers.Where(l => l.Value != null))
                {
                    component = l.Value.Components.FirstOrDefault(c => c.Reference == reference);
                    if (component != null)
                    {
                        components.Add(component);
                        layers.Add(l.Key);
                        break;
                    }
                }

                if (component == null)
                {
                    // The unread layers are copied into a list before the loop writes loaded
                    // layers into the collection.
                    List<KeyValuePair<string, IGeometryLayer>> notRead = componentLayers.Where(l => l.Value == null).ToList();
                    foreach (KeyValuePair<string, IGeometryLayer> layer in notRead)
                    {
                        Layer odbLayer = m_odbReader.OdbLayers[layer.Key];
                        GeometryLayer loadedLayer =
                            await m_odbReader.GetGeometryLayerAsync(odbLayer, m_progress).ConfigureAwait(false);
                        m_layers[odbLayer.Name] = loadedLayer;
                        component = m_layers.TryGetGeometryLayer(odbLayer.Name).Components
                            .FirstOrDefault(c => c.Reference == reference);
                        if (component != null)
                        {
                            components.Add(component);
                            layers.Add(layer.Key);
                            break;
                        }
                    }
                }
            }

            return (components, layers);
        }

        /// <summary>
        /// Sets or clears the highlight flag on the outlines of the named pins. The pins and their
        /// components are not added to the selection here. Components are always muted and the
        /// pins' component layers are switched on.
        /// </summary>
        public async Task DisplayPinsAsync(IEnumerable<PinRef> pins, bool select, bool clearPrevious)
        {
            using (CreateSelectionCommand())
            {
                if (clearPrevious)
                {
                    m_selectionManager.ClearSelection();
                }

                (IEnumerable<Shape> pinShapes, HashSet<string> layers) = await GetPinShapesAsync(pins);
                foreach (Shape shape in pinShapes)
                {
                    shape.IsHighlighted = select;
                }

                m_viewManager.ZoomToSelection();
                ActivateLayers(layers);
                m_opacityManager.ComponentOpacity = m_layoutViewerSettings.MutedOpacity;
                m_renderTaskManager.Redraw();
            }
        }

        private void SetComponentLayerColour(string layer, Color colour)
        {
            // Only component layers take a colour this way; any other name is ignored.
            if (m_layers.ComponentLayerDictionary.ContainsKey(layer))
            {
                m_layerSelector.SetLayerColour(layer, colour);
            }
        }

        /// <summary>
        /// Device references are deduplicated before lookup. For each component found, only pins
        /// whose names appear in the requests for that device are kept, and their outlines are
        /// collected. For example, U1.1, U1.2 and R5.1 look up U1 and R5 once each, giving outlines
        /// for pins "1" and "2" of U1 and "1" of R5. Unknown pin names are dropped.
        /// </summary>
        private async Task<(IEnumerable<Shape> pins, HashSet<string> layers)> GetPinShapesAsync(
            IEnumerable<PinRef> pins)
        {
            IEnumerable<string> deviceRefs = pins.Select(d => d.Device.Reference).Distinct();
            (List<Component> components, HashSet<string> layers) =
                await GetDeviceComponentsAsync(deviceRefs).ConfigureAwait(false);
            IEnumerable<Shape> shapes = new List<Shape>();
            if (components.Count == 0)
            {
                return (shapes, layers);
            }

            foreach (Component component in components)
            {
                IEnumerable<PinRef> pinRefsForDevice = pins.Where(p => p.Device.Reference == component.Reference);
                IEnumerable<string> pinNames = pinRefsForDevice.Select(p => p.Pin);
                IEnumerable<Pin> devicePins = component.Pins.Where(p => pinNames.Contains(p.Name));
                IEnumerable<Shape> pinShapes = devicePins.Select(p => p.Outline);
                // Concat builds a lazy sequence that is only evaluated when the caller enumerates
                // the result.
                shapes = shapes.Concat(pinShapes);
            }

            return (shapes, layers);
        }

        private void DisplayBoard()
        {
            // Events are registered before the first mode service is created, and both happen in
            // the same synchronous call.
            RegisterRenderEvents();
            m_layoutForm.DisplayZoom(Renderer.Zoom);
            DisplayLayers();
            CreateModeService(m_layoutViewerState.MouseMode);
        }

        private void InitLayerCollection()
        {
            // Colours are initialised from the reader's layers and then overridden by the
            // per-board settings. Each layer starts as an EmptyLayer placeholder under its name.
            m_layerColours.InitialiseLayers(m_odbReader.OdbLayers);
            m_layerColours.ApplySetting(m_perBoardSettings);
            foreach (Layer layer in m_odbReader.OdbLayers)
            {
                m_layers.AddLayer(layer.Name, new EmptyLayer());
            }
        }

        /// <summary>
        /// Rebuilds the layer selector list from the reader's layers on every call, so it runs
        /// again after an image layer is added or deleted. Each entry carries the type name, layer
        /// name, colour and image flag.
        /// </summary>
        private void DisplayLayers()
        {
            LayerCollection odbLayers = m_odbReader.OdbLayers;
            List<(string Type, string Name, Color colour, bool isImage)> layerParams =
                new List<(string Type, string Name, Color colour, bool isImage)>();
            foreach (Layer layer in odbLayers)
            {
                LayerType type = layer.Type;
                // Power_Ground layers are listed with the Power type.
                if (type == LayerType.Power_Ground)
                {
                    type = LayerType.Power;
                }

                string name = layer.Name;
                Color colour = m_layerColours.GetSystemDrawingColor(name);
                layerParams.Add((type.ToString(), name, colour, layer.IsImageLayer));
            }

            m_layerSelector.InitLayers(layerParams);
        }

        public void RedrawLayout()
        {
            m_renderTaskManager.Redraw();
        }

        private void SetRenderControlCursor(Cursor cursor)
        {
            // Invoke needs a window handle, so the cursor change is skipped until the handle
            // exists. Invoke blocks until the UI thread has applied it.
            if (m_layoutForm.RenderControl.IsHandleCreated)
            {
                m_layoutForm.RenderControl.Invoke(new Func<Cursor>(() => m_layoutForm.RenderControl.Cursor = cursor));
            }
        }

        /// <summary>
        /// Mirrors RegisterRenderEvents and also removes the net and device selection handlers
        /// added by OpenAsync(string). Removing a handler that was never added does nothing.
        /// </summary>
        private void UnRegisterRenderEvents()
        {
            m_layoutForm.SetViewButtonsEnabled(false);
            m_layoutForm.Layout -= LayoutForm_Layout;
            m_layoutForm.SizeChanged -= LayoutForm_SizeChanged;
            m_layoutForm.ResizeBegin -= LayoutForm_ResizeBegin;
            m_layoutForm.ResizeEnd -= LayoutForm_ResizeEnd;
            m_layoutForm.RenderControl.Resize -= RenderControl_Resize;
            m_layoutForm.RenderControl.MouseWheel -= RenderControl_MouseWheel;
            m_layoutForm.RenderControl.MouseWheel -= ImageLayerScaleIncrement_MouseWheel;
            m_layoutForm.RenderControl.MouseMove -= RenderControl_MouseMove;
            m_layoutForm.RenderControl.MouseUp -= RenderControl_MouseUp;
            m_layoutForm.RenderControl.MouseDown -= RenderControl_MouseDown;
            m_layoutForm.ContextMenuStrip.Opening -= ContextMenuOpening;
            m_layoutForm.ClearSelectionEvent -= ClearSelection_Click;
            m_layoutForm.AllLayersOffEvent -= AllLayersOff;
            m_layoutForm.UndoClicked -= LayoutForm_UndoClicked;
            m_layoutForm.RedoClicked -= LayoutForm_RedoClicked;
            Renderer.CentreBufferDrawn -= CentreBufferDrawn;
            m_layoutViewerState.StateChanged -= LayoutViewerStateChanged;
            m_layoutForm.BottomViewEvent -= LayoutForm_BottomViewEvent;
            m_layoutForm.HomeButtonEvent -= LayoutForm_HomeButtonEvent;
            m_layoutForm.ZoomOutEvent -= LayoutForm_ZoomOutButtonEvent;
            m_layoutForm.ZoomInEvent -= LayoutForm_ZoomInButtonEvent;
            m_layoutForm.ZoomToSelectionButtonEvent -= ZoomToSelection;
            m_layoutForm.AddImageLayerEvent -= AddImageLayer;
            m_layoutForm.ExportImageEvent -= LayoutForm_ExportImage;
            m_layerSelector.LayersChanged -= LayerExplorer_LayersChanged;
            m_layerSelector.DeleteImageLayerEvent -= DeleteImageLayer;
            m_layoutForm.LayerExplorer.WidthInitialised -= LayerExplorer_WidthInitialised;
            m_layoutForm.NetlistToolStripItem.ItemSelected -= NetlistToolStripItem_ItemSelected;
            m_layoutForm.UnitsButton.Click -= UnitsButton_Click;
            m_layoutForm.PrintEvent -= this.LayoutForm_PrintEvent;
            m_layoutForm.PrintPreviewEvent -= this.LayoutForm_PrintPreviewEvent;
            m_layoutForm.RotateClockwise -= LayoutForm_RotateClockWise;
            m_layoutForm.RotateAnticlockwise -= LayoutForm_RotateAnticlockwise;
            m_layoutForm.Rotate180 -= LayoutForm_Rotate180;
            m_layoutForm.ResetRotation -= LayoutForm_ResetRotation;
            m_imageLayerEditController.FormClosed -= ImageLayerEditor_FormClosed;
            m_commandHistory.Updated -= CommandHistory_Updated;
            m_layoutForm.NetSelectionChanged -= NetSelectionChanged;
            m_layoutForm.DeviceSelectionChanged -= DeviceSelectionChanged;
            m_opacityManager.UnRegisterEvents();
        }

        private void RegisterRenderEvents()
        {
            m_layoutForm.Layout += LayoutForm_Layout;
            m_layoutForm.SizeChanged += LayoutForm_SizeChanged;
            m_layoutForm.ResizeBegin += LayoutForm_ResizeBegin;
            m_layoutForm.ResizeEnd += LayoutForm_ResizeEnd;
            m_layoutForm.RenderControl.Resize += RenderControl_Resize;
            m_layoutForm.RenderControl.MouseWheel += RenderControl_MouseWheel;
            // The wheel has two handlers: one zooms the view and one raises ZoomChanged with the
            // wheel direction.
            m_layoutForm.RenderControl.MouseWheel += ImageLayerScaleIncrement_MouseWheel;
            m_layoutForm.RenderControl.MouseMove += RenderControl_MouseMove;
            m_layoutForm.RenderControl.MouseUp += RenderControl_MouseUp;
            m_layoutForm.RenderControl.MouseDown += RenderControl_MouseDown;
            m_layoutForm.ContextMenuStrip.Opening += ContextMenuOpening;
            m_layoutForm.ClearSelectionEvent += ClearSelection_Click;
            m_layoutForm.AllLayersOffEvent += AllLayersOff;
            m_layoutForm.UndoClicked += this.LayoutForm_UndoClicked;
            m_layoutForm.RedoClicked += this.LayoutForm_RedoClicked;
            Renderer.CentreBufferDrawn += CentreBufferDrawn;
            m_layoutViewerState.StateChanged += LayoutViewerStateChanged;
            m_layoutForm.BottomViewEvent += LayoutForm_BottomViewEvent;
            m_layoutForm.HomeButtonEvent += LayoutForm_HomeButtonEvent;
            m_layoutForm.ZoomOutEvent += LayoutForm_ZoomOutButtonEvent;
            m_layoutForm.ZoomInEvent += LayoutForm_ZoomInButtonEvent;
            m_layoutForm.ZoomToSelectionButtonEvent += ZoomToSelection;
            m_layoutForm.AddImageLayerEvent += AddImageLayer;
            m_layoutForm.ExportImageEvent += LayoutForm_ExportImage;
            m_layerSelector.LayersChanged += LayerExplorer_LayersChanged;
            m_layerSelector.DeleteImageLayerEvent += DeleteImageLayer;
            m_layoutForm.LayerExplorer.WidthInitialised += LayerExplorer_WidthInitialised;
            m_layoutForm.NetlistToolStripItem.ItemSelected += this.NetlistToolStripItem_ItemSelected;
            m_layoutForm.UnitsButton.Click += UnitsButton_Click;
            m_layoutForm.PrintEvent += this.LayoutForm_PrintEvent;
            m_layoutForm.PrintPreviewEvent += this.LayoutForm_PrintPreviewEvent;
            m_layoutForm.RotateClockwise += LayoutForm_RotateClockWise;
            m_layoutForm.RotateAnticlockwise += LayoutForm_RotateAnticlockwise;
            m_layoutForm.Rotate180 += LayoutForm_Rotate180;
            m_layoutForm.ResetRotation += LayoutForm_ResetRotation;
            m_imageLayerEditController.FormClosed += ImageLayerEditor_FormClosed;
            m_commandHistory.Updated += CommandHistory_Updated;
            m_opacityManager.RegisterEvents();
            m_layoutForm.SetViewButtonsEnabled(true);
        }

        /// <summary>
        /// The view manager performs the rotation and returns its command, which is recorded only
        /// after the rotation has finished.
        /// </summary>
        private async Task DoRotateAsync(Task<CommandRotate> task)
        {
            CommandRotate command = await task;
            m_commandHistory.Add(command);
            m_renderTaskManager.Redraw();
        }

        private async void LayoutForm_Rotate180(object sender, EventArgs e)
        {
            await DoRotateAsync(m_viewManager.Rotate180Async());
        }

        private async void LayoutForm_RotateClockWise(object sender, EventArgs e)
        {
            await DoRotateAsync(m_viewManager.RotateClockwiseAsync());
        }

        private async void LayoutForm_RotateAnticlockwise(object sender, EventArgs e)
        {
            await DoRotateAsync(m_viewManager.RotateAntiClockwiseAsync());
        }

        private async void LayoutForm_ResetRotation(object sender, EventArgs e)
        {
            await DoRotateAsync(m_viewManager.ResetRotationAsync());
        }

        /// <summary>
        /// The active layers minus the one being deleted are captured first. The layer is then
        /// removed from the reader, the collection and the colours, the selector list is rebuilt,
        /// and the remaining layers are switched back on. A LayoutViewerException from any step is
        /// shown in an error box.
        /// </summary>
        private void DeleteImageLayer(object sender, ValueEventArgs<string> arg)
        {
            try
            {
                string layerName = arg.Value;
                List<string> activeLayers = new List<string>();
                activeLayers.AddRange(m_layerSelector.SelectedLayers);
                activeLayers.Remove(layerName);
                m_odbReader.DeleteImageLayer(layerName);
                m_layers.RemoveLayer(layerName);
                m_layerColours.RemoveLayer(layerName);
                DisplayLayers();
                ActivateLayers(activeLayers);
            }
            catch (LayoutViewerException e)
            {
                string errormessage = "Sorry it is not possible to remove this layer." + Environment.NewLine
                                      + Environment.NewLine
                                      + e.Message;
                DialogBoxHelper.Show(() => MessageBox.Show(m_layoutForm, errormessage, "Layout Viewer",
                    MessageBoxButtons.OK, MessageBoxIcon.Error), PopupWindowType.Warning);
            }
        }

        private void CommandHistory_Updated(object sender, RedrawEventArgs e)
        {
            // Redraws only when the history reports that the undone or redone command needs one.
            if (e.RedrawRequired)
            {
                m_renderTaskManager.Redraw();
            }
        }

        private async void LayoutForm_PrintEvent(object sender, EventArgs e)
        {
            await m_printService.PrintAsync();
        }

        private async void LayoutForm_PrintPreviewEvent(object sender, EventArgs e)
        {
            await m_printService.PrintPreviewAsync();
        }

        /// <summary>
        /// The dialog result is not checked. An empty FileName, as after a cancel, means nothing is
        /// exported.
        /// </summary>
        private async void LayoutForm_ExportImage(object sender, EventArgs args)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Filter = "PNG Image|*.png|JPeg Image|*.jpg|Bitmap Image|*.bmp|GIF Image|*.gif|TIFF Image|*.tif";
                saveFileDialog.Title = "Save as Image";
                DialogBoxHelper.Show(m_layoutForm, saveFileDialog);
                if (!string.IsNullOrEmpty(saveFileDialog.FileName))
                {
                    await Renderer.ExportImageAsync(saveFileDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Returns to pan mode and re-enables adding image layers. A layer still marked temporary
        /// is removed from the collection and the view is redrawn.
        /// </summary>
        private void ImageLayerEditor_FormClosed(object sender, ImageLayer layer)
        {
            m_layoutViewerState.SetMouseMode(MouseMode.Pan);
            AddImageLayerEnabled(true);
            if (layer.IsTemporary)
            {
                m_layers.RemoveLayer(layer.Name);
                m_renderTaskManager.Redraw();
            }
        }

        /// <summary>
        /// The layer is stored through the reader and given a colour entry before the selector list
        /// is rebuilt. The previously active layers plus the new one are then switched on, with the
        /// new layer's opacity set first.
        /// </summary>
        internal void SaveImageLayer(ImageLayer m_imageLayer)
        {
            try
            {
                m_odbReader.SaveImageLayer(m_imageLayer);
                m_layerColours.AddImageLayer(m_imageLayer.Name);
                List<string> layerNames = new List<string>();
                layerNames.AddRange(m_layerSelector.SelectedLayers);
                layerNames.Add(m_imageLayer.Name);
                DisplayLayers();
                m_layerSelector.SetLayerOpacity(m_imageLayer.Name, m_imageLayer.Opacity);
                ActivateLayers(layerNames);
            }
            catch (LayoutViewerException e)
            {
                string errorMessage = "An error occured while creating an image layer: " + e.Message;
                DialogBoxHelper.Show(() => MessageBox.Show(m_layoutForm, errorMessage, "Layout Viewer",
                    MessageBoxButtons.OK, MessageBoxIcon.Error), PopupWindowType.Warning);
            }
        }

        /// <summary>
        /// The layer names are captured before the check and passed to the dialog. Pack-file boards
        /// and boards that are not writable get different messages, and no dialog opens for either.
        /// </summary>
        private async void AddImageLayer(object sender, EventArgs args)
        {
            List<string> layerNames = m_layers.Keys;
            if (!m_odbReader.IsWritable)
            {
                string message = m_odbReader.RunningFromPackFile
                    ? "Image layers cannot be added to an ODB++ project that is inside an XJPack file"
                    : "The ODB++ project is not writeable: only .zip files or uncompressed ODB++ projects can be modified";
                DialogBoxHelper.Show(() => MessageBox.Show(m_layoutForm, message, "Layout Viewer",
                    MessageBoxButtons.OK, MessageBoxIcon.Error), PopupWindowType.Warning);
                return;
            }

            try
            {
                await m_layoutForm.InvokeWithModalDialogsAsync(() => DisplayImageLayerDialog(layerNames));
            }
            catch (LayoutViewerException)
            {
                // Only a LayoutViewerException from the dialog or from decoding is reported here,
                // always as an unreadable image file.
                string errorMessage = "An error occured when attempting to read an image file." + Environment.NewLine
                                                                                                + "Please check the file was a valid image file.";
                DialogBoxHelper.Show(() => MessageBox.Show(m_layoutForm, errorMessage, "Layout Viewer",
                    MessageBoxButtons.OK, MessageBoxIcon.Error), PopupWindowType.Warning);
            }
        }

        private async Task DisplayImageLayerDialog(List<string> layerNames)
        {
            // On OK, the image is decoded against the renderer's render target and added as an
            // enabled, temporary layer. Adding more image layers is disabled, and the layer is
            // handed to the edit controller; ImageLayerEditor_FormClosed undoes the temporary
            // state when the editor closes.
            using (AddImageLayerDialog dialog = new AddImageLayerDialog(new NullFormLayoutSettings(), layerNames))
            {
                if (dialog.ShowDialog(m_layoutForm) == DialogResult.OK)
                {
                    string fileName = dialog.FileName;
                    string layerName = dialog.LayerName;
                    RenderTarget renderTarget = Renderer.RenderTarget;
                    ImageLayer layer = new ImageLayer(layerName);
                    await layer.DecodeFileAsync(fileName, renderTarget);
                    layer.Enabled = true;
                    layer.IsTemporary = true;
                    m_layers.AddLayer(layerName, layer);
                    AddImageLayerEnabled(false);
                    m_renderTaskManager.Redraw();
                    m_imageLayerEditController.EditLayer(layer, this, m_layoutForm);
                }
            }
        }

        public void AddImageLayerEnabled(bool enabled)
        {
            m_layoutForm.AddImageLayerToolStripItem.Enabled = enabled;
        }

        private void AllLayersOff(object sender, EventArgs e)
        {
            m_layerSelector.ClearLayers();
        }

        public event EventHandler<bool> ZoomChanged;

        private void LayoutForm_ZoomInButtonEvent(object sender, EventArgs e)
        {
            // Each step multiplies by 1.1, for example zoom 2.0 becomes 2.2, and zooming out
            // divides by the same factor. The command captures the old zoom before UpdateZoom so
            // undo can restore it.
            float newZoom = Renderer.Zoom * 1.1F;
            CommandBasicZoom command = new CommandBasicZoom(Renderer.Zoom, newZoom, m_viewManager);
            m_viewManager.UpdateZoom(newZoom);
            m_commandHistory.Add(command);
            ZoomChanged?.Invoke(this, true);
            m_renderTaskManager.Redraw();
        }

        private void LayoutForm_ZoomOutButtonEvent(object sender, EventArgs e)
        {
            float newZoom = Renderer.Zoom / 1.1F;
            CommandBasicZoom command = new CommandBasicZoom(Renderer.Zoom, newZoom, m_viewManager);
            m_viewManager.UpdateZoom(newZoom);
            m_commandHistory.Add(command);
            ZoomChanged?.Invoke(this, false);
            m_renderTaskManager.Redraw();
        }

        private void ZoomToSelection(object sender, EventArgs e)
        {
            // With nothing selected, nothing is recorded and the view does not move.
            if (!m_selectionManager.IsAnythingSelected())
            {
                return;
            }

            CommandZoomToSelection command = new CommandZoomToSelection(m_viewManager.CaptureView(), m_viewManager);
            m_viewManager.ZoomToSelection();
            m_commandHistory.Add(command);
            m_renderTaskManager.Redraw();
        }

        private void LayoutForm_HomeButtonEvent(object sender, EventArgs e)
        {
            // The current view is captured before moving home so undo can return to it.
            CommandHomeView command = new CommandHomeView(m_viewManager, m_viewManager.CaptureView());
            m_viewManager.GoToHomeView();
            m_commandHistory.Add(command);
            m_renderTaskManager.Redraw();
        }

        private void LayoutForm_BottomViewEvent(object sender, bool bottomViewEnabled)
        {
            // The command is built with the new bottom-view flag before the view changes.
            CommandToggleBottomView command =
                new CommandToggleBottomView(m_viewManager, bottomViewEnabled);
            m_viewManager.SetBottomView(bottomViewEnabled);
            m_commandHistory.Add(command);
            m_renderTaskManager.Redraw();
        }

        private async void LayoutForm_UndoClicked(object sender, EventArgs e)
        {
            // async void: an exception from undo or redo surfaces on the UI synchronization
            // context.
            await m_commandHistory.UndoAsync();
        }

        private async void LayoutForm_RedoClicked(object sender, EventArgs e)
        {
            await m_commandHistory.RedoAsync();
        }

        private void RegisterFormEvents()
        {
            if (!m_formEventsAreRegistered)
            {
                m_layoutForm.FormClosing += LayoutForm_FormClosing;
                m_layoutForm.FormClosed += LayoutForm_FormClosed;
                m_layoutForm.DisplayWarnings += DisplayWarningsWindow;
                m_formEventsAreRegistered = true;
            }
        }

        private void UnRegisterFormEvents()
        {
            // m_formEventsAreRegistered is not cleared here.
            m_layoutForm.FormClosing -= LayoutForm_FormClosing;
            m_layoutForm.FormClosed -= LayoutForm_FormClosed;
            m_layoutForm.DisplayWarnings -= DisplayWarningsWindow;
        }

        private void LayoutForm_Layout(object sender, LayoutEventArgs e)
        {
            // Acts only when the window state changes; the repaint under the existing comment runs
            // only when the previous state was Minimized.
            if (m_windowState != m_layoutForm.WindowState)
            {
                if (m_windowState == FormWindowState.Minimized)
                {
                    // control repaint if returning from minimized state.
                    m_taskPit.Begin(Renderer.PaintWindowAsync);
                }

                m_windowState = m_layoutForm.WindowState;
            }
        }

        private void LayoutForm_ResizeBegin(object sender, EventArgs e)
        {
            // A resize goes through three renderer steps: start, a redraw through ResizeAsync for
            // each control resize, and ResizeEndAsync when the drag finishes.
            Renderer.ResizeStart();
        }

        private void RenderControl_Resize(object sender, EventArgs e)
        {
            m_renderTaskManager.Redraw(Renderer.ResizeAsync);
        }

        private void LayoutForm_ResizeEnd(object sender, EventArgs e)
        {
            m_renderTaskManager.Redraw(Renderer.ResizeEndAsync);
        }

        private void LayoutForm_SizeChanged(object sender, EventArgs e)
        {
            LastTimeFormResized = DateTime.UtcNow;
        }

        private void CentreBufferDrawn(object sender, EventArgs e)
        {
            // Clears the progress text once the centre buffer is drawn, which ends messages such
            // as "Updating view" from LayersChangedAsync.
            m_progressReporter.UpdateProgressMessage(string.Empty);
        }

        private void ProgressChanged(object sender, ProgressReport report)
        {
            m_progressReporter.UpdateProgress(report);
        }

        /// <summary>
        /// Geometry is read only for checked layers; unchecked layers are just disabled. Layers
        /// missing from the collection are skipped. Enabling a layer refreshes its colour from the
        /// colour table and its opacity from the selector.
        /// </summary>
        private async Task ReadLayerAsync(string layerName, bool isChecked)
        {
            if (isChecked)
            {
                await m_layerReader.ReadLayerAsync(layerName);
                if (m_taskPit.CancelToken.IsCancellationRequested)
                {
                    return;
                }
            }

            ILayer layer = m_layers[layerName];
            if (layer == null)
            {
                return;
            }

            layer.Enabled = isChecked;
            if (isChecked && m_layerSelector != null)
            {
                layer.Colour = m_layerColours.GetColour(layerName);
                layer.Opacity = m_layerSelector.GetLayerOpacity(layerName);
            }
        }

        private void LayerExplorer_WidthInitialised(object sender, EventArgs e)
        {
            m_layoutForm.SetSplitterDistance();
        }

        private async Task LayersChangedAsync()
        {
            // Layers are processed one after another. Cancellation stops the loop before the mode
            // service refresh and redraw.
            foreach (var layer in m_layerSelector?.Layers ?? Enumerable.Empty<string>())
            {
                await ReadLayerAsync(layer, m_layerSelector?.IsLayerSelected(layer) ?? false);
                if (m_taskPit.CancelToken.IsCancellationRequested)
                {
                    return;
                }
            }

            m_modeService.SetTransients();
            m_modeService.StateChanged();
            m_progressReporter.UpdateProgressMessage("Updating view");
            m_renderTaskManager.Redraw();
        }

        private void LayerExplorer_LayersChanged(object sender, EventArgs e)
        {
            // Re-posts itself to the form's thread, then queues the layer update on the task pit.
            if (m_layoutForm.InvokeRequired)
            {
                m_layoutForm.BeginInvoke(new Action(() => LayerExplorer_LayersChanged(sender, e)));
                return;
            }

            m_taskPit.Begin(LayersChangedAsync);
        }

        private void SetCursorByMouseMode()
        {
            switch (m_layoutViewerState.MouseMode)
            {
                case MouseMode.Pan:
                    SetRenderControlCursor(Cursors.Hand);
                    break;
                case MouseMode.Zoom:
                    SetRenderControlCursor(Cursors.Cross);
                    break;
                case MouseMode.Select:
                    // if mouse button is held down, always show a cross
                    SetRenderControlCursor(Control.MouseButtons == MouseButtons.Left ? Cursors.Cross : Cursors.Default);
                    break;
                default:
                    SetRenderControlCursor(Cursors.Default);
                    break;
            }
        }

        private void AdjustMouseMode(Keys keys)
        {
            MouseMode oldMode = m_layoutViewerState.MouseMode;
            // The switch matches the exact modifier value, so only a single modifier counts. Ctrl
            // gives select with multiple selection, Shift gives select with single selection, and
            // Alt goes to zoom from long-term pan, to pan from other modes, and leaves measure
            // mode alone. No modifier, or a combination such as Ctrl+Shift, returns to the
            // long-term mode.
            switch (keys)
            {
                case Keys.Control:
                    if ((keys & Keys.Control) != 0)
                    {
                        m_layoutViewerState.SetMouseMode(MouseMode.Select, true);
                        m_layoutViewerState.SetMultipleSelection(true, true);
                    }

                    break;
                case Keys.Shift:
                    if ((keys & Keys.Shift) != 0)
                    {
                        m_layoutViewerState.SetMouseMode(MouseMode.Select, true);
                        m_layoutViewerState.SetMultipleSelection(false, true);
                    }

                    break;
                case Keys.Alt:
                    if ((keys & Keys.Alt) != 0)
                    {
                        switch (m_layoutViewerState.LongTermMouseMode)
                        {
                            case MouseMode.Measure:
                                break;
                            case MouseMode.Pan:
                                m_layoutViewerState.SetMouseMode(MouseMode.Zoom, true);
                                break;
                            default:
                                m_layoutViewerState.SetMouseMode(MouseMode.Pan, true);
                                break;
                        }
                    }

                    break;
                default:
                    m_layoutViewerState.ResetToLongTerm();
                    break;
            }

            // The mode service and cursor change only when the mode actually changed.
            if (oldMode != m_layoutViewerState.MouseMode)
            {
                ResetPerModeState(oldMode);
                SetCursorByMouseMode();
            }
        }

        private void ClearSelection_Click(object sender, EventArgs e)
        {
            ClearSelection();
        }

        private void CreateModeService(MouseMode mode)
        {
            // The old service is exited and disposed before the new one is created and entered, so
            // two services never handle input together.
            m_modeService?.Exit();
            m_modeService?.Dispose();
            m_modeService = m_modeServiceFactory.GetModeService(mode, m_geometrySelector);
            m_modeService.Enter();
        }

        /// <summary>
        /// Returns true when the current mode differs from oldMode and a new mode service was
        /// created.
        /// </summary>
        private bool ResetPerModeState(MouseMode oldMode)
        {
            bool result = false;
            MouseMode newMode = m_layoutViewerState.MouseMode;

            if (newMode != oldMode)
            {
                result = true;
                CreateModeService(newMode);
            }

            return result;
        }

        private void LayoutViewerStateChanged(MouseMode oldMode)
        {
            // Re-posts itself to the form's thread. On the UI thread it rebuilds the mode service
            // when needed, then refreshes the cursor, zoom readout, mode state, transients and the
            // view.
            if (m_layoutForm.InvokeRequired)
            {
                m_layoutForm?.BeginInvoke(new Action(() => LayoutViewerStateChanged(oldMode)));
                return;
            }

            ResetPerModeState(oldMode);
            SetCursorByMouseMode();
            m_layoutForm.DisplayZoom(Renderer.Zoom);
            m_modeService.StateChanged();
            m_modeService.SetTransients();
            m_renderTaskManager.Redraw();
        }

        private void RenderControl_MouseDown(object sender, MouseEventArgs e)
        {
            // Only left presses are handled. Modifiers are read at press time, so holding Ctrl
            // while pressing starts a multiple selection.
            if ((e.Button & MouseButtons.Left) == 0)
            {
                return;
            }

            m_mouseDown = true;
            AdjustMouseMode(Control.ModifierKeys);
            m_taskPit.Begin(() => m_modeService.OnMouseDownAsync(e.Location));
        }

        private void RenderControl_MouseUp(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == 0 || !m_mouseDown)
            {
                return;
            }

            m_mouseDown = false;
            // The mouse-up task is started on the current mode service before ResetToLongTerm, so
            // the release reaches the service that handled the press even if resetting the mode
            // replaces it.
            Task finalTask = m_modeService.OnMouseUpAsync(e.Location);
            m_layoutViewerState.ResetToLongTerm();
            m_taskPit.Begin(() => finalTask);
        }

        private void RenderControl_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves within 100 ms of a form size change are ignored.
            if (DateTime.UtcNow - LastTimeFormResized < TimeSpan.FromMilliseconds(100))
            {
                return;
            }

            Point location = e.Location;
            // An event at the same point as the last one is dropped and the stored point cleared,
            // so a third event at that point is handled again.
            if (location == m_lastMouseMoveLocation)
            {
                m_lastMouseMoveLocation = null;
                return;
            }

            m_lastMouseMoveLocation = e.Location;

            // A drag with the left button goes to the mode service's drag handler. A plain move
            // first updates the coordinate readout from the renderer's board position, then calls
            // the hover handler.
            if ((e.Button & MouseButtons.Left) != 0)
            {
                m_taskPit.Begin(() => m_modeService.OnLeftMouseMoveAsync(e.Location));
            }
            else
            {
                Vector2 vector = Renderer.GetMousePosition(e.Location);
                m_layoutForm.DisplayXY(vector);

                m_taskPit.Begin(() => m_modeService.OnMouseMoveAsync(e.Location));
            }
        }

        private void ContextMenuOpening(object sender, EventArgs e)
        {
            // Opening carries no location, so the cursor's screen position is converted to render
            // control coordinates. The nearest item of the current selection type is passed to the
            // mode service.
            Point point = m_layoutForm.RenderControl.PointToClient(Control.MousePosition);
            Vector2 mousePosition = Renderer.GetMousePosition(point);
            ISelectable item =
                m_geometrySelector.FindNearestSelectable(m_layoutViewerState.SelectionType, mousePosition).Item1;
            m_modeService.SetCircuitViewItem(item);
        }

        private void RenderControl_MouseWheel(object sender, MouseEventArgs e)
        {
            // Wheel zoom is ignored while the left button is held.
            if (m_mouseDown)
            {
                return;
            }

            // The current view is captured into the command before the new position is applied;
            // the command is recorded after the redraw request, stamped with local time.
            RenderView newPosition = Renderer.GetPositionFromMouseZoom(e);
            CommandScrollZoom command =
                new CommandScrollZoom(m_viewManager.CaptureView(), newPosition, m_viewManager, DateTime.Now);
            m_viewManager.UpdateView(newPosition);
            m_renderTaskManager.Redraw();

            m_commandHistory.Add(command);
        }

        private void ImageLayerScaleIncrement_MouseWheel(object sender, MouseEventArgs e)
        {
            // Raises ZoomChanged with true for a positive delta, even while the left button is
            // down.
            bool increment = e.Delta > 0;
            ZoomChanged?.Invoke(this, increment);
        }

        private void DisplayWarningsWindow(object sender, EventArgs e)
        {
            // A new warnings window over the reader's warnings is created when none exists or the
            // last one was disposed; otherwise the open one is brought to the front.
            if (m_warningsForm == null || m_warningsForm.IsDisposed)
            {
                m_warningsForm = m_warningsFormFactory(m_odbReader.Warnings);
                m_warningsForm.Show();
            }
            else
            {
                m_warningsForm.Activate();
            }
        }

        /// <summary>
        /// The first call does the full shutdown; once m_isDrained is set, later calls return at
        /// once.
        /// </summary>
        private async Task CloseAsync()
        {
            if (m_isDrained)
            {
                return;
            }

            // Stop reacting to events now.
            UnRegisterRenderEvents();

            // Make ourselves disappear now. This creates the illusion of the form closing quickly, even though
            // we're still waiting for the task pit to be drained.
            m_layoutForm?.Hide();

            // Cancel any running tasks. Important otherwise DrainAsync could last indefinitely.
            m_taskPit.Cancel();

            // Cancel any tasks in the Renderer controller. Important otherwise Renderer.PaintWindowAsync could last
            // indefinitely.
            await Renderer.CancelAllAsync();

            // Wait for render loop to exit.
            await m_taskPit.DrainAsync();

            // Set before Close, so the FormClosing raised by Close finds the pit drained and lets
            // the form close.
            m_isDrained = true;

            // The actual form close
            m_layoutForm?.Close();
        }

        /// <summary>
        /// The plugin is cleared on every close attempt. e.Cancel is set before the first await
        /// because the handler returns to WinForms at that await, and the actual close happens
        /// later in CloseAsync.
        /// </summary>
        private async void LayoutForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            m_layoutForm.Plugin?.Clear();

            if (!m_isDrained)
            {
                e.Cancel = true;
                await CloseAsync();
            }
        }

        private void LayoutForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The renderer is disposed here, once the form has closed, not in Dispose.
            UnRegisterFormEvents();
            Renderer?.Dispose();
        }

        private async void NetlistToolStripItem_ItemSelected(IDescriptor descriptor)
        {
            // The descriptor is resolved to a component, net or pin and displayed; any other
            // result is ignored. The current selection is cleared unless multiple selection is on.
            ISelectable selectable = m_geometrySelector.FindSelectableByDescriptor(descriptor);
            switch (selectable)
            {
                case SelectableComponent component:
                    await DisplayDevicesAsync(new[] { component.Reference }, !m_layoutViewerState.MultipleSelection);
                    break;
                case SelectableNet net:
                    await DisplayNetsAsync(new[] { new NCNet(net.Reference, false) }, !m_layoutViewerState.MultipleSelection, false);
                    break;
                case SelectablePin pin:
                    var pinRefs = new[]{ new PinRef(pin.Component.Reference, pin.ComponentPin.Name) };
                    await DisplayPinsAsync(pinRefs, true, !m_layoutViewerState.MultipleSelection);
                    break;
            }
        }

        public void SetViewerTitle(string title)
        {
            m_layoutForm.Text = title;
        }

        public Task OpenAsync(string odbFilename)
        {
            // The name is checked before any state changes. The project name is the file name
            // without extension, for example "board.tgz" gives "board".
            if (!PathUtils.IsPathValid(odbFilename))
            {
                throw new LayoutViewerException("Invalid file name.");
            }

            string projectName = Path.GetFileNameWithoutExtension(odbFilename);
            // The selector events are subscribed only on this file-based path;
            // UnRegisterRenderEvents removes them.
            m_layoutForm.NetSelectionChanged += NetSelectionChanged;
            m_layoutForm.DeviceSelectionChanged += DeviceSelectionChanged;

            return OpenAsync(null, projectName, odbFilename);
        }

        private async void DeviceSelectionChanged(object sender, T1 e)
        {
            // async void: empty selections are ignored, and an exception surfaces on the UI
            // synchronization context.
            if (e.DeviceDescriptors.Any())
            {
                await SelectDevicesAsync(e.DeviceDescriptors);
            }
        }

        private async void NetSelectionChanged(object sender, T2 e)
        {
            if (e.NetDescriptors.Any())
            {
                await SelectNetsAsync(e.NetDescriptors);
            }
        }

        private async Task SelectDevicesAsync(IEnumerable<DeviceDescriptor> descriptors)
        {
            IEnumerable<string> refs = GetDeviceReferences(descriptors);
            await DisplayDevicesAsync(refs, !m_layoutViewerState.MultipleSelection);
        }

        private async Task SelectNetsAsync(IEnumerable<NetDescriptor> descriptors)
        {
            IEnumerable<NCNet> nets = GetNets(descriptors);
            await DisplayNetsAsync(nets, !m_layoutViewerState.MultipleSelection, false);
        }

        /// <summary>
        /// Lazy iterator: descriptors are resolved while DisplayDevicesAsync enumerates the result,
        /// and those that do not resolve to a component are skipped.
        /// </summary>
        private IEnumerable<string> GetDeviceReferences(IEnumerable<DeviceDescriptor> descriptors)
        {
            foreach (DeviceDescriptor descriptor in descriptors)
            {
                if (m_geometrySelector.FindSelectableByDescriptor(descriptor) is SelectableComponent component)
                {
                    yield return component.Reference;
                }
            }
        }

        /// <summary>
        /// Lazy iterator: descriptors that do not resolve to a net are skipped, and each match
        /// becomes a new NCNet built from its reference.
        /// </summary>
        private IEnumerable<NCNet> GetNets(IEnumerable<NetDescriptor> descriptors)
        {
            foreach (NetDescriptor descriptor in descriptors)
            {
                if (m_geometrySelector.FindSelectableByDescriptor(descriptor) is SelectableNet net)
                {
                    yield return new NCNet(net.Reference, false);
                }
            }
        }
    }
}
