using System.Collections.Generic;
using Melnotro.Infrastructure.Commands.Messages.Changes;
using Melnotro.Infrastructure.Commands.Messages.Factories;
using Melnotro.Infrastructure.Commands.Types;

namespace Melnotro.Infrastructure.Commands.Implementation
{
    /// <summary>Base of commands that set one property of <see cref="Object"/>; the values are in <see cref="ChangeInfo"/>.</summary>
    public abstract class PropertyChangeCommandBase<TObject, TProperty> : CommandBase, IPropertyChangeCommand
    {
        protected PropertyChangeCommandBase(TObject obj)
        {
            Object = obj;
        }

        public TObject Object { get; }

        public abstract string PropertyName { get; }

        protected abstract PropertyChangeValueInfo<TProperty> ChangeInfo { get; }

        public TProperty OldValue => ChangeInfo.OldValue;

        public TProperty NewValue => ChangeInfo.NewValue;

        object IPropertyChangeCommand.ChangedObject => Object;

        IPropertyChange IPropertyChangeCommand.GetChange(bool inverted)
            => inverted ? new PropertyValueChange(PropertyName, NewValue, OldValue) : new PropertyValueChange(PropertyName, OldValue, NewValue);
    }

    /// <summary>
    /// Adds an item to or removes it from a container (<see cref="DoAdd"/> / <see cref="DoRemove"/>); rollback does the
    /// opposite. <c>onAdded</c> / <c>onRemoved</c> run after the item was added / removed, either way. Built with an
    /// add and a remove delegate, it needs no subclass.
    /// </summary>
    public class AddOrRemoveCommand<TContainer, TItem> : CommandBase, IPropertyChangeCommand
    {
        private readonly System.Action onAdded;
        private readonly System.Action onRemoved;
        private readonly System.Action<TContainer, TItem> add;
        private readonly System.Action<TContainer, TItem> remove;

        public AddOrRemoveCommand(TContainer container, TItem item, AddOrRemoveOperation operation, System.Action<TContainer, TItem> add,
            System.Action<TContainer, TItem> remove, string propertyName = null, Types.OperationTag operationTag = null)
            : this(container, item, operation, null, null, propertyName)
        {
            this.add = add;
            this.remove = remove;
            OperationTag = operationTag;
        }

        public Types.OperationTag OperationTag { get; }

        protected AddOrRemoveCommand(TContainer container, TItem item, AddOrRemoveOperation operation, System.Action onAdded, System.Action onRemoved, string propertyName)
        {
            Container = container;
            Item = item;
            Operation = operation;
            this.onAdded = onAdded;
            this.onRemoved = onRemoved;
            PropertyName = propertyName;
        }

        public TContainer Container { get; }
        public TItem Item { get; }
        public AddOrRemoveOperation Operation { get; }
        public string PropertyName { get; }

        public override void Execute() => Apply(Operation);

        public override void Rollback() => Apply(Operation == AddOrRemoveOperation.Add ? AddOrRemoveOperation.Remove : AddOrRemoveOperation.Add);

        protected virtual void DoAdd() => add?.Invoke(Container, Item);

        protected virtual void DoRemove() => remove?.Invoke(Container, Item);

        private void Apply(AddOrRemoveOperation operation)
        {
            if (operation == AddOrRemoveOperation.Add)
            {
                DoAdd();
                onAdded?.Invoke();
            }
            else
            {
                DoRemove();
                onRemoved?.Invoke();
            }
        }

        object IPropertyChangeCommand.ChangedObject => Container;

        IPropertyChange IPropertyChangeCommand.GetChange(bool inverted)
        {
            var operation = Operation;
            if (inverted)
                operation = operation == AddOrRemoveOperation.Add ? AddOrRemoveOperation.Remove : AddOrRemoveOperation.Add;
            return new CollectionItemChange(PropertyName, Item, operation);
        }
    }

    /// <summary>Adds an item to or removes it from the collection property <c>propertyName</c> of an object.</summary>
    public abstract class PropertyChangeCollectionCommand<TObject, TCollection, TItem> : AddOrRemoveCommand<TObject, TItem>
        where TCollection : IEnumerable<TItem>
    {
        protected PropertyChangeCollectionCommand(TObject obj, string propertyName, TCollection collection, TItem item, AddOrRemoveOperation operation)
            : base(obj, item, operation, null, null, propertyName)
        {
            Collection = collection;
        }

        public TObject TypedObj => Container;

        public TCollection Collection { get; }
    }
}
