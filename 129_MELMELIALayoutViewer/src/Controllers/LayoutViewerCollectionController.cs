/*
 * Keeps one layout viewer per board name for a project; each viewer has its own form scope, board
 * scope, launcher, form, board controller and opening task. DisplayLayoutViewer works on the UI
 * thread: it reuses an open board or builds a new entry, loads per-board settings, hooks form
 * events and starts the asynchronous open. Success actions wait in a queue until that open
 * finishes. Closing a form saves the settings, unhooks events, disposes the scopes and removes the
 * entry, and the last close releases two licences. Selection and colouring calls are forwarded to
 * a Selector built with this controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac;
using MELMELIA.Common;
using MELMELIA.Controls.Threading;
using MELMELIA.Hwif;
using MELMELIA.LayoutViewer.BusinessLayer;
using MELMELIA.LayoutViewer.BusinessLayer.Settings;
using MELMELIA.LayoutViewer.PresentationLayer;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;

namespace MELMELIA.LayoutViewer.Controllers
{
    [Lifetime(Lifetime.InstancePerMatchingLifetimeScope, LifetimeScope.Project)]
    class LayoutViewerCollectionController : ILayoutViewerCollectionController, IDisposable
    {
        /// <summary>
        /// Keyed by board name; an entry lives from when DisplayLayoutViewer creates it until its
        /// form closes.
        /// </summary>
        private readonly Dictionary<string, BoardEntry> m_boards = new Dictionary<string, BoardEntry>();
        private readonly IProject m_project;
        private readonly ILifetimeScope m_projectScope;
        private readonly IUiInvoker m_uiInvoker;
        private readonly ILayoutViewerAvailability m_layoutAvailability;
        private readonly ILayoutProjectSettingsService m_projectSettingsService;
        private readonly Selector m_selector;

        public LayoutViewerSettings Settings { get; }

        /// <summary>
        /// Per-board settings held for the session; entries are added on first open, and the whole
        /// object is saved whenever a form closes.
        /// </summary>
        private readonly LayoutProjectSettings m_projectSettings = new LayoutProjectSettings();

        private bool m_isDisposed = false;

        public LayoutViewerCollectionController(IProject project, ILifetimeScope projectScope, IUiInvoker uiInvoker, ILayoutViewerAvailability layoutAvailability, ILayoutProjectSettingsService projectSettingsService, LayoutViewerSettings settings)
        {
            this.m_project = project;
            this.m_projectScope = projectScope;
            this.m_uiInvoker = uiInvoker;
            this.m_layoutAvailability = layoutAvailability;
            this.m_projectSettingsService = projectSettingsService;
            this.m_selector = new Selector(this);
            // A null settings argument falls back to defaults.
            this.Settings = settings ?? new LayoutViewerSettings();
        }

        /// <summary>
        /// Returns null for a board with no open viewer rather than throwing.
        /// </summary>
        internal LayoutBoardController GetController(string board)
        {
            if (!this.m_boards.ContainsKey(board))
            {
                return null;
            }
            return this.m_boards[board].Controller;
        }
 
        private LayoutForm GetForm(string boardName)
        {
            if (!this.m_boards.ContainsKey(boardName))
            {
                return null;
            }
            return this.m_boards[boardName].LayoutForm;
        }

        /// <summary>
        /// True when any open entry's launcher has a form.
        /// </summary>
        public bool AnyActivated => this.m_boards.Values.Any(x => x.Launcher.LayoutForm != null);

        /// <summary>
        /// Does nothing when the board has no controller.
        /// </summary>
        public void OpacifyAll(string boardName) => this.GetController(boardName)?.OpacifyAll();

        /// <summary>
        /// Lets callers register actions before or after an open completes: Succeeded stays null
        /// until AwaitAsync finishes, and after that actions run only if the open succeeded.
        /// </summary>
        private class BoardOpeningTask
        {
            public bool? Succeeded { get; private set; } = null;
            public Task<bool> OpeningTask { get; set; }

            private readonly Queue<Action> m_successActions = new Queue<Action>();

            /// <summary>
            /// Before completion the action is queued; after success it runs at once; after failure
            /// it is dropped.
            /// </summary>
            public void AddSuccessAction(Action successAction)
            {
                if (!this.Succeeded.HasValue)
                {
                    this.m_successActions.Enqueue(successAction);
                }
                else if (this.Succeeded.Value)
                {
                    successAction?.Invoke();
                }
            }

            /// <summary>
            /// Once Succeeded is set, later calls return immediately. OpeningTask must be assigned
            /// before the first call, since it is awaited directly.
            /// </summary>
            public async Task AwaitAsync()
            {
                if (this.Succeeded != null) return;
                bool succeeded = await this.OpeningTask;
                this.Succeeded = succeeded;
                if (succeeded)
                {
                    foreach (var successAction in m_successActions)
                    {
                        successAction?.Invoke();
                    }
                }
                // The queue is cleared after both outcomes, so the actions of a failed open are
                // discarded.
                this.m_successActions.Clear();
            }
        }

        /// <summary>
        /// A struct, so copies share the same scope, launcher and task references; Dispose on any
        /// copy disposes the shared scopes.
        /// </summary>
        private struct BoardEntry
        {
            public ILifetimeScope FormScope { get; }
            public LayoutFormLauncher Launcher { get; }
            public LayoutForm LayoutForm { get; }
            public ILifetimeScope BoardScope { get; }
            public LayoutBoardController Controller { get; }
            public BoardOpeningTask BoardOpeningTask { get; }

            /// <summary>
            /// The form scope is created and the form shown first, and the board scope is then
            /// nested inside it, so board-scoped services resolve within that form's scope.
            /// </summary>
            public BoardEntry(ILifetimeScope parentScope, string boardName)
            {
                this.FormScope = parentScope.BeginLifetimeScope(LifetimeScope.Form);
                this.Launcher = this.FormScope.Resolve<LayoutFormLauncher>();
                this.Launcher.CreateForm(boardName);
                this.LayoutForm = this.Launcher.LayoutForm;

                this.BoardScope = this.FormScope.BeginLifetimeScope(LifetimeScope.Board);
                this.Controller = this.BoardScope.Resolve<LayoutBoardController>();
                this.BoardOpeningTask = new BoardOpeningTask();
            }

            /// <summary>
            /// Child board scope is disposed before its parent form scope.
            /// </summary>
            public void Dispose()
            {
                this.BoardScope?.Dispose();
                this.FormScope?.Dispose();
            }
        }

        public void ClearSelection(string boardName)
        {
            m_selector.ClearSelection(boardName);
        }

        /// <summary>
        /// Ignored when no viewer is open for the board.
        /// </summary>
        public void AddPlugin(string boardName, ILayoutViewerPlugin plugin)
        {
            var layoutForm = this.GetForm(boardName);
            if (layoutForm != null)
            {
                layoutForm.Plugin = plugin;
            }
        }

        public void RemovePlugin(string boardName)
        {
            var layoutForm = this.GetForm(boardName);
            if (layoutForm != null)
            {
                layoutForm.Plugin = null;
            }
        }

        /// <summary>
        /// False when the board has no viewer.
        /// </summary>
        public bool HasActivePlugin(string boardName) => this.GetForm(boardName)?.Plugin != null;

        /// <summary>
        /// Closing raises FormClosed, which removes the entry; missing or already disposed forms
        /// are skipped.
        /// </summary>
        private void CloseBoard(BoardEntry board)
        {
            var form = board.LayoutForm;
            if (form == null || form.IsDisposed) return;
            form.Close();
        }

        public void CloseAllLayoutViewers()
        {
            // ToList copies the entries first, because closing a form removes it from m_boards
            // during the loop.
            foreach (var board in this.m_boards.Values.ToList())
            {
                this.CloseBoard(board);
            }
        }

        public void CloseLayoutViewer(string boardName)
        {
            if (this.m_boards.TryGetValue(boardName, out var board))
            {
                CloseBoard(board);
            }
        }

        /// <summary>
        /// Yields repeatedly until every FormClosed handler has removed its entry, so it does not
        /// finish while any board stays open.
        /// </summary>
        public async Task WaitForFullCloseCompletionAsync()
        {
            while (this.m_boards.Count != 0)
            {
                await Task.Yield();
            }
        }

        /// <summary>
        /// Prefers settings already held in memory for the board, then saved settings, then new
        /// defaults. The chosen object is stored in m_projectSettings, so later opens and saves
        /// share it.
        /// </summary>
        private void LoadPerBoardSetting(string boardName, LayoutBoardController controller, bool loadLayers)
        {
            var savedSettings = this.m_projectSettingsService.Load();
            var perBoardSettings = this.m_projectSettings.PerBoardSettings.Find(s => s.BoardName == boardName);
            var savedPerBoardSettings = savedSettings.PerBoardSettings.Find(s => s.BoardName == boardName);
            if (perBoardSettings == null)
            {
                perBoardSettings = savedPerBoardSettings ?? new PerBoardSettings(boardName);
                m_projectSettings.PerBoardSettings.Add(perBoardSettings);
            }

            // DisplayLayoutViewer passes loadLayers as the inverse of itemSelected.
            controller.SetSettings(perBoardSettings, loadLayers);
        }

        /// <summary>
        /// Both paths attach the form and register successAction. For an open board, successTask
        /// begins right away; for a new one, it begins only after a successful open.
        /// </summary>
        public void DisplayLayoutViewer(string boardName, bool itemSelected, Action successAction = null, System.Func<Task> successTask = null)
        {
            // PostIfRequired moves the work onto the UI thread where needed, so entries and forms
            // are created and changed there.
            this.m_uiInvoker.PostIfRequired(() =>
            {
                // The board's opening task may still be running, so AddSuccessAction queues or
                // runs the action according to the outcome.
                if (this.m_boards.TryGetValue(boardName, out var boardEntry))
                {
                    boardEntry.Controller.AttachForm();
                    boardEntry.BoardOpeningTask.AddSuccessAction(successAction);

                    if (successTask != null)
                    {
                        boardEntry.Controller.BeginTask(successTask);
                    }

                    return;
                }

                // create
                boardEntry = new BoardEntry(this.m_projectScope, boardName);

                this.LoadPerBoardSetting(boardName, boardEntry.Controller, !itemSelected);

                // Added before opening starts, so repeated calls for the same board find this
                // entry instead of creating another.
                this.m_boards.Add(boardName, boardEntry);

                // FormClosed removes the entry and saves settings, including when a failed open
                // closes the form.
                boardEntry.LayoutForm.FormClosed += this.LayoutForm_FormClosed;

                boardEntry.LayoutForm.DeviceSelectorDoubleClicked += this.LayoutForm_DeviceSelectorDoubleClicked;
                boardEntry.LayoutForm.NetSelectorDoubleClicked += this.LayoutForm_NetSelectorDoubleClicked;

                boardEntry.Controller.AttachForm();
                boardEntry.BoardOpeningTask.AddSuccessAction(successAction);
                // Must be assigned before LoadTask runs, because LoadTask awaits it through
                // AwaitAsync.
                boardEntry.BoardOpeningTask.OpeningTask = OpenAndSetupAsync();
                // Handing LoadTask to the controller makes queued success actions run once
                // OpenAndSetupAsync finishes.
                boardEntry.Controller.BeginTask(LoadTask);

                return;

                // Only LayoutViewerException is caught: the error is shown and the form closed,
                // which removes the board through FormClosed, and false causes the queued actions
                // to be dropped.
                async Task<bool> OpenAndSetupAsync()
                {
                    try
                    {
                        await boardEntry.Controller.OpenAsync(this.m_project, boardName);
                        if (successTask != null)
                        {
                            boardEntry.Controller.BeginTask(successTask);
                        }
                        return true;
                    }
                    catch (LayoutViewerException e)
                    {
                        Errors.ErrorHelper.ShowErrorMessage(boardEntry.LayoutForm, "Layout Viewer", "An error occurred when opening the ODB++ project", e.Message);
                        boardEntry.LayoutForm.Close();
                        return false;
                    }

                    
                }

                async Task LoadTask()
                {
                    await boardEntry.BoardOpeningTask.AwaitAsync();
                }
            });
        }

        private void LayoutForm_NetSelectorDoubleClicked(object sender, SelectorDoubleClickedEventArgs e)
        {
            // Deferred query: descriptors are converted to NetRefs and resolved against the
            // project board only when the selector enumerates them; components are not displayed.
            var netrefs = e.Descriptors.OfType<NetDescriptor>()
                .Select(n => new NetRef(n.BoardName, n.NetName)) 
                .Select(n => ResolveNet(n));

            if (e.AddToSelection)
            {
                AddToSelection(netrefs, false);
            }
            else
            {
                Select(netrefs, false);
            }
        }

        private void LayoutForm_DeviceSelectorDoubleClicked(object sender, SelectorDoubleClickedEventArgs e)
        {
            // Deferred as well: device descriptors become DeviceRefs as the selector enumerates
            // them.
            var devices = e.Descriptors.OfType<DeviceDescriptor>().Select(d => d.ToDeviceRef());

            if (e.AddToSelection)
            {
                AddToSelection(devices);
            }
            else
            {
                Select(devices);
            }
        }

        /// <summary>
        /// A NetRef whose board is not in the project is returned without being resolved.
        /// </summary>
        private NetRef ResolveNet(NetRef net)
        {
            if (m_project.Boards.TryGetValue(net.Board, out var board))
            {
                net.Resolve(board.NCBoard.Circuit, board.NCBoard);
            }

            return net;
        }

        /// <summary>
        /// Offers every project board that has a viewer available, and does nothing when none is
        /// chosen.
        /// </summary>
        public void DisplayLayoutViewer()
        {
            var boards = this.m_project.Boards.Select(b => b.Name);
            var boardName = this.SelectBoard(boards);
            if (boardName != null)
            {
                this.DisplayLayoutViewer(boardName, false);
            }
        }

        private void LayoutForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Ignores senders that are not layout forms or that have no board.
            if (!(sender is ILayoutForm form)) return;
            if (form.Board == null) return;

            // Settings for all boards are saved on every close, not just those of the closing
            // board.
            m_projectSettingsService.Save(m_projectSettings);

            form.DeviceSelectorDoubleClicked -= this.LayoutForm_DeviceSelectorDoubleClicked;
            form.NetSelectorDoubleClicked -= this.LayoutForm_NetSelectorDoubleClicked;

            // form.Board is used as the key, so it must match the name the entry was added under;
            // both scopes are disposed before the entry is removed.
            this.m_boards[form.Board].Dispose();
            this.m_boards.Remove(form.Board);

            if (this.m_boards.Count == 0)
            {
                // last board closed
                Licensing.ReleaseLicence(AuthModule.Scriptui_ODBOutput);
                Licensing.ReleaseLicence(AuthModule.LayoutViewer);
            }

            // Runs a full garbage collection after each close.
            System.GC.Collect();
        }

        public bool LayoutViewerAvailable(string boardName) => this.m_layoutAvailability.IsAvailable(boardName);

        public bool LayoutViewerAvailable() => this.m_layoutAvailability.IsAvailable();

        /// <summary>
        /// Same result as ContainsKey, found by a linear scan.
        /// </summary>
        public bool LayoutViewerExists(string boardName) => this.m_boards.Any(c => c.Key == boardName);

        public void ResetColorSettings(string boardName, bool clearHighlights = false) => this.m_selector.ResetColorSettings(boardName, clearHighlights);

        public void AddToSelection(IEnumerable<DeviceRef> devices) => this.m_selector.AddToSelection(devices);

        public void AddToSelection(IEnumerable<NetRef> nets, bool displayComponents) => this.m_selector.AddToSelection(nets, displayComponents);

        public void AddToSelection(IEnumerable<PinRef> pins) => this.m_selector.AddToSelection(pins);

        public void Select(IEnumerable<DeviceRef> devices) => this.m_selector.Select(devices);

        public void Select(IEnumerable<NetRef> nets, bool displayComponents) => this.m_selector.Select(nets, displayComponents);

        public void Select(IEnumerable<PinRef> pins) => this.m_selector.Select(pins);

        public void Deselect(IEnumerable<PinRef> pins) => this.m_selector.Deselect(pins);

        public void Deselect(IEnumerable<DeviceRef> devices) => this.m_selector.Deselect(devices);

        public void Deselect(IEnumerable<NetRef> nets) => this.m_selector.Deselect(nets);
        
        /// <summary>
        /// Duplicates and boards without an available viewer are dropped. A single remaining name
        /// is returned directly, several open a dialog, and none or a cancelled dialog give null.
        /// Example: {A, A, B} with B unavailable returns A without a dialog.
        /// </summary>
        public string SelectBoard(IEnumerable<string> boards, bool userSelectedElements = false)
        {
            // The query is lazy, so Count and First each re-run Distinct and the availability
            // checks.
            var uniqueBoardNames = boards.Distinct().Where(LayoutViewerAvailable);
            var uniqueBoardCount = uniqueBoardNames.Count();
            if (uniqueBoardCount == 1)
            {
                return uniqueBoardNames.First();
            }
            if (uniqueBoardCount > 1)
            {
                using (var dialog = new SelectBoardDialog(uniqueBoardNames, userSelectedElements))
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        return dialog.SelectedBoard;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Each flag set in dftView colours one layer: Top targets comp_+_top and Bottom targets
        /// comp_+_bot, so with both flags both layers are coloured.
        /// </summary>
        public void SetComponentColours(string board, System.Drawing.Color colour, DFTView dftView)
        {
            if ((dftView & DFTView.Top) != 0) m_selector.SetComponentColours(board, "comp_+_top", colour);
            if ((dftView & DFTView.Bottom) != 0) m_selector.SetComponentColours(board, "comp_+_bot", colour);
        }
        public async Task SetNetColourAsync(string boardName, IEnumerable<NetRef> nets, System.Drawing.Color colour, bool displayComponents, bool activateLayers, bool highlight = true) => await m_selector.SetNetColourAsync(boardName, nets, colour, displayComponents, activateLayers, highlight);

        public async Task SetPinColourAsync(string boardName, IEnumerable<NCPin> pins, System.Drawing.Color colour, DFTView view, bool highlight = true) => await m_selector.SetPinColoursAsync(boardName, pins, colour, highlight, view);

        /// <summary>
        /// Example: board B1 with add "x" gives "B1 - Layout Viewer (x)"; a null or empty add
        /// leaves out the brackets. Unknown boards are ignored.
        /// </summary>
        public void SetViewTitle(string boardName, string add)
        {
            if (this.m_boards.TryGetValue(boardName, out var board))
            {
                if (string.IsNullOrEmpty(add))
                {
                    board.Controller.SetViewerTitle(boardName + " - Layout Viewer");
                    return;
                }
                board.Controller.SetViewerTitle(boardName + " - Layout Viewer (" + add + ")");
            }
        }

        /// <summary>
        /// Unknown boards are ignored.
        /// </summary>
        public void UpdateView(string boardName)
        {
            if (this.m_boards.TryGetValue(boardName, out var board))
            {
                board.Controller.RedrawLayout();
            }
        }

        public void Dispose() => Dispose(true);

        /// <summary>
        /// The first Dispose(true) closes every viewer; later calls and Dispose(false) skip closing
        /// but still set the flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.m_isDisposed & disposing)
            {
                this.CloseAllLayoutViewers();
            }

            this.m_isDisposed = true;
        }
    }
}
