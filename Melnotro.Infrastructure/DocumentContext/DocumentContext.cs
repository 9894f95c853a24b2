using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Commands.Messages;
using Melnotro.Infrastructure.Commands.Messages.Factories;
using Melnotro.Infrastructure.Commands.Messages.Infos;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Implementation;
using Melnotro.Infrastructure.Implementation.Assistants;
using IMessage = global::Infrastructure.Messaging.Interfaces.IMessage;
using IMessenger = global::Infrastructure.Messaging.Interfaces.IMessenger;

namespace Melnotro.Infrastructure.Interfaces
{
    /// <summary>An object of a document's logical model.</summary>
    public interface ILogicalObject
    {
    }

    /// <summary>The command context and message hub of one document.</summary>
    public interface IDocumentContext
    {
        ICommandContext CommandContext { get; }
        void SendMessage(Melnotro.Infrastructure.Messaging.IMessage message);
        void AddListener<TMessage>(object recipient, Action<TMessage> action);
        void AddListener<TMessage>(object recipient, bool receiveDerivedMessagesToo, Action<TMessage> action);
        void RemoveListener<TMessage>(object recipient, Action<TMessage> action);
    }
}

namespace Melnotro.Infrastructure.Implementation.Assistants
{
    /// <summary>A helper living in a document context that reacts to its messages between Subscribe and Unsubscribe.</summary>
    public abstract class DocumentContextAssistantBase
    {
        public DocumentContext Context { get; private set; }

        internal void Attach(DocumentContext context)
        {
            Context = context;
        }

        public virtual void Initialize()
        {
        }

        protected internal abstract void Subscribe();

        protected internal abstract void Unsubscribe();
    }
}

namespace Melnotro.Infrastructure.Implementation
{
    using Melnotro.Infrastructure.Interfaces;

    /// <summary>
    /// The command context and message hub of one document. Commands run through <see cref="CommandContext"/>;
    /// when a transaction (or a single command outside one) is committed, undone or redone, the registered
    /// message factories turn its commands into messages, which are sent between a begin and a commit
    /// <see cref="CommandTransactionMessage"/>. Assistants registered by derived contexts listen to them.
    /// </summary>
    public class DocumentContext : IDocumentContext, IDisposable
    {
        private static int lastId;

        private readonly List<MessageFactoryBase> messageFactories = new List<MessageFactoryBase>();
        private readonly List<DocumentContextAssistantBase> assistants = new List<DocumentContextAssistantBase>();
        private readonly DocumentCommandContext commandContext;

        public DocumentContext(IComponentCompositionService compositionService, IMessenger messenger)
        {
            Id = Interlocked.Increment(ref lastId);
            CompositionService = compositionService;
            Messenger = messenger;
            commandContext = new DocumentCommandContext(this);
            RegisterMessageFactories();
            RegisterAssistants();
            foreach (var assistant in assistants)
                assistant.Subscribe();
        }

        public int Id { get; }

        public IComponentCompositionService CompositionService { get; }

        public IMessenger Messenger { get; }

        public ICommandContext CommandContext => commandContext;

        public void SendMessage(Melnotro.Infrastructure.Messaging.IMessage message)
        {
            if (message != null)
                Messenger.Send(message);
        }

        /// <summary>Listens to <typeparamref name="TMessage"/>; an interface or base type also receives the messages that implement it.</summary>
        public void AddListener<TMessage>(object recipient, Action<TMessage> action)
            => Messenger.Register(recipient, typeof(TMessage).IsInterface || typeof(TMessage).IsAbstract, action);

        public void AddListener<TMessage>(object recipient, bool receiveDerivedMessagesToo, Action<TMessage> action)
            => Messenger.Register(recipient, receiveDerivedMessagesToo, action);

        public void RemoveListener<TMessage>(object recipient, Action<TMessage> action)
            => Messenger.Unregister(recipient, action);

        public void Dispose()
        {
            foreach (var assistant in assistants)
                assistant.Unsubscribe();
            assistants.Clear();
        }

        protected virtual void RegisterMessageFactories()
        {
            RegisterMessageFactory(new PropertyChangeMessageFactory());
        }

        protected virtual void RegisterAssistants()
        {
        }

        protected void RegisterMessageFactory(MessageFactoryBase factory) => messageFactories.Add(factory);

        protected void RegisterAssistant(DocumentContextAssistantBase assistant)
        {
            assistant.Attach(this);
            CompositionService?.SatisfyImportsOnce(assistant);
            assistant.Initialize();
            assistants.Add(assistant);
        }

        internal void OnTransactionBegun() => SendMessage(new CommandTransactionMessage(this, new BeginTransactionInfo()));

        /// <summary>Sends the messages of <paramref name="commands"/> (in reverse order when inverted), then <paramref name="info"/>.</summary>
        internal void OnTransactionEnded(IList<ICommand> commands, bool invert, TransactionInfo info)
        {
            var messages = new MessageList();
            var ordered = invert ? commands.Reverse() : commands;
            foreach (var command in ordered.SelectMany(Flatten))
                foreach (var factory in messageFactories)
                    factory.GetCommandMessages(command, Id, invert, messages);
            foreach (var message in messages)
                SendMessage(message);
            SendMessage(new CommandTransactionMessage(this, info));
        }

        private static IEnumerable<ICommand> Flatten(ICommand command)
            => command is MultiCommand multi ? multi.Commands.SelectMany(Flatten) : new[] { command };

        /// <summary>Undo/redo stacks of transactions that report to the owning context.</summary>
        private sealed class DocumentCommandContext : ICommandContext
        {
            private readonly DocumentContext owner;
            private readonly List<MultiCommand> undo = new List<MultiCommand>();
            private readonly List<MultiCommand> redo = new List<MultiCommand>();
            private readonly Stack<MultiCommand> transactions = new Stack<MultiCommand>();
            private int updateLevel;

            public DocumentCommandContext(DocumentContext owner)
            {
                this.owner = owner;
            }

            public bool CanUndo => undo.Count > 0 && transactions.Count == 0;

            public bool CanRedo => redo.Count > 0 && transactions.Count == 0;

            public void Execute(params ICommand[] commands) => this.Execute((IEnumerable<ICommand>)commands);

            public void Execute(ICommand command)
            {
                if (command == null)
                    return;
                if (transactions.Count > 0)
                {
                    command.Execute();
                    transactions.Peek().AddCommand(command);
                    return;
                }
                owner.OnTransactionBegun();
                command.Execute();
                Push(new MultiCommand(new[] { command }));
                owner.OnTransactionEnded(new[] { command }, false, new CommitTransactionInfo(true));
            }

            public void BeginTransaction()
            {
                if (transactions.Count == 0)
                    owner.OnTransactionBegun();
                transactions.Push(new MultiCommand());
            }

            public void CommitTransaction()
            {
                if (transactions.Count == 0)
                    throw new InvalidOperationException("No transaction is open.");
                var transaction = transactions.Pop();
                if (transactions.Count > 0)
                {
                    transactions.Peek().AddCommand(transaction);
                    return;
                }
                if (!transaction.IsEmpty)
                    Push(transaction);
                owner.OnTransactionEnded(transaction.Commands.ToList(), false, new CommitTransactionInfo(!transaction.IsEmpty));
            }

            public void RollbackTransaction()
            {
                if (transactions.Count == 0)
                    throw new InvalidOperationException("No transaction is open.");
                var transaction = transactions.Pop();
                transaction.Rollback();
                if (transactions.Count == 0)
                    owner.OnTransactionEnded(transaction.Commands.ToList(), true, new RollbackTransactionInfo());
            }

            public void Undo()
            {
                if (!CanUndo)
                    return;
                var step = undo[undo.Count - 1];
                undo.RemoveAt(undo.Count - 1);
                owner.OnTransactionBegun();
                step.Rollback();
                redo.Add(step);
                owner.OnTransactionEnded(step.Commands.ToList(), true, new UndoRedoTransactionInfo(true));
            }

            public void Redo()
            {
                if (!CanRedo)
                    return;
                var step = redo[redo.Count - 1];
                redo.RemoveAt(redo.Count - 1);
                owner.OnTransactionBegun();
                step.Execute();
                undo.Add(step);
                owner.OnTransactionEnded(step.Commands.ToList(), false, new UndoRedoTransactionInfo(false));
            }

            public void Clear()
            {
                undo.Clear();
                redo.Clear();
            }

            public void BeginUpdate() => updateLevel++;

            public void EndUpdate()
            {
                if (updateLevel > 0)
                    updateLevel--;
            }

            private void Push(MultiCommand step)
            {
                undo.Add(step);
                redo.Clear();
            }
        }
    }
}
