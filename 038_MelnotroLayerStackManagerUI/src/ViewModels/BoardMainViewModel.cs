/*
 * Keeps the board view's selection of branch, branch section and section stack in step with the
 * document, and turns the board's commands into calls on the document's board editor. Each
 * selection level has an id property and an object property whose setters update each other, and a
 * change at one level resets the levels below it. Selections are copied into the parent
 * DocumentViewModel, and NavigationPathChanged copies the document's path back. Edits run inside
 * UpdateSource; the Messenger handlers resynchronize BoardBranches and Stacks from the stackup and
 * look up stale selections again. Selection and data changes also go to an optional integration
 * service, but only while this view is the document's selected part and the document is writable.
 */
using Melnotro.LayerStackManager.DataModel.Branches;
using Melnotro.LayerStackManager.DataModel.Layers;
using Melnotro.LayerStackManager.Integrations;
using Melnotro.LayerStackManager.Messages;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.Messages;
using Melnotro.LayerStackManager.UI.Properties;
using Melnotro.LayerStackManager.UI.ViewModels.Abstracts;
using Melnotro.LayerStackManager.UI.ViewModels.Board;
using Melnotro.LayerStackManager.UI.ViewModels.Board.SectionModels;
using Melnotro.Controls.Wpf;
using Melnotro.Infrastructure.Wpf.Commands;
using Melnotro.Infrastructure.Wpf.Dialogs;
using Melnotro.Infrastructure.Wpf.Extensions;
using Melnotro.Infrastructure.Composition;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Input;
using Melnotro.Infrastructure.Collections;
using SimpleCommand = Melnotro.Infrastructure.Wpf.Commands.SimpleCommand;

using LayerStackDetailsViewModel = Melnotro.LayerStackManager.UI.ViewModels.StackupMainViewModel;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    /// <summary>
    /// ViewModel for the board view of a document.
    /// </summary>
    public class BoardMainViewModel : DocumentViewChildViewModelBase, IIntegrationDataSource
    {
        /// <summary>
        /// Returned as ViewId. NotifyIntegrationServices and the selected-part message handler
        /// compare the document's selected part against it, so notifications go out only while the
        /// board is shown.
        /// </summary>
        public const string CViewId = "Board";
        public const string CViewDisplayName = "Board";

        private ICommand removeSelectedItemCommand;
        private ICommand startAddingLayerStackSectionCommand;
        private ICommand addLayerStackSectionCommand;
        private ICommand addBranchSectionCommand;
        private ICommand navigateToSelectedItemCommand;

        /// <summary>
        /// Holds the options of a pending stack insertion. It is null whenever no insertion is in
        /// progress, which disables AddLayerStackSectionCommand.
        /// </summary>
        private InsertLayerStackSettingsViewModel insertSettings;
        private bool isAddingInProgress;
        private LayerStackSource layerStackSource;

        private Guid? selectedBranchId;
        /// <summary>
        /// Backing field of SelectedSectionId. SetSelectSectionId writes it directly, so selecting
        /// a section object does not run OnSelectedSectionIdChanged again.
        /// </summary>
        private Guid? selectionSectionId;
        private Guid? selectedStackId;
        private BranchSectionViewModel selectedBranchSection;
        private BoardBranchViewModel selectedBranch;
        private BranchSectionStackViewModel selectedBranchSectionStack;

        /// <summary>
        /// Cached after the first successful resolve in IntegrationService; stays null while the
        /// service is not registered.
        /// </summary>
        private IIntegrationService integrationService;

        /// <summary> Gets the list of the branches for the ui binding. </summary>
        public ObservableList<BoardBranchViewModel> BoardBranches { get; } = new ObservableList<BoardBranchViewModel>();
        /// <summary> Gets the list of the stack section for the ui binding. </summary>
        public ObservableList<LayerStackViewModel> Stacks { get; } = new ObservableList<LayerStackViewModel>();

        /// <summary> Initializes a new instance of the <see cref="BoardMainViewModel"/> class. </summary>
        /// <param name="documentViewModel"> Parent DocumentViewModel. </param>
        public BoardMainViewModel(DocumentViewModelBase documentViewModel) : base(documentViewModel)
        {
            // Subscribed for the view model's lifetime and removed in DisposeCore.
            DocumentViewModel.NavigationPathChanged += OnNavigationChanged;
        }

        /// <inheritdoc />
        public override string ViewId => CViewId;
        /// <inheritdoc />
        public override string ViewDisplayName => CViewDisplayName;

        /// <summary> Gets <see cref="IBoardEditor"/> service.
        /// Provides logic for adding or removing branches and layer stacks. </summary>
        public IBoardEditor BoardEditor => Document.DocumentServices?.BoardEditor;

        /// <summary> Gets or sets the settings for create a new stack. </summary>
        public InsertLayerStackSettingsViewModel InsertSettings
        {
            get => insertSettings;
            set => SetAndNotify(ref insertSettings, value);
        }

        /// <summary> Gets or sets a value indicating whether is stack adding in progress? </summary>
        public bool IsAddingInProgress
        {
            get => isAddingInProgress;
            set
            {
                // Ending the adding mode drops the insert settings. AddLayerStackSectionCommand
                // then cannot execute until StartAddingLayerStackSection creates new ones.
                if (!value)
                {
                    InsertSettings = null;
                }
                SetAndNotify(ref isAddingInProgress, value);
            }
        }

        /// <summary> Gets or sets the selected branch identifier. </summary>
        public Guid? SelectedBranchId
        {
            get => selectedBranchId;
            set => SetAndNotify(ref selectedBranchId, value, OnSelectedBranchIdChanged);
        }

        /// <summary> Gets or sets the selected section identifier. </summary>
        public Guid? SelectedSectionId
        {
            get => selectionSectionId;
            set => SetAndNotify(ref selectionSectionId, value, OnSelectedSectionIdChanged);
        }

        /// <summary> Gets or sets the selected stack identifier. </summary>
        public Guid? SelectedStackId
        {
            get => selectedStackId;
            set => SetAndNotify(ref selectedStackId, value, OnSelectedStackIdChanged);
        }

        /// <summary>
        /// Any change of the stack id, including the one made by
        /// OnSelectedBranchSectionStackChanged, is reported to the integration service.
        /// </summary>
        private void OnSelectedStackIdChanged()
        {
            NotifyIntegrationServices(ViewId);
        }

        /// <summary>
        /// Resolves the new section id within the currently selected branch only, so with no branch
        /// selected or an unknown id the section becomes null. A selected stack that does not
        /// belong to the resolved section is cleared first, so a section never shows a stack from
        /// another section.
        /// </summary>
        private void OnSelectedSectionIdChanged()
        {
            BranchSectionViewModel branchSection = SelectedSectionId.HasValue
                ? SelectedBranch?.BranchSections.FirstOrDefault(x => x.Id == SelectedSectionId.Value)
                : null;
            if (branchSection == null)
            {
                SelectedBranchSectionStack = null;
            }
            else if (SelectedBranchSectionStack != null && !branchSection.Stacks.Contains(SelectedBranchSectionStack))
            {
                SelectedBranchSectionStack = null;
            }

            SelectedBranchSection = branchSection;

            // Mirrors the typed section id into the document so other views follow the board
            // selection; it is null when no section matched.
            DocumentViewModel.SelectedSectionId = branchSection?.BranchSectionId;
        }

        /// <summary> Gets or sets the selected branch section. </summary>
        public BranchSectionViewModel SelectedBranchSection
        {
            get => selectedBranchSection;
            set
            {
                // The callback stores the id through the field rather than the SelectedSectionId
                // property, which would look the section up again and re-enter this setter.
                SetAndNotify(ref selectedBranchSection, value, () => SetSelectSectionId(value));

                NotifyPropertyChanged(() => IsAddProcessAvailable);
                NotifyIntegrationServices(ViewId);
            }
        }

        /// <summary>
        /// Keeps the id field and the document's section id consistent with the section object just
        /// selected, or clears both for null.
        /// </summary>
        private void SetSelectSectionId(BranchSectionViewModel value)
        {
            selectionSectionId = value?.Id;
            DocumentViewModel.SelectedSectionId = value?.BranchSectionId;
        }

        /// <summary>
        /// Looks up the branch object for the new id and forwards the id to the document. An id
        /// with no matching branch gives null, which the SelectedBranch setter ignores.
        /// </summary>
        private void OnSelectedBranchIdChanged()
        {
            SelectedBranch = SelectedBranchId.HasValue 
                ? BoardBranches.FirstOrDefault(b => b.Id == SelectedBranchId.Value)
                : null;
            DocumentViewModel.SelectedBranchId = SelectedBranchId;
        }

        /// <summary> Gets or sets the selected board branch. </summary>
        public BoardBranchViewModel SelectedBranch
        {
            get => selectedBranch;
            set
            {
                // A null branch is ignored, so the current branch stays selected and subscribed.
                if (value == null)
                {
                    return;
                }

                // Detaching from the old branch before attaching to the new one keeps a single
                // BranchSectionChanged handler, even when the same branch is set again.
                if (selectedBranch != null)
                {
                    selectedBranch.BranchSectionChanged -= OnBranchSectionChanged;
                }
                
                // The id is written through the field, not the SelectedBranchId property, so
                // OnSelectedBranchIdChanged does not look the branch up again.
                SetAndNotify(ref selectedBranch, value, () => selectedBranchId = value?.Id);
                selectedBranch.BranchSectionChanged += OnBranchSectionChanged;

                NotifyPropertyChanged(() => IsAddProcessAvailable);

                // Selecting a branch moves the section selection to its first section, or to null
                // when the branch has none.
                SelectedBranchSection = selectedBranch.BranchSections.FirstOrDefault();
            }
        }

        /// <summary>
        /// Raised by the selected branch when its sections change. The section and stack are looked
        /// up again by their stored ids so the selection points at the current objects. A section
        /// id with no match leaves the section null, and the stack is only looked up when a section
        /// remains.
        /// </summary>
        private void OnBranchSectionChanged(object sender, EventArgs e)
        {
            if (SelectedSectionId.HasValue)
            {
                SelectedBranchSection = SelectedBranch.BranchSections.FirstOrDefault(x => x.Id == SelectedSectionId);
            }
            if (SelectedStackId.HasValue && SelectedBranchSection != null)
            {
                SelectedBranchSectionStack = SelectedBranchSection.Stacks.FirstOrDefault(x => x.LayerStackId == SelectedStackId);
            }
            NotifyIntegrationServices(ViewId);
        }
        /// <summary> Gets or sets the selected branch section stack. </summary>
        public BranchSectionStackViewModel SelectedBranchSectionStack
        {
            get => selectedBranchSectionStack;
            set
            {
                // The change callback copies the stack's layer stack id into SelectedStackId,
                // keeping the id and the object paired.
                SetAndNotify(ref selectedBranchSectionStack, value, OnSelectedBranchSectionStackChanged);

                NotifyPropertyChanged(() => IsAddProcessAvailable);
                NotifyIntegrationServices(ViewId);
            }
        }

        private void OnSelectedBranchSectionStackChanged()
        {
            SelectedStackId = selectedBranchSectionStack?.LayerStackId;
        }

        /// <summary> Gets or sets the new stack source. </summary>
        public LayerStackSource LayerStackSource
        {
            get => layerStackSource;
            set => SetAndNotify(ref layerStackSource, value);
        }

        /// <summary> Gets the <see cref="IIntegrationService"/> service resolved from the document container, if registered. </summary>
        public IIntegrationService IntegrationService
        {
            // Resolved lazily from the document's container the first time it is needed. While the
            // service is not registered, this getter returns null and checks the container again
            // on each call.
            get
            {
                if (integrationService == null)
                {
                    var container = Document.GetDocumentContainer();
                    if (container.IsRegistered(typeof(IIntegrationService)))
                    {
                        integrationService = container.Resolve<IIntegrationService>();
                    }
                }
                return integrationService;
            }
        }

        #region Commands
        /// <summary> Gets the remove selected item command. </summary>
        public ICommand RemoveSelectedItemCommand
        {
            get
            {
                // Created on first access and reused, so bindings keep a single command instance.
                return removeSelectedItemCommand ?? (removeSelectedItemCommand = new SimpleCommand(RemoveSelectedItem, CanRemoveSelectedItem));
            }
        }

        /// <summary>
        /// Removes the selected stack from its section when a stack is selected, and otherwise the
        /// selected section itself. Both paths need SelectedBranchSection to be set, which
        /// CanRemoveSelectedItem checks. If the section is a branch connection, TryRemoveBranch
        /// handles the removal instead and this method stops.
        /// </summary>
        private void RemoveSelectedItem()
        {
            if (SelectedBranchSectionStack == null)
            {
                if (TryRemoveBranch(false))
                {
                    return;
                }

                // The id is captured before the selection is cleared, because clearing sets
                // SelectedBranchSection to null.
                var branchSectionId = SelectedBranchSection.BranchSectionId;

                SelectedBranchSection = null;

                UpdateSource("Remove Selected Section", () =>
                {
                    BoardEditor.DeleteBranchSection(branchSectionId);
                });
            }
            else
            {
                if (TryRemoveBranch(true))
                {
                    return;
                }

                var branchSectionStackId = SelectedBranchSectionStack.BranchSectionStackId;

                // Clearing the stack also clears SelectedStackId through its change callback. The
                // section stays selected, so the lambda below can still read its id.
                SelectedBranchSectionStack = null;

                UpdateSource("Remove Selected Stack Section", () =>
                {
                    BoardEditor.DeleteBranchStackSection(SelectedBranchSection.BranchSectionId, branchSectionStackId);
                });
            }
        }

        /// <summary>
        /// Returns true when the selected section is a branch connection, whether or not the user
        /// confirms, so the caller never falls back to a plain section or stack delete in that
        /// case. On confirmation the whole branch is deleted, and the stack id is passed only when
        /// a stack was the item being removed.
        /// </summary>
        private bool TryRemoveBranch(bool isStackRemoving)
        {
            // Initialized because the null-conditional call may not run, in which case the out
            // argument is never assigned.
            var reason = string.Empty;
            // Without a board editor this condition is false, and the caller goes on with a plain
            // delete.
            if (BoardEditor?.IsBranchConnection(SelectedBranchSection.BranchSectionId, out reason) == true)
            {
                // The editor's reason text is inserted into the confirmation message.
                if (UIService.DialogService.ShowConfirmation(string.Format(Resources.UIBoard_RemoveBranchMessage, reason)) == DialogResult.OK)
                {
                    var branchSectionId = SelectedBranchSection.BranchSectionId;
                    var branchSectionStackId = isStackRemoving ? SelectedBranchSectionStack?.BranchSectionStackId : null;

                    if (isStackRemoving)
                    {
                        SelectedBranchSectionStack = null;
                    }

                    UpdateSource("Remove Selected Branch", () =>
                    {
                        BoardEditor.DeleteBranch(branchSectionId, branchSectionStackId);
                    });

                    return true;
                }
                
                return true;
            }

            return false;
        }

        /// <summary>
        /// Asks the editor whether the selected stack can be deleted, or the selected section when
        /// no stack is selected. ExceptionBarrier guards each query, and an exception inside it
        /// leaves the command disabled. A missing editor or missing section also gives false.
        /// </summary>
        private bool CanRemoveSelectedItem()
        {
            var canExecute = false;
            if (SelectedBranchSectionStack == null)
            {
                UIService.ExceptionBarrier(() => canExecute = SelectedBranchSection != null && BoardEditor?.CanDeleteBranchSection(SelectedBranchSection.BranchSectionId) == true, "Remove Selected Section Can Execute", this, ex =>
                {
                    canExecute = false;
                });
            }
            else
            {
                UIService.ExceptionBarrier(() => canExecute = SelectedBranchSection != null && BoardEditor?.CanDeleteBranchStackSection(SelectedBranchSection.BranchSectionId, SelectedBranchSectionStack.BranchSectionStackId) == true, "Remove Selected Stack Section Can Execute", this, ex =>
                {
                    canExecute = false;
                });
            }
            
            return canExecute;
        }

        /// <summary> Gets the navigate to selected item command. </summary>
        public ICommand NavigateToSelectedItemCommand
        {
            get
            {
                return navigateToSelectedItemCommand ?? (navigateToSelectedItemCommand = new SimpleCommand(NavigateToSelectedItem));
            }
        }

        /// <summary>
        /// Hands the board selection to the document and switches it to the stackup details view.
        /// When no stack id is selected and the section is not blank, the section's first stack is
        /// selected first. Its layer stack id is passed on, or null for a section without stacks.
        /// </summary>
        private void NavigateToSelectedItem()
        {
            if (SelectedStackId == null && SelectedBranchSection != null && !SelectedBranchSection.IsBlank)
            {
                //if isBlank then its a last section and no lstack for selection
                SelectedBranchSectionStack = SelectedBranchSection.Stacks.FirstOrDefault();
                DocumentViewModel.SelectedStackId = SelectedBranchSectionStack?.LayerStackId;
            }
            else
            {
                DocumentViewModel.SelectedStackId = SelectedStackId;
            }

            DocumentViewModel.SelectedDocumentPartViewId = LayerStackDetailsViewModel.CViewId;
        }

        /// <summary> Gets the add layer stack section command. </summary>
        public ICommand AddLayerStackSectionCommand
        {
            get
            {
                return addLayerStackSectionCommand ?? (addLayerStackSectionCommand = new SimpleCommand(AddLayerStackSection, CanAddLayerStackSection));
            }
        }

        private bool CanAddLayerStackSection()
        {
            return InsertSettings != null;
        }

        /// <summary>
        /// Inserts a layer stack next to the selected branch and section using the pending
        /// settings; the section id may be null. It then selects the section the editor returns, by
        /// its id. The adding mode ends after an attempted insert whether or not a section came
        /// back, while the early return leaves it unchanged.
        /// </summary>
        private void AddLayerStackSection()
        {
            if (InsertSettings == null || SelectedBranchId == null)
            {
                return;
            }

            IBranchSection section = null;
            UpdateSource("Add Layer Stack to Branch Section", () =>
            {
                section = BoardEditor.InsertLayerStack(SelectedBranchId.Value, SelectedSectionId, InsertSettings.SharedLayers, InsertSettings.AddCoverlays, InsertSettings.AddAdhesives, InsertSettings.Direction);
            });
            
            if (section != null)
            {
                SelectedSectionId = section.BranchSectionId.Id;
            }

            IsAddingInProgress = false;
        }

        /// <summary> Gets the start add layer stack section command. </summary>
        public ICommand StartAddingLayerStackSectionCommand
        {
            get
            {
                // The command parameter supplies the insertion direction, which both the execute
                // and the can-execute methods receive.
                return startAddingLayerStackSectionCommand ?? (startAddingLayerStackSectionCommand = new Melnotro.Infrastructure.Wpf.Commands.RelayCommand<LayerStackInsertDirection>(StartAddingLayerStackSection, CanStartAddingLayerStackSection));
            }
        }

        /// <summary>
        /// Starts the two-step insert: the settings created here are edited in the UI and then
        /// consumed by AddLayerStackSection.
        /// </summary>
        private void StartAddingLayerStackSection(LayerStackInsertDirection direction)
        {
            InsertSettings = new InsertLayerStackSettingsViewModel(direction);
            IsAddingInProgress = true;
        }

        /// <summary> Gets a value indicating whether is add process available. </summary>
        public bool IsAddProcessAvailable => SelectedBranchSection != null;

        /// <summary>
        /// Blocks inserting before the branch when the selected section has no parent section, and
        /// blocks a parallel insert when no section is selected. Every other case is allowed; for
        /// example, BeforeBranch with no branch selected returns true.
        /// </summary>
        private bool CanStartAddingLayerStackSection(LayerStackInsertDirection direction)
        {
            if (SelectedBranch != null && SelectedBranchSection != null && direction == LayerStackInsertDirection.BeforeBranch)
            {
                if (SelectedBranchSection.ParentSectionId == null)
                {
                    return false;
                }
            }

            if (SelectedBranchSection == null && direction == LayerStackInsertDirection.Parallel)
            {
                return false;
            }

            return true;
        }

        /// <summary> Gets the create new branch command. </summary>
        public ICommand AddBranchCommand
        {
            get
            {
                // Built with the Controls.Wpf SimpleCommand rather than the aliased Infrastructure
                // one used by the other commands.
                return addBranchSectionCommand ?? (addBranchSectionCommand = new Melnotro.Controls.Wpf.SimpleCommand(AddBranch, CanAddBranch));
            }
        }

        /// <summary>
        /// A blank section gives no place to branch from, so the command stays disabled for it.
        /// </summary>
        private bool CanAddBranch()
        {
            return SelectedBranchSection != null && !SelectedBranchSection.IsBlank;
        }

        /// <summary>
        /// Inserts a new branch at the selected branch and section. When the editor returns one,
        /// the new branch is selected by id and the stack and section ids are cleared. Clearing a
        /// section id that held a value runs OnSelectedSectionIdChanged, which drops the section
        /// and stack selection. A missing editor leaves newBranch null, and nothing changes.
        /// </summary>
        private void AddBranch()
        {
            IBranch newBranch = null;
            if (SelectedBranchSection == null)
            {
                return;
            }
            UpdateSource("Add branch", () => newBranch = BoardEditor?.InsertBranch(SelectedBranchId, SelectedSectionId));
            if (newBranch != null)
            {
                SelectedBranchId = newBranch.Id;
                SelectedStackId = null;
                SelectedSectionId = null;
            }
        }


        /// <summary> Notify integration services. </summary>
        /// <param name="viewId"> View id; notifications are sent only while it is the selected document part. The view notification is skipped when null. </param>
        public void NotifyIntegrationServices(string viewId = null)
        {
            // For example, when called with ViewId "Board" while another document part is
            // selected, the ids differ and nothing is sent. When called with no argument, it
            // proceeds only if no document part is selected at all.
            if (Document.IsReadOnly || DocumentViewModel.SelectedDocumentPartViewId != viewId)
            {
                return;
            }
            if (viewId != null)
            {
                IntegrationService?.Notify(this, Document.DocumentId, viewId);
            }
            // The impedance report update is sent even when viewId is null, with an adapter built
            // over this view model as the IIntegrationDataSource.
            var boardEntityAdapter = IntegrationService?.ConstructBoardEntityAdapter(Document, this);
            IntegrationService?.Notify(this, Document.DocumentId, NotificationType.ImpedanceReportUpdate, boardEntityAdapter);
        }

        #endregion

        #region message

        /// <inheritdoc />
        protected override void SubscribeMessenger()
        {
            base.SubscribeMessenger();
            // Each registration here has a matching Unregister in UnsubscribeMessenger, so adding
            // a message type needs both.
            Messenger.Register<StackupDocumentAggregatedMessage>(this, OnStackupDocumentAggregatedMessage);
            Messenger.Register<BranchSectionRemovedMessage>(this, OnBranchSectionRemovedMessage);
            Messenger.Register<SelectedStackChangedMessage>(this, OnSelectedLayerStackChanged);
            Messenger.Register<BranchSectionStackChangedMessage>(this, OnBranchSectionStackChangedMessage);
            Messenger.Register<SelectedDocumentPartChangedMessage>(this, OnSelectedPartChangedMessage);
        }

        protected override void DisposeCore()
        {
            // Pairs with the subscription in the constructor, so a disposed view model no longer
            // reacts to navigation.
            DocumentViewModel.NavigationPathChanged -= OnNavigationChanged;
            base.DisposeCore();
        }

        /// <summary>
        /// Applies the document's navigation path to the board selection. The branch changes only
        /// when the document names a different one, and a null document section clears both stack
        /// and section. Otherwise, when a branch is selected and the section differs, the section
        /// is looked up by its typed id in that branch, and a stack not contained in it is cleared
        /// first. Comparing with the current ids first means a path that already matches changes
        /// nothing.
        /// </summary>
        private void OnNavigationChanged(object sender, EventArgs e)
        {
            if (DocumentViewModel.SelectedBranchId != null && SelectedBranchId != DocumentViewModel.SelectedBranchId)
            {
                SelectedBranch = BoardBranches.FirstOrDefault(x => x.Id == DocumentViewModel.SelectedBranchId);
            }

            if (DocumentViewModel.SelectedSectionId == null)
            {
                SelectedBranchSectionStack = null;
                SelectedBranchSection = null;
            }
            else if (SelectedBranch != null && SelectedSectionId != DocumentViewModel.SelectedSectionId.Value.Id)
            {
                var navigatedSection = SelectedBranch.BranchSections.FirstOrDefault(x => x.BranchSectionId == DocumentViewModel.SelectedSectionId);
                if (SelectedBranchSectionStack != null && (navigatedSection == null || !navigatedSection.Stacks.Contains(SelectedBranchSectionStack)))
                {
                    SelectedBranchSectionStack = null;
                }
                SelectedBranchSection = navigatedSection;
            }
        }

        private void OnSelectedPartChangedMessage(SelectedDocumentPartChangedMessage message)
        {
            // Only a switch to this board view, in this document, triggers a notification.
            if (message.DocumentId != Document.DocumentId || message.SelectedDocumentPartViewId != ViewId)
            {
                return;
            }
            NotifyIntegrationServices(ViewId);
        }

        private void OnBranchSectionStackChangedMessage(BranchSectionStackChangedMessage message)
        {
            if (message.DocumentId != Document.DocumentId)
            {
                return;
            }
            // When the changed stack is the selected one, its object is looked up again in the
            // selected section and reassigned, and the setter sends the notification. Other stack
            // changes only send the notification.
            if (SelectedBranchSectionStack?.BranchSectionStackId == message.BranchSectionStackId)
            {
                SelectedBranchSectionStack = SelectedBranchSection?.Stacks.FirstOrDefault(x => x.BranchSectionStackId == message.BranchSectionStackId);
            }
            else
            {
                NotifyIntegrationServices(ViewId);
            }
        }

        private void OnBranchSectionRemovedMessage(BranchSectionRemovedMessage message)
        {
            if (message.DocumentId != Document.DocumentId)
            {
                return;
            }

            // When the removed section is the selected one, clearing SelectedSectionId runs
            // OnSelectedSectionIdChanged, which drops the section and any stack selection.
            var removedId = message.BranchSectionId;
            if (removedId == SelectedBranchSection?.BranchSectionId)
            {
                SelectedSectionId = null;
            }
        }

        /// <inheritdoc />
        protected override void UnsubscribeMessenger()
        {
            base.UnsubscribeMessenger();
            Messenger.Unregister<StackupDocumentAggregatedMessage>(this, OnStackupDocumentAggregatedMessage);
            Messenger.Unregister<BranchSectionRemovedMessage>(this, OnBranchSectionRemovedMessage);
            Messenger.Unregister<SelectedStackChangedMessage>(this, OnSelectedLayerStackChanged);
            Messenger.Unregister<BranchSectionStackChangedMessage>(this, OnBranchSectionStackChangedMessage);
            Messenger.Unregister<SelectedDocumentPartChangedMessage>(this, OnSelectedPartChangedMessage);
        }

        /// <summary>
        /// Reacts to a stack selected elsewhere in this document by selecting the branch, section
        /// and stack that contain it. The selected branch is searched first, then all branches in
        /// order, and the first section containing the stack wins. If none contains it, the
        /// selection is left unchanged.
        /// </summary>
        private void OnSelectedLayerStackChanged(SelectedStackChangedMessage message)
        {
            if (message.DocumentId != Document.DocumentId)
            {
                return;
            }

            // Prefer selecting a stack in the currently selected branch first.
            if (TrySelectBranchHierarchy(SelectedBranch, message.SelectedStackId))
            {
                return;
            }

            foreach (var branch in BoardBranches)
            {
                if (TrySelectBranchHierarchy(branch, message.SelectedStackId))
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Searches the branch's sections for a stack with the given layer stack id and selects it
        /// on the first match. Returns false for a null branch or when nothing matches.
        /// </summary>
        private bool TrySelectBranchHierarchy(BoardBranchViewModel branch, Guid? selectedStackId)
        {
            if (branch == null)
            {
                return false;
            }

            foreach (var branchSection in branch.BranchSections)
            {
                var stack = branchSection.Stacks.FirstOrDefault(x => x.LayerStackId == selectedStackId);
                if (stack == null)
                {
                    continue;
                }
                // The branch is set first because selecting a branch selects its first section;
                // the section and then the stack found in it follow.
                SelectedBranchId = branch.Id;
                SelectedBranchSection = branchSection;
                SelectedBranchSectionStack = stack;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles one combined batch of document changes in a fixed order. Stacks are
        /// resynchronized first; then branches are resynchronized on add, properties are refreshed
        /// on change, and branches are resynchronized on removal. Layer stack changes that touch
        /// the selected stack come last, after the branch selection has settled.
        /// </summary>
        private void OnStackupDocumentAggregatedMessage(StackupDocumentAggregatedMessage message)
        {
            if (message.DocumentId != Document.DocumentId)
            {
                return;
            }

            if (message.GetMessages<LayerStackCollectionChangedMessage>().Any() || message.HasStackMessages)
            {
                UpdateStacksFromSource();
            }

            if (message.GetMessages<BranchAddedMessage>().Any())
            {
                UpdateBranchFromSource();
                // When several branches are added in one batch, only the first one's id is
                // selected.
                SelectedBranchId = message.GetMessages<BranchAddedMessage>().First().BranchId;
            }

            if (message.GetMessages<BranchChangedMessage>().Any())
            {
                foreach (var item in BoardBranches)
                {
                    item.UpdateProperties();
                }
            }

            if (message.GetMessages<BranchRemovedMessage>().Any())
            {
                UpdateBranchFromSource();
                // The selection moves to the first branch only when the selected branch no longer
                // exists; with no branches left, FirstOrDefault gives null.
                if (BoardBranches.All(x => x.Id != SelectedBranchId))
                {
                    SelectedBranchId = BoardBranches.FirstOrDefault()?.Id;
                }
            }


            var layerStackChangedMessages = message.GetMessages<LayerStackChangedMessage>().ToArray();
            if (layerStackChangedMessages.Any() && SelectedBranchSectionStack != null && layerStackChangedMessages.Any(x => x.StackId == SelectedBranchSectionStack.LayerStackId))
            {
                // The predicate reads the current stack's id before the assignment, so the same
                // stack is looked up in the section's current list; the result is null when it is
                // no longer there.
                SelectedBranchSectionStack = SelectedBranchSection?.Stacks.FirstOrDefault(x => x.BranchSectionStackId == SelectedBranchSectionStack.BranchSectionStackId);
            }
        }

        #endregion

        /// <summary>
        /// Full refresh: stacks first, then branches, then the first branch is selected when none
        /// is selected.
        /// </summary>
        protected override void UpdateFromSourceCore(bool initializing)
        {
            base.UpdateFromSourceCore(initializing);

            UpdateStacksFromSource();
            UpdateBranchFromSource();
            
            if (SelectedBranchId == null)
            {
                SelectedBranchId = BoardBranches.FirstOrDefault()?.Id;
            }
        }

        /// <summary>
        /// SynchronizeVMWith matches branch view models to the stackup's branches by Id and builds
        /// a BoardBranchViewModel for each unmatched source branch. It runs inside the scope from
        /// NewUpdateFromSourceScope, which is disposed before the fallback selection below.
        /// </summary>
        private void UpdateBranchFromSource()
        {
            using (NewUpdateFromSourceScope())
            {
                BoardBranches.SynchronizeVMWith(Document.Stackup.Branches, (src, dst) => src.Id == dst.Id, src => new BoardBranchViewModel(this, src));
            }

            if (SelectedBranchId == null)
            {
                SelectedBranchId = BoardBranches.FirstOrDefault()?.Id;
            }
        }

        /// <summary>
        /// Only stack templates with IsManaged false get view models, matched by Id, and the
        /// integration service is notified afterwards.
        /// </summary>
        private void UpdateStacksFromSource()
        {
            using (NewUpdateFromSourceScope())
            {
                Stacks.SynchronizeVMWith(Document.Stackup.StackTemplates.Where(x => !x.IsManaged), (src, dst) => src.Id == dst.Id, src => new LayerStackViewModel(this, src, true));
            }

            NotifyIntegrationServices(ViewId);
        }

        /// <summary> Change the amount of shared layer in SELECTED stack for the part of branch. </summary>
        /// <param name="delta">Amount of layers.</param>
        public void ChangeSharedLayersForCurrentStack(int delta)
        {
            // Both a section and a stack are needed because the editor addresses the stack through
            // its section id. The delta is passed on unchanged, for example -1 or 2.
            if (SelectedBranchSectionStack == null || SelectedBranchSection == null)
            {
                return;
            }
            UpdateSource("Update branch section stack shared layers", () => BoardEditor?.UpdateBranchSectionStackSharedLayers(SelectedBranchSection.BranchSectionId, SelectedBranchSectionStack.BranchSectionStackId, delta));
        }
    }
}
