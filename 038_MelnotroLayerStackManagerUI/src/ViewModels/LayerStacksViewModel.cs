/*
 * Keeps one document's list of unmanaged layer stacks, and the selection in it, in step with the
 * document model and the document view model's SelectedStackId. Selection is held twice, as the
 * stack view model and as its Guid id. Setting either one updates the other, and
 * resolvingSelectedStack stops a lookup from writing the id back. The list is rebuilt on update
 * from source and when a stack collection change arrives for this document. Add and delete run
 * through UpdateSource and the stack editor.
 */
using System;
using System.Linq;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Wpf.Commands;
using Melnotro.Infrastructure.Wpf.Extensions;
using Melnotro.LayerStackManager.Messages;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.Messages;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class LayerStacksViewModel : DocumentViewChildViewModelBase
    {
        public const string CViewId = "LayerStacks";

        public override string ViewId
        {
            get { return CViewId; }
        }

        /// <summary>
        /// Holds only stacks whose IsManaged is false; UpdateStacksFromSource keeps it in step by
        /// matching entries on Id.
        /// </summary>
        public ObservableList<LayerStackViewModel> Stacks { get; } = new ObservableList<LayerStackViewModel>();

        private LayerStackViewModel selectedStack;

        public LayerStackViewModel SelectedStack
        {
            get { return this.selectedStack; }
            set { this.SetAndNotify(ref this.selectedStack, value, () => this.OnSelectedStackChanged()); }
        }

        private Guid? selectedStackId;

        /// <summary>
        /// True only while OnSelectedStackIdChanged looks the stack up, so a null result there (id
        /// not yet in Stacks) does not clear the id through OnSelectedStackChanged.
        /// </summary>
        private bool resolvingSelectedStack;

        public Guid? SelectedStackId
        {
            get { return this.selectedStackId; }
            set { this.SetAndNotify(ref this.selectedStackId, value, () => this.OnSelectedStackIdChanged()); }
        }

        #region Event Handlers

        /// <summary>
        /// A selection made in the list flows into SelectedStackId, and from there to the document
        /// view model.
        /// </summary>
        private void OnSelectedStackChanged()
        {
            if (!this.resolvingSelectedStack)
                this.SelectedStackId = this.SelectedStack?.Id;
        }

        protected void OnSelectedStackIdChanged()
        {
            // The document view model is updated first, so it carries the id even when no matching
            // stack is loaded yet.
            this.DocumentViewModel.SelectedStackId = this.SelectedStackId;
            this.resolvingSelectedStack = true;
            try
            {
                // Lookup is by Id over the current Stacks; an id with no loaded stack gives a null
                // SelectedStack while SelectedStackId keeps its value.
                this.SelectedStack = this.SelectedStackId.HasValue ? this.Stacks.FirstOrDefault(s => s.Id == this.SelectedStackId.Value) : null;
            }
            finally
            {
                // The finally block resets the flag even if a handler throws, so later list
                // selections still write the id back.
                this.resolvingSelectedStack = false;
            }
        }
        #endregion

        public LayerStacksViewModel(DocumentViewModelBase documentViewModel)
            : base(documentViewModel)
        {
            // Taken from the document before the stacks are loaded, so SelectedStack may stay null
            // until the stacks are loaded and the id is resolved.
            this.SelectedStackId = this.DocumentViewModel.SelectedStackId;
            this.InitializeCommands();
        }

        #region Event Handling

        /// <summary>
        /// Both registrations are undone in UnsubscribeMessenger with the same handler methods.
        /// </summary>
        protected override void SubscribeMessenger()
        {
            base.SubscribeMessenger();
            this.Messenger.Register<StackupDocumentAggregatedMessage>(this, this.OnStackupDocumentAggregatedMessage);
            this.Messenger.Register<SelectedStackChangedMessage>(this, this.OnSelectedStackChangedMessage);
        }

        protected override void UnsubscribeMessenger()
        {
            base.UnsubscribeMessenger();
            this.Messenger.Unregister<StackupDocumentAggregatedMessage>(this, this.OnStackupDocumentAggregatedMessage);
            this.Messenger.Unregister<SelectedStackChangedMessage>(this, this.OnSelectedStackChangedMessage);
        }

        #endregion

        #region Change Notification Handling (Sync with Design/Library State)

        /// <summary>
        /// Messages for other documents are ignored; within this document only a batch holding at
        /// least one LayerStackCollectionChangedMessage rebuilds the list.
        /// </summary>
        private void OnStackupDocumentAggregatedMessage(StackupDocumentAggregatedMessage message)
        {
            if (message.DocumentId != this.Document.DocumentId)
                return;

            if (message.GetMessages<LayerStackCollectionChangedMessage>().Any())
                this.UpdateStacksFromSource();
        }

        private void OnSelectedStackChangedMessage(SelectedStackChangedMessage message)
        {
            if (message.DocumentId != this.Document.DocumentId)
                return;

            // Goes through the setter, so the id also reaches the document view model and is
            // resolved against Stacks.
            this.SelectedStackId = message.SelectedStackId;
        }

        #endregion

        /// <summary>
        /// The base update runs first, then the stack list is rebuilt.
        /// </summary>
        protected override void UpdateFromSourceCore(bool initializing)
        {
            base.UpdateFromSourceCore(initializing);
            this.UpdateStacksFromSource();
        }

        private void UpdateStacksFromSource()
        {
            // The scope from NewUpdateFromSourceScope stays open until both the list and the
            // selection are settled.
            using (base.NewUpdateFromSourceScope())
            {
                // UpdateListAndRestoreSelection runs the sync and returns the selection to assign;
                // entries are matched on Id, and unmatched source stacks get a new
                // LayerStackViewModel with this view model as parent.
                this.SelectedStack = Stacks.UpdateListAndRestoreSelection(this.SelectedStack, () =>
                {
                    Stacks.SynchronizeVMWith(
                        from x in Document.Stackup.Stacks
                        where !x.IsManaged
                        select x, (src, dst) => src.Id == dst.Id,
                        src => new LayerStackViewModel(this, src, false));
                });

                // Second chance for an id set before its stack was in the list, as in the
                // constructor: once the stack appears, it becomes SelectedStack.
                if (this.SelectedStack == null && this.SelectedStackId.HasValue)
                    this.SelectedStack = Stacks.FirstOrDefault(s => s.Id == this.SelectedStackId.Value);
            }
        }

        #region Commands

        /// <summary>
        /// Called from the constructor, so both command properties are set before any binding reads
        /// them.
        /// </summary>
        private void InitializeCommands()
        {
            this.AddStackCommand = new SimpleCommand(AddStackExecuted, AddStackCanExecute);
            this.DeleteStackCommand = new SimpleCommand(DeleteStackExecuted, DeleteStackCanExecute);
        }

        public System.Windows.Input.ICommand AddStackCommand { get; private set; }

        /// <summary>
        /// If there is no document editor or stack editor, newStack stays null and the assignment
        /// below clears the selection; otherwise the new id is resolved now if Stacks holds it, or
        /// later by the fallback in UpdateStacksFromSource.
        /// </summary>
        private void AddStackExecuted()
        {
            ILayerStack newStack = null;
            this.UpdateSource("Add stack", () =>
            {
                newStack = this.Document.DocumentEditor?.StackEditor?.InsertDefaultStack(null, false);
            });

            this.SelectedStackId = newStack?.Id;
        }

        /// <summary>
        /// An exception inside the barrier leaves the command disabled, and a null editor makes the
        /// comparison with true false, which disables it as well.
        /// </summary>
        private bool AddStackCanExecute()
        {
            bool canExecute = false;
            UIService.ExceptionBarrier(() =>
            {
                canExecute = Document.DocumentEditor?.StackEditor?.CanInsertDefaultStack(null, false) == true;
            }, onErrorAction: ex => { canExecute = false; }, actionName: nameof(AddStackCanExecute), sender: this);
            return canExecute;
        }

        public System.Windows.Input.ICommand DeleteStackCommand { get; private set; }

        /// <summary>
        /// Reads SelectedStackId.Value, so it relies on DeleteStackCanExecute having required an
        /// id; with no id, Value throws InvalidOperationException.
        /// </summary>
        private void DeleteStackExecuted()
        {
            this.UpdateSource("Delete stack", () =>
            {
                this.Document.DocumentEditor?.StackEditor?.DeleteStack(this.SelectedStackId.Value);
            });
        }

        private bool DeleteStackCanExecute()
        {
            bool canExecute = false;
            UIService.ExceptionBarrier(() =>
            {
                // All three must hold: a stack id is selected, the stack editor allows deleting
                // it, and the data provider reports the stack as not assigned.
                canExecute = this.SelectedStackId.HasValue && Document.DocumentEditor?.StackEditor?.CanDeleteStack(this.SelectedStackId.Value) == true
                            && !this.Document.DocumentDataProvider.IsStackAssigned(this.SelectedStackId.Value);
            }, onErrorAction: ex => { canExecute = false; }, actionName: nameof(DeleteStackCanExecute), sender: this);
            return canExecute;
        }

        #endregion
    }
}
