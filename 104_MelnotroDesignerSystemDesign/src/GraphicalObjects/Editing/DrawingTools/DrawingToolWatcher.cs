/*
 * Logs the adds, removes and edits made by a drawing tool, so the tool's callers can later tell
 * which items it created or deleted and undo those page changes. Add and remove entries cancel
 * each other as they are registered. That way the log only ever holds net changes instead of every
 * step.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;

#endregion

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools
{
	/// <summary>
	/// Keeps a net change log: removing an item cancels its earlier add, and adding cancels its
	/// earlier remove. An item added and then deleted in one gesture leaves no entry.
	/// </summary>
	public class DrawingToolWatcher
	{
		/// <summary>
		/// Kept in registration order; Actions hands out a copy, so callers can iterate it while
		/// this list changes.
		/// </summary>
		private IList<DrawingToolAction> actions = new List<DrawingToolAction>();

		public void RegisterAdd(DrawingDocumentItem item)
		{
			// Unlike RegisterRemove, the Add entry is still appended after cancelling a Remove, so
			// remove-then-add leaves one Add entry rather than nothing.
			this.RemoveIfExists(item, DrawingToolActionType.Remove);

			this.actions.Add(new DrawingToolAction(item, DrawingToolActionType.Add));
		}

		public void RegisterAdd(DrawingDocumentItem item, DrawingDocumentItem parent)
		{
			this.RemoveIfExists(item, DrawingToolActionType.Remove);

			this.actions.Add(new DrawingToolAction(item, DrawingToolActionType.Add, parent));
		}

		public void RegisterRemove(DrawingDocumentItem item)
		{
			// Must be read before the Add entry is deleted below; pending edits are discarded
			// whether or not the item was added.
			var wasAdded = this.HasAction(item, DrawingToolActionType.Add);
			this.RemoveIfExists(item, DrawingToolActionType.Add);
			this.RemoveIfExists(item, DrawingToolActionType.Edit);

			if (!wasAdded)
				this.actions.Add(new DrawingToolAction(item, DrawingToolActionType.Remove));
		}

		public void RegisterRemove(DrawingDocumentItem item, DrawingDocumentItem parent)
		{
			var wasAdded = this.HasAction(item, DrawingToolActionType.Add);
			this.RemoveIfExists(item, DrawingToolActionType.Add);
			this.RemoveIfExists(item, DrawingToolActionType.Edit);

			if (!wasAdded)
				this.actions.Add(new DrawingToolAction(item, DrawingToolActionType.Remove, parent));
		}

		public void RegisterEdit(DrawingDocumentItem item)
		{
			// No duplicate check: each call appends another Edit entry, and a later RegisterRemove
			// deletes all of them.
			this.actions.Add(new DrawingToolAction(item, DrawingToolActionType.Edit));
		}

		public IReadOnlyList<DrawingToolAction> Actions => this.actions.ToList();

		public bool HasAction(DrawingDocumentItem item, DrawingToolActionType actionType) => this.actions.Any(c => c.ActionType == actionType && c.Item == item);

		private void RemoveIfExists(DrawingDocumentItem item, DrawingToolActionType actionType)
		{
			// Matches are copied with ToArray first because removing from the list while the lazy
			// Where query still enumerates it would throw.
			var actionsToRemove = actions.Where(c => c.ActionType == actionType && c.Item == item).ToArray();

			foreach (var action in actionsToRemove)
			{
				this.actions.Remove(action);
			}
		}
	}
}
