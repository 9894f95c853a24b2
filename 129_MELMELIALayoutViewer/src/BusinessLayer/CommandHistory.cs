/*
 * Keeps undo and redo stacks of commands and raises Updated after each change. Add tries to merge
 * a new command into the top undo entry, pushes it only if that fails, and always empties the redo
 * stack. UndoAsync and RedoAsync move one command between the stacks after awaiting it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
	[Lifetime(Lifetime.LifetimeScope, LifetimeScope.Child)]
	class CommandHistory
	{
		public event EventHandler<RedrawEventArgs> Updated;

		public bool UndoStackEmpty => m_undoActions.Count == 0;
		public bool RedoStackEmpty => m_redoActions.Count == 0;

		/// <summary>
		/// Tooltips name the command that the next undo or redo would run.
		/// </summary>
		public string UndoToolTip => UndoStackEmpty ? "Undo" : "Undo: " + m_undoActions.Peek().CommandText;
		public string RedoToolTip => RedoStackEmpty ? "Redo" : "Redo: " + m_redoActions.Peek().CommandText;

		public void Add(ICommandUndoable command)
		{
			if (ShouldAddCommandToStack(command))
			{
				m_undoActions.Push(command);
			}
			// Any new action, even one merged into the previous entry, discards the redo history.
			m_redoActions.Clear();
			Updated?.Invoke(this, new RedrawEventArgs(false));
		}

		public void Clear()
		{
			m_undoActions.Clear();
			m_redoActions.Clear();
			Updated?.Invoke(this, new RedrawEventArgs(true));
		}
		
		private bool ShouldAddCommandToStack(ICommandUndoable newCommand)
		{
			if (m_undoActions.Count == 0)
			{
				return true;
			}
			ICommandUndoable previousAction = m_undoActions.Peek();
			// TryMerge is called on the older command, which absorbs the new one when it returns
			// true.
			return !previousAction.TryMerge(newCommand);
		}

		public async Task UndoAsync()
		{
			if (m_undoActions.Count == 0)
			{
				return;
			}

			// The command is popped before it runs. If its undo throws, it is on neither stack
			// afterwards.
			ICommandUndoable undoneAction = m_undoActions.Pop();
			await undoneAction.UndoAsyc();
			m_redoActions.Push(undoneAction);
			Updated?.Invoke(this, new RedrawEventArgs(true));
		}

		public async Task RedoAsync()
		{
			if (m_redoActions.Count == 0)
			{
				return;
			}

			ICommandUndoable redoneAction = m_redoActions.Pop();
			await redoneAction.RedoAsync();
			m_undoActions.Push(redoneAction);
			Updated?.Invoke(this, new RedrawEventArgs(true));
		}

		private readonly Stack<ICommandUndoable> m_undoActions = new Stack<ICommandUndoable>();
		private readonly Stack<ICommandUndoable> m_redoActions = new Stack<ICommandUndoable>();
	}
}
