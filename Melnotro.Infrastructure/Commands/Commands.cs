using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Infrastructure.Commands.Interfaces
{
    /// <summary>A change that can be executed and undone.</summary>
    public interface ICommand
    {
        void Execute();
        void UnExecute();
    }

    /// <summary>
    /// Executes commands with undo and redo. Commands executed between BeginTransaction and
    /// CommitTransaction form one undo step; RollbackTransaction undoes them.
    /// </summary>
    public interface ICommandContext
    {
        bool CanUndo { get; }
        bool CanRedo { get; }
        void Execute(ICommand command);
        /// <summary>Executes the commands (nulls skipped) as one undo step.</summary>
        void Execute(params ICommand[] commands);
        void BeginTransaction();
        void CommitTransaction();
        void RollbackTransaction();
        void Undo();
        void Redo();
        void Clear();
        /// <summary>Starts a batch of changes; nested batches end with the outermost EndUpdate.</summary>
        void BeginUpdate();
        void EndUpdate();
    }
}

namespace Melnotro.Infrastructure.Commands.Types
{
    public enum AddOrRemoveOperation
    {
        Add,
        Remove,
    }
}

namespace Melnotro.Infrastructure.Commands.Implementation
{
    using Melnotro.Infrastructure.Commands.Interfaces;

    /// <summary>Base of commands whose undo is <see cref="Rollback"/>.</summary>
    public abstract class CommandBase : ICommand
    {
        public abstract void Execute();
        public abstract void Rollback();
        void ICommand.UnExecute() => Rollback();
    }

    /// <summary>Commands executed in order and undone in reverse order.</summary>
    public class MultiCommand : CommandBase
    {
        private readonly List<ICommand> commands = new List<ICommand>();

        public MultiCommand()
        {
        }

        public MultiCommand(IEnumerable<ICommand> commands)
        {
            AddCommands(commands);
        }

        public IReadOnlyList<ICommand> Commands => commands;
        public bool IsEmpty => commands.Count == 0;

        public void AddCommand(ICommand command)
        {
            if (command != null)
                commands.Add(command);
        }

        public void AddCommands(IEnumerable<ICommand> items)
        {
            foreach (var command in items ?? Enumerable.Empty<ICommand>())
                AddCommand(command);
        }

        public override void Execute()
        {
            for (int i = 0; i < commands.Count; i++)
            {
                try
                {
                    commands[i].Execute();
                }
                catch
                {
                    for (int j = i - 1; j >= 0; j--)
                        commands[j].UnExecute();
                    throw;
                }
            }
        }

        public override void Rollback()
        {
            for (int i = commands.Count - 1; i >= 0; i--)
                commands[i].UnExecute();
        }
    }

    /// <summary>
    /// Keeps the undo and redo stacks of executed commands. A command executed outside a
    /// transaction is an undo step of its own.
    /// </summary>
    public class CommandContext : ICommandContext
    {
        private readonly List<MultiCommand> undo = new List<MultiCommand>();
        private readonly List<MultiCommand> redo = new List<MultiCommand>();
        private readonly Stack<MultiCommand> transactions = new Stack<MultiCommand>();
        private int updateLevel;

        public bool CanUndo => undo.Count > 0 && transactions.Count == 0;
        public bool CanRedo => redo.Count > 0 && transactions.Count == 0;
        public bool IsUpdating => updateLevel > 0;

        /// <summary>Raised after a transaction (or a single command) was committed, undone or redone.</summary>
        public event EventHandler Changed;

        public void Execute(params ICommand[] commands) => this.Execute((IEnumerable<ICommand>)commands);

        public void Execute(ICommand command)
        {
            if (command == null)
                return;
            command.Execute();
            if (transactions.Count > 0)
            {
                transactions.Peek().AddCommand(command);
                return;
            }
            Push(new MultiCommand(new[] { command }));
        }

        public void BeginTransaction() => transactions.Push(new MultiCommand());

        public void CommitTransaction()
        {
            if (transactions.Count == 0)
                throw new InvalidOperationException("No transaction is open.");
            var transaction = transactions.Pop();
            if (transaction.IsEmpty)
                return;
            if (transactions.Count > 0)
                transactions.Peek().AddCommand(transaction);
            else
                Push(transaction);
        }

        public void RollbackTransaction()
        {
            if (transactions.Count == 0)
                throw new InvalidOperationException("No transaction is open.");
            transactions.Pop().Rollback();
        }

        public void Undo()
        {
            if (!CanUndo)
                return;
            var step = undo[undo.Count - 1];
            undo.RemoveAt(undo.Count - 1);
            step.Rollback();
            redo.Add(step);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void Redo()
        {
            if (!CanRedo)
                return;
            var step = redo[redo.Count - 1];
            redo.RemoveAt(redo.Count - 1);
            step.Execute();
            undo.Add(step);
            Changed?.Invoke(this, EventArgs.Empty);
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
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
