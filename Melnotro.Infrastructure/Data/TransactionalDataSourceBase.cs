using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Transactions;
using Melnotro.Infrastructure.Validation;

namespace Melnotro.Infrastructure.Data
{
    /// <summary>
    /// A data source whose data context is changed in transaction scopes. Each outer scope that
    /// completes is validated, committed and announced with the change messages of its changes;
    /// a scope that does not complete (or fails validation) has its changes undone.
    /// </summary>
    public abstract class TransactionalDataSourceBase : ObservableObject, IDisposable
    {
        private readonly List<Scope> openScopes = new List<Scope>();
        private bool hasChanges;

        protected TransactionalDataSourceBase(IMessenger messenger, bool doResetChangesOnCommit = false)
        {
            Messenger = messenger;
            DoResetChangesOnCommit = doResetChangesOnCommit;
        }

        protected IMessenger Messenger { get; }

        /// <summary>
        /// Set: each commit sets <see cref="HasChanges"/> from the change states, after the data
        /// source's own reset in the commit (after writing its changes); not set: HasChanges stays
        /// set from a commit that changed data until <see cref="ResetChanges"/>. The change states
        /// are kept across commits either way, as the data sources read them when they write.
        /// </summary>
        protected bool DoResetChangesOnCommit { get; }

        protected object DataContext { get; private set; }

        protected ObjectGraphTracker DataContextTracker { get; private set; }

        /// <summary>The changes since the last reset.</summary>
        protected ObjectStateTracker DataStateTracker { get; private set; }

        /// <summary>The findings of the last validation.</summary>
        public ValidationResult ValidationResult { get; } = new ValidationResult();

        /// <summary>Whether the data changed since it was loaded or the changes were last reset.</summary>
        public bool HasChanges
        {
            get => hasChanges;
            private set
            {
                if (hasChanges == value)
                    return;
                hasChanges = value;
                OnPropertyChanged(nameof(HasChanges));
                HasChangesChanged();
            }
        }

        public bool IsInitialized { get; private set; }

        protected void Initialize()
        {
            InitializeCore();
            IsInitialized = true;
        }

        protected virtual void InitializeCore()
        {
            DataContext = CreateDataContext();
            DataContextTracker = CreateDataContextTracker();
            DataStateTracker = new ObjectStateTracker();
            DataStateTracker.RegisterSource(DataContextTracker);
        }

        protected abstract object CreateDataContext();

        protected abstract ObjectGraphTracker CreateDataContextTracker();

        /// <summary>
        /// Begins a scope: a new outer scope, or one nested in the open scope (unless
        /// RequiresNew is asked, which begins a new outer scope in any case).
        /// </summary>
        protected IDataTransactionScope BeginScope(object context = null, TransactionScopeOption scopeOption = TransactionScopeOption.Required)
        {
            var current = openScopes.LastOrDefault();
            var scope = new Scope(this, context, scopeOption == TransactionScopeOption.RequiresNew ? null : current?.Outer, current);
            scope.Tracker.RegisterSource(DataContextTracker);
            openScopes.Add(scope);
            return scope;
        }

        /// <summary>The changes made in the scope (and the scopes nested in it).</summary>
        protected ObjectStateTracker GetScopeDataStateTracker(IDataTransactionScope scope) => ((Scope)scope).Tracker;

        /// <summary>Forgets the changes: the current data becomes the baseline.</summary>
        protected void ResetChanges()
        {
            DataStateTracker.Reset();
            HasChanges = false;
        }

        protected virtual void HasChangesChanged()
        {
        }

        protected virtual void OnBeforeOuterCommit(IDataTransactionScope scope)
        {
        }

        /// <summary>Validates the data changed in the scope; throws <see cref="ValidationException"/> to refuse the commit.</summary>
        protected virtual void ValidateDataContext(IDataTransactionScope scope)
        {
        }

        protected virtual void OnAfterCommit(IDataTransactionScope scope)
        {
        }

        protected virtual void OnAfterComplete(IDataTransactionScope scope)
        {
        }

        protected virtual void OnAfterRollback(IDataTransactionScope scope)
        {
        }

        protected virtual void OnAfterEnd(IDataTransactionScope scope)
        {
        }

        /// <summary>Adds the messages announcing the changes recorded by the tracker.</summary>
        protected virtual void CollectDataChangeMessages(ObjectStateTracker dataStateTracker, List<IMessage> dataChangeMessages)
        {
        }

        /// <summary>Announces that the validation result changed.</summary>
        protected virtual void SendUnspecifiedValidationResultChangedMessage()
        {
        }

        private void End(Scope scope)
        {
            openScopes.Remove(scope);
            try
            {
                if (!scope.IsCompleted)
                {
                    Rollback(scope);
                    return;
                }

                if (scope.IsOuter)
                {
                    var before = ValidationResult.Annotations.ToList();
                    try
                    {
                        OnBeforeOuterCommit(scope);
                        ValidateDataContext(scope);
                        if (!before.SequenceEqual(ValidationResult.Annotations))
                            SendUnspecifiedValidationResultChangedMessage();
                    }
                    catch
                    {
                        // The findings of the changes the rollback undoes go with them.
                        ValidationResult.ClearAll();
                        foreach (var annotation in before)
                            ValidationResult.Annotations.Add(annotation);
                        Rollback(scope);
                        throw;
                    }

                    var messages = new List<IMessage>();
                    CollectDataChangeMessages(scope.Tracker, messages);
                    var changes = scope.Tracker.CaptureChanges();
                    if (!changes.IsEmpty)
                        UndoRedo.UndoContext.Record(new DataChangeUndoUnit(this, changes));
                    var scopeHasChanges = scope.Tracker.HasAffectedObjects();
                    OnAfterCommit(scope);
                    if (DoResetChangesOnCommit)
                        HasChanges = DataStateTracker.HasAffectedObjects();
                    else if (scopeHasChanges)
                        HasChanges = true;
                    OnAfterComplete(scope);
                    foreach (var message in messages)
                        Messenger?.Send(message);
                }
                else
                {
                    OnAfterComplete(scope);
                }
            }
            finally
            {
                scope.Tracker.Dispose();
                OnAfterEnd(scope);
            }
        }

        private void Rollback(Scope scope)
        {
            scope.IsRolledback = true;
            scope.IsRollingBack = true;
            try
            {
                scope.Tracker.Rollback();
            }
            finally
            {
                scope.IsRollingBack = false;
            }
            OnAfterRollback(scope);
        }

        public virtual void Dispose()
        {
            foreach (var scope in openScopes.ToList())
                scope.Tracker.Dispose();
            openScopes.Clear();
            DataStateTracker?.Dispose();
            DataContextTracker?.Dispose();
        }

        /// <summary>Undoes and redoes the changes of a committed transaction, in a transaction of its own.</summary>
        private sealed class DataChangeUndoUnit : UndoRedo.IUndoUnit
        {
            private readonly TransactionalDataSourceBase owner;
            private readonly ObjectStateTracker.RecordedChanges changes;

            public DataChangeUndoUnit(TransactionalDataSourceBase owner, ObjectStateTracker.RecordedChanges changes)
            {
                this.owner = owner;
                this.changes = changes;
            }

            public void Undo() => Apply(true);
            public void Redo() => Apply(false);

            private void Apply(bool backwards)
            {
                using (var scope = (Scope)owner.BeginScope(null, TransactionScopeOption.RequiresNew))
                {
                    scope.reversibleRevert = backwards;
                    scope.reversibleApply = !backwards;
                    changes.Apply(backwards);
                    scope.Complete();
                }
            }
        }

        private sealed class Scope : IDataTransactionScope
        {
            private readonly TransactionalDataSourceBase owner;
            private bool disposed;

            public Scope(TransactionalDataSourceBase owner, object context, Scope outer, Scope parent)
            {
                this.owner = owner;
                Context = context;
                Outer = outer ?? this;
                Parent = parent;
            }

            public object Context { get; }
            public Scope Outer { get; }
            public Scope Parent { get; }
            public bool IsOuter => ReferenceEquals(Outer, this);
            public bool IsCompleted { get; private set; }
            public bool IsRolledback { get; set; }
            public bool IsRollingBack { get; set; }
            public bool IsReversibleApplyOperation => Outer.reversibleApply;
            public bool IsReversibleRevertOperation => Outer.reversibleRevert;
            internal bool reversibleApply;
            internal bool reversibleRevert;
            public ObjectStateTracker Tracker { get; } = new ObjectStateTracker();
            public IDictionary<object, object> Items => IsOuter ? items : Outer.Items;
            private readonly Dictionary<object, object> items = new Dictionary<object, object>();

            public IDataTransactionScope GetOuterScope() => Outer;

            public void Complete() => IsCompleted = true;

            public void Dispose()
            {
                if (disposed)
                    return;
                disposed = true;
                owner.End(this);
            }
        }
    }
}
