using System;

namespace Melnotro.Infrastructure.Transactions
{
    /// <summary>
    /// A scope that may nest in others of its manager; the outermost one stands for the whole
    /// batch. Closing (disposing) the outermost scope ends the batch.
    /// </summary>
    public class NestedScope : IDisposable
    {
        public NestedScopeManager Manager { get; internal set; }

        /// <summary>The outermost scope of the nesting this scope is in.</summary>
        public NestedScope OuterScope => Manager?.OuterScopeBase;

        public bool IsOuter => ReferenceEquals(OuterScope, this);

        /// <summary>The object given when the scope was opened.</summary>
        public object Context { get; internal set; }

        public bool IsCompleted { get; private set; }

        public bool IsDisposed { get; private set; }

        /// <summary>Marks the work of the scope as done.</summary>
        public void Complete() => IsCompleted = true;

        public void Dispose()
        {
            if (IsDisposed)
                return;
            IsDisposed = true;
            Manager?.Close(this);
        }
    }

    /// <summary>
    /// Keeps the stack of open scopes.
    /// </summary>
    public abstract class NestedScopeManager
    {
        private readonly System.Collections.Generic.List<NestedScope> open = new System.Collections.Generic.List<NestedScope>();

        internal NestedScope OuterScopeBase => open.Count > 0 ? open[0] : null;

        /// <summary>The innermost open scope.</summary>
        public NestedScope CurrentScopeBase => open.Count > 0 ? open[open.Count - 1] : null;

        public bool IsInScope => open.Count > 0;

        protected void Open(NestedScope scope, object context)
        {
            scope.Manager = this;
            scope.Context = context;
            open.Add(scope);
            OnOpened(scope, open.Count == 1);
        }

        internal void Close(NestedScope scope)
        {
            bool isOuter = open.Count > 0 && ReferenceEquals(open[0], scope);
            try
            {
                OnClosing(scope, isOuter);
            }
            finally
            {
                open.Remove(scope);
                OnClosed(scope, isOuter);
            }
        }

        protected abstract void OnOpened(NestedScope scope, bool isOuter);
        protected abstract void OnClosing(NestedScope scope, bool isOuter);
        protected abstract void OnClosed(NestedScope scope, bool isOuter);
    }

    /// <summary>
    /// Opens nested scopes of one kind and calls back as they open and close.
    /// </summary>
    public class NestedScopeManager<TScope> : NestedScopeManager where TScope : NestedScope
    {
        private readonly Action<TScope> onRootScopeClosing;
        private readonly Action<TScope> onScopeClosing;
        private readonly Action<TScope> onScopeClosed;
        private readonly Action<TScope> onRootScopeOpened;
        private readonly Action<TScope> onInnerScopeOpened;
        private readonly Func<NestedScopeManager<TScope>, object, TScope> createScope;

        /// <param name="OnRootScopeCommitting">Called when the outermost scope closes.</param>
        /// <param name="OnBeforeScopeCommiting">Called when any scope is about to close.</param>
        /// <param name="OnScopeCommitted">Called after any scope closed.</param>
        /// <param name="OnInnerScopeCreatedAndAttached">Called when the outermost scope has opened.</param>
        /// <param name="CreateScope">Creates a scope (with the manager and the context); null creates a TScope by its constructor.</param>
        public NestedScopeManager(Action<TScope> OnRootScopeCommitting, Action<TScope> OnBeforeScopeCommiting, Action<TScope> OnScopeCommitted,
            Action<TScope> OnInnerScopeCreatedAndAttached, Func<NestedScopeManager<TScope>, object, TScope> CreateScope)
        {
            onRootScopeClosing = OnRootScopeCommitting;
            onScopeClosing = OnBeforeScopeCommiting;
            onScopeClosed = OnScopeCommitted;
            onRootScopeOpened = OnInnerScopeCreatedAndAttached;
            createScope = CreateScope;
        }

        /// <param name="onScopeCompleted">Called when the outermost scope closes.</param>
        /// <param name="onScopeError">Called when a scope closes without having been completed.</param>
        /// <param name="onScopeDisposing">Called when any scope closes.</param>
        /// <param name="onScopeCreated">Called when the outermost scope has opened.</param>
        /// <param name="onScopeNested">Called when a scope opened inside another.</param>
        public NestedScopeManager(Action<NestedScope> onScopeCompleted, Action<NestedScope> onScopeError, Action<NestedScope> onScopeDisposing,
            Action<NestedScope> onScopeCreated, Action<NestedScope> onScopeNested)
        {
            onRootScopeClosing = onScopeCompleted;
            onScopeClosing = scope =>
            {
                if (!scope.IsCompleted)
                    onScopeError?.Invoke(scope);
                onScopeDisposing?.Invoke(scope);
            };
            onRootScopeOpened = onScopeCreated;
            onInnerScopeOpened = onScopeNested;
        }

        public TScope OuterScope => (TScope)OuterScopeBase;

        public TScope CurrentScope => (TScope)CurrentScopeBase;

        public TScope NewScope(object context = null)
        {
            var scope = createScope != null ? createScope(this, context) : (TScope)Activator.CreateInstance(typeof(TScope), true);
            Open(scope, context);
            return scope;
        }

        protected override void OnOpened(NestedScope scope, bool isOuter)
        {
            if (isOuter)
                onRootScopeOpened?.Invoke((TScope)scope);
            else
                onInnerScopeOpened?.Invoke((TScope)scope);
        }

        protected override void OnClosing(NestedScope scope, bool isOuter)
        {
            onScopeClosing?.Invoke((TScope)scope);
            if (isOuter)
                onRootScopeClosing?.Invoke((TScope)scope);
        }

        protected override void OnClosed(NestedScope scope, bool isOuter) => onScopeClosed?.Invoke((TScope)scope);
    }
}
