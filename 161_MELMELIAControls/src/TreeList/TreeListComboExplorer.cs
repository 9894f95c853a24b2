/*
 * Gives a tree-list control Windows Explorer style selection by intercepting raw left and right
 * button-down messages, arrow keys, Escape, and Ctrl+C or Ctrl+A. Both mouse and keyboard paths
 * keep FirstClickedItem as the fixed anchor of a range and LastClickedItem as its moving end. Each
 * path that changes the selection ends by calling OnSelectionChangeCompleted. A plain left click
 * on a sortable spot can also sort an item's sub-nodes by a column, depending on the two public
 * flags. The remaining members are explicit interface implementations that forward to the
 * control's own members.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Win32 = MELMELIA.Win32;

namespace MELMELIA.Controls.TreeList
{
	public class TreeListComboExplorer : TreeListComboSortable, ITreeListComboControl
	{
		/// <summary>
		/// When true, a click sorts only if the clicked item was already selected before this
		/// click.
		/// </summary>
		[System.ComponentModel.DefaultValue(false)]
		public bool OnlySortIfHeaderSelected { get; set; } = false;

		[DefaultValue(true)]
		public bool SortSubNodesOnClick { get; set; } = true;

		protected override void WndProc(ref Message message)
		{
			var msg = (Win32.WindowsMessage)message.Msg;
			System.Windows.Forms.ListViewHitTestInfo hitInfo;

			switch (msg)
			{
				case Win32.WindowsMessage.LBUTTONDOWN:
					{
						// The Point(int) constructor splits LParam into x (low word) and y (high
						// word), which is how the button message packs the cursor position.
						hitInfo = GetHitInfo(new System.Drawing.Point((int)message.LParam));
						// Expand or collapse clicks go straight to the base and return, so the
						// anchors stay unchanged and OnSelectionChangeCompleted is not raised.
						if (PlusMinusSignWasClicked(hitInfo))
						{
							base.WndProc(ref message);
							return;
						}

						var itemWasClicked = hitInfo?.Item as TreeListItem;
						// This is read before base.WndProc runs, because the base handling selects
						// the item and would make this always true.
						var itemAlreadySelected = itemWasClicked?.Selected ?? false;

						if (itemWasClicked == null)
						{ //user has clicked in an empty area within the treelist
							base.WndProc(ref message);
						} //modifier key behaviours inspired by Windows Explorer...
						else if (ModifierKeys == Keys.Shift)
						{ //multi-select what's under the cursor from where item last selected
							base.WndProc(ref message);
							// The existing anchor is kept so the range runs from it to the clicked
							// item. The clicked item becomes the anchor only when there is none or
							// multi-select is off.
							if (!MultiSelect || FirstClickedItem == null)
							{
								FirstClickedItem = itemWasClicked;
							}
							LastClickedItem = itemWasClicked;
						}
						else if (ModifierKeys == Keys.Control)
						{ //select/deselect what's under cursor without changing existing selection
							base.WndProc(ref message);
							FirstClickedItem = LastClickedItem = itemWasClicked;
						}
						else //No modifier key being used!
						{
							// An item that is already selected keeps the current selection through
							// base handling, so it is not cleared first.
							if (!itemWasClicked.Selected)
							{
								ClearSelection();
							}
							base.WndProc(ref message);
							FirstClickedItem = LastClickedItem = itemWasClicked;

							// The last clause reduces to "flag off, or item was already selected".
							// A click during a column resize never sorts.
							if (CursorState != Lists.MELMELIAListView.ListViewCursorState.Resize
								&& IsSortable(hitInfo, out int columnToSortIndex)
								&& SortSubNodesOnClick
								&& (!OnlySortIfHeaderSelected || (OnlySortIfHeaderSelected && itemAlreadySelected)))
							{
								SortItemByColumn(itemWasClicked.Name, columnToSortIndex);
							}
						}
					}
					break;
				case Win32.WindowsMessage.RBUTTONDOWN:
					{
						base.WndProc(ref message);
						// An empty Point is (0,0), so this hit-tests the client area's top-left
						// corner. Both anchors become the item there, or null if nothing is there.
						var hitInfoOfItemWithFocus = GetHitInfo(new System.Drawing.Point());
						var itemWithFocus = hitInfoOfItemWithFocus?.Item as TreeListItem;
						FirstClickedItem = LastClickedItem = itemWithFocus;
					}
					break;
				default:
					base.WndProc(ref message);
					return;
			}
			// Only the two button cases reach this, because the default case returns early.
			OnSelectionChangeCompleted();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// The comparison is exact, so Ctrl+Shift combinations skip this branch.
			if (ModifierKeys == Keys.Control)
			{
				if (e.KeyCode != Keys.C && e.KeyCode != Keys.A)
				{
					//e.Handled is not true. If it's true then there is
					//no beeping when a user hits keyup/down while holding
					//Ctrl. This is unwanted behaviour.
					return;
				}

				base.OnKeyDown(e);

				// Ctrl+A changes the selection inside base handling, so completion is raised
				// afterwards. Ctrl+C is not.
				if (e.KeyCode == Keys.A)
				{
					OnSelectionChangeCompleted();
				}
				return;
			}

			switch (e.KeyCode)
			{
				case Keys.Up:
					HandleUpKeyPressed();
					e.Handled = true;
					break;
				case Keys.Down:
					HandleDownKeyPressed();
					e.Handled = true;
					break;
				case Keys.Escape:
					ClearSelection();
					OnSelectionChangeCompleted();
					break;
			}
			base.OnKeyDown(e);
		}


		/// <summary>
		/// Example with the anchor at 5: Shift+Up selects 5 and 4, and then 3. A later Shift+Down
		/// deselects 3 and moves LastClickedItem back to 4.
		/// </summary>
		private void HandleUpKeyPressed()
		{
			if (this.Items.Count == 0)
			{
				return;
			}

			// With no anchor, the focused item is used. If nothing is focused, the first item is
			// used here and the last item in the Down handler.
			if (FirstClickedItem == null || LastClickedItem == null)
			{ //i.e. if KeyDown event without a selection event beforehand...
				if (FocusedItem == null)
				{
					FocusedItem = this.Items[0];
				}
				FirstClickedItem = LastClickedItem = (TreeListItem)FocusedItem;
			}

			if (LastClickedItem.Index <= 0)
			{ //i.e. if first item is already selected.
				return;
			}

			var newLastClickedItem = (TreeListItem)this.Items[LastClickedItem.Index - 1];
			if (ModifierKeys == Keys.Shift)
			{
				var startOfSelection = FirstClickedItem.Index;
				var endOfSelection = LastClickedItem.Index;

				// An anchor above the end means the range extends downward, so Up shrinks it by
				// deselecting the old end.
				if (startOfSelection < endOfSelection)
				{
					//shrink selection
					newLastClickedItem.Focused = true;
					LastClickedItem.Selected = false;
					LastClickedItem = newLastClickedItem;
					newLastClickedItem.EnsureVisible();
				}
				else
				{ //grow selection
					// When the anchor equals the end, other selected items, such as earlier
					// Ctrl-clicks, are dropped so the range starts fresh.
					if (FirstClickedItem == LastClickedItem)
					{
						this.ClearSelection();
						LastClickedItem.Selected = true;
					}
					newLastClickedItem.Selected = true;
					this.LastClickedItem = newLastClickedItem;
					newLastClickedItem.Focused = true;
					newLastClickedItem.EnsureVisible();
				}
			}
			else
			{
				// Without Shift, a single selection moves and the anchor moves with it.
				this.ClearSelection();
				FirstClickedItem = LastClickedItem = newLastClickedItem;
				newLastClickedItem.Selected = true;
				newLastClickedItem.Focused = true;
				newLastClickedItem.EnsureVisible();
			}
			OnSelectionChangeCompleted();
		}

		private void HandleDownKeyPressed()
		{
			if (this.Items.Count == 0)
			{
				return;
			}

			if (FirstClickedItem == null || LastClickedItem == null)
			{ //i.e. if KeyDown event without a selection event beforehand...
				if (FocusedItem == null)
				{
					FocusedItem = this.Items[this.Items.Count - 1];
				}
				FirstClickedItem = LastClickedItem = (TreeListItem)FocusedItem;
			}

			// Stops at the last row. Without this check, the index + 1 lookup would run past
			// Items.
			if (LastClickedItem.Index >= this.Items.Count - 1)
			{ //i.e. if last item is already selected.
				return;
			}

			var newLastClickedItem = (TreeListItem)this.Items[LastClickedItem.Index + 1];
			if (ModifierKeys == Keys.Shift)
			{ //a bit like windows file explorer ::)
				var startOfSelection = FirstClickedItem.Index;
				var endOfSelection = LastClickedItem.Index;

				// Equal start and end count as growing here, matching the else branch of the Up
				// handler, so the first Shift press always grows.
				if (startOfSelection <= endOfSelection)
				{ //grow selection
					if (FirstClickedItem == LastClickedItem)
					{
						this.ClearSelection();
						LastClickedItem.Selected = true;
					}
					newLastClickedItem.Selected = true;
					this.LastClickedItem = newLastClickedItem;
					newLastClickedItem.Focused = true;
					newLastClickedItem.EnsureVisible();
				}
				else
				{ //decrease selection
					newLastClickedItem.Focused = true;
					LastClickedItem.Selected = false;
					LastClickedItem = newLastClickedItem;
					newLastClickedItem.EnsureVisible();
				}
			}
			else
			{
				this.ClearSelection();
				FirstClickedItem = LastClickedItem = newLastClickedItem;
				newLastClickedItem.Selected = true;
				newLastClickedItem.Focused = true;
				newLastClickedItem.EnsureVisible();
			}
			OnSelectionChangeCompleted();
		}





		//
		// ITreeListComboControl interface members...
		//
		bool ITreeListComboControl.HideSelection { get => this.HideSelection; set => this.HideSelection = value; }
		/// <summary>
		/// These explicit implementations are reachable only through the interface and pass
		/// straight through to the control's own members.
		/// </summary>
		bool ITreeListComboControl.UseCompatibleStateImageBehavior { get => this.UseCompatibleStateImageBehavior; set => this.UseCompatibleStateImageBehavior = value; }
		System.Windows.Forms.View ITreeListComboControl.View { get => this.View; set => this.View = value; }
		void ITreeListComboControl.BeginUpdate() => this.BeginUpdate();
		void ITreeListComboControl.EndUpdate() => this.EndUpdate();

		//
		// ITreeControl interface members...
		//
		event ItemDragEventHandler ITreeControl.ItemDrag { add { this.ItemDrag += value; } remove { this.ItemDrag -= value; } }
		/// <summary>
		/// Event add and remove forward to the control's events, so handlers attached through the
		/// interface fire from the control itself.
		/// </summary>
		event DragEventHandler ITreeControl.DragDrop { add { this.DragDrop += value; } remove { this.DragDrop -= value; } }
		event DragEventHandler ITreeControl.DragEnter { add { this.DragEnter += value; } remove { this.DragEnter -= value; } }
		event EventHandler ITreeControl.DoubleClick { add { this.DoubleClick += value; } remove { this.DoubleClick -= value; } }
		void ITreeControl.Clear() => this.Clear();
		Point ITreeControl.PointToClient(Point p) => this.PointToClient(p);
	}
}
