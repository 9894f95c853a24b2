using System;
using System.Collections;
using Melnotro.Infrastructure.Commands.Messages.Factories;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Commands.Messages.Changes;
using Melnotro.Infrastructure.Commands.Messages.Infos;
using Melnotro.Infrastructure.Commands.Types;
using IMessage = global::Infrastructure.Messaging.Interfaces.IMessage;

namespace Melnotro.Infrastructure.Commands.Messages.Changes
{
    /// <summary>The value of a property before and after a change.</summary>
    public class PropertyChangeValueInfo<T>
    {
        public PropertyChangeValueInfo(T oldValue, T newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public T OldValue { get; }
        public T NewValue { get; }
    }

    /// <summary>One change of one property of an object.</summary>
    public interface IPropertyChange
    {
        string PropertyName { get; }
    }

    /// <summary>A property set from one value to another.</summary>
    public class PropertyValueChange : IPropertyChange
    {
        public PropertyValueChange(string propertyName, object oldValue, object newValue)
        {
            PropertyName = propertyName;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public string PropertyName { get; }
        public object OldValue { get; }
        public object NewValue { get; }
    }

    /// <summary>An item added to or removed from a collection property.</summary>
    public class CollectionItemChange : IPropertyChange
    {
        public CollectionItemChange(string propertyName, object item, AddOrRemoveOperation operation)
        {
            PropertyName = propertyName;
            Item = item;
            Operation = operation;
        }

        public string PropertyName { get; }
        public object Item { get; }
        public AddOrRemoveOperation Operation { get; }
    }
}

namespace Melnotro.Infrastructure.Commands.Messages.Infos
{
    /// <summary>What happened to a command transaction.</summary>
    public abstract class TransactionInfo
    {
    }

    public class BeginTransactionInfo : TransactionInfo
    {
    }

    public class CommitTransactionInfo : TransactionInfo
    {
        public CommitTransactionInfo(bool wasChanges)
        {
            WasChanges = wasChanges;
        }

        /// <summary>True when the transaction executed at least one command.</summary>
        public bool WasChanges { get; }
    }

    public class RollbackTransactionInfo : TransactionInfo
    {
    }

    /// <summary>An undone (Undo = true) or redone step.</summary>
    public class UndoRedoTransactionInfo : TransactionInfo
    {
        public UndoRedoTransactionInfo(bool undo)
        {
            Undo = undo;
        }

        public bool Undo { get; }
    }
}

namespace Melnotro.Infrastructure.Commands.Messages
{
    /// <summary>The changes that commands of one transaction made to the properties of one object.</summary>
    public interface IObjectPropertiesChangeMessage : IMessage
    {
        object Object { get; }
        IReadOnlyList<IPropertyChange> Changes { get; }
    }

    public class ObjectPropertiesChangeMessage : IObjectPropertiesChangeMessage
    {
        public ObjectPropertiesChangeMessage(object sender, object obj, IEnumerable<IPropertyChange> changes)
        {
            Sender = sender;
            Object = obj;
            Changes = changes.ToList();
        }

        public object Sender { get; }
        public object Object { get; }
        public IReadOnlyList<IPropertyChange> Changes { get; }
    }

    /// <summary>A transaction of a document context began, was committed, rolled back, undone or redone.</summary>
    public interface ICommandTransactionMessage : IMessage
    {
        TransactionInfo Info { get; }
    }

    public class CommandTransactionMessage : ICommandTransactionMessage
    {
        public CommandTransactionMessage(object sender, TransactionInfo info)
        {
            Sender = sender;
            Info = info;
        }

        public object Sender { get; }
        public TransactionInfo Info { get; }
    }

    /// <summary>An item added to or removed from a collection.</summary>
    public class CollectionChange<TItem>
    {
        public CollectionChange(TItem item, AddOrRemoveOperation operation)
        {
            Item = item;
            Operation = operation;
        }

        public TItem Item { get; }

        public AddOrRemoveOperation Operation { get; }
    }

    /// <summary>Reads the changes of an <see cref="IObjectPropertiesChangeMessage"/>.</summary>
    public static class ObjectPropertiesChangeMessageHelper
    {
        /// <summary>The value before the first and after the last change of the property; false when it did not change.</summary>
        public static bool FindPropertyValueChange<T>(IObjectPropertiesChangeMessage message, string propertyName, out T oldValue, out T newValue)
        {
            var changes = message.Changes.OfType<PropertyValueChange>().Where(c => c.PropertyName == propertyName).ToList();
            if (changes.Count == 0)
            {
                oldValue = default(T);
                newValue = default(T);
                return false;
            }
            oldValue = (T)changes.First().OldValue;
            newValue = (T)changes.Last().NewValue;
            return true;
        }

        /// <summary>The additions and removals of items of type <typeparamref name="TItem"/> in collections of the object, in order.</summary>
        public static IEnumerable<CollectionChange<TItem>> FindCollectionChanges<TItem>(IObjectPropertiesChangeMessage message)
            => message.Changes.OfType<CollectionItemChange>().Where(c => c.Item is TItem)
                .Select(c => new CollectionChange<TItem>((TItem)c.Item, c.Operation)).ToList();

        /// <summary>The items of type <typeparamref name="TItem"/> added (and not removed again) to collections of the object.</summary>
        public static IEnumerable<TItem> FindAddedItems<TItem>(IObjectPropertiesChangeMessage message)
        {
            var added = new List<TItem>();
            foreach (var change in message.Changes.OfType<CollectionItemChange>().Where(c => c.Item is TItem))
            {
                if (change.Operation == AddOrRemoveOperation.Add)
                    added.Add((TItem)change.Item);
                else
                    added.Remove((TItem)change.Item);
            }
            return added;
        }
    }
}

namespace Melnotro.Infrastructure.Commands.Messages.Factories
{
    /// <summary>Messages collected for the commands of a transaction, each kept with the type it is sent as.</summary>
    public class MessageList : IEnumerable<IMessage>
    {
        private readonly List<KeyValuePair<Type, IMessage>> messages = new List<KeyValuePair<Type, IMessage>>();

        public int Count => messages.Count;

        public void Add<TMessage>(TMessage message) where TMessage : IMessage
        {
            if (message != null)
                messages.Add(new KeyValuePair<Type, IMessage>(typeof(TMessage), message));
        }

        public IEnumerator<IMessage> GetEnumerator() => messages.Select(m => m.Value).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Turns executed (or, inverted, undone) commands into messages.</summary>
    public abstract class MessageFactoryBase
    {
        public abstract void GetCommandMessages(ICommand command, int contextId, bool invertOperations, MessageList messageList);
    }

    /// <summary>
    /// Reports property and collection commands as <see cref="IObjectPropertiesChangeMessage"/>s, one per command,
    /// with old and new swapped (and add and remove) when the operations are inverted.
    /// </summary>
    public class PropertyChangeMessageFactory : MessageFactoryBase
    {
        public override void GetCommandMessages(ICommand command, int contextId, bool invertOperations, MessageList messageList)
        {
            var change = command as IPropertyChangeCommand;
            if (change?.ChangedObject == null)
                return;
            messageList.Add<IObjectPropertiesChangeMessage>(new ObjectPropertiesChangeMessage(command, change.ChangedObject, new[] { change.GetChange(invertOperations) }));
        }
    }

    /// <summary>A command that changes one property of one object.</summary>
    public interface IPropertyChangeCommand
    {
        object ChangedObject { get; }
        IPropertyChange GetChange(bool inverted);
    }
}
