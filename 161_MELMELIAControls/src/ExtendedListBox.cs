/*
 * Shows a scrollable list of items of type T in which only the items in view have a child control:
 * Provider creates each one and the nested layout engine disposes it once it scrolls out. The
 * layout engine turns the pixel scroll value into a first displayed item and stacks controls from
 * the top, or from the bottom near the end of the list. It records each measured height so the
 * scroll bar maximum can be estimated from the known heights plus an average for unmeasured items.
 * Selection is a set of items rather than controls, so it survives controls being recreated. Arrow
 * keys and scroll requests are only stored, and a 25 ms timer applies them by calling
 * HandleKeyPressQueue and then PerformScroll. BeginUpdate and EndUpdate nest, and layout is
 * skipped while they are open.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.Collections.Generic;
using System.Text;
using MELMELIA.WinForms;

#nullable enable

namespace MELMELIA.Controls
{
	public class ExtendedListBox<T> : UserControl where T : class
	{
		/// <summary>
		/// Called with the shared ToolTip whenever an item needs a control; the default shows the
		/// item's ToString, so it throws for a null item.
		/// </summary>
		public ListBoxControlProvider<T?> Provider { get; set; } = DefaultProvider;

		private static readonly ListBoxControlProvider<T?> DefaultProvider = 
			(item, _) => new StringListBoxItem(item!.ToString());

		/// <summary>
		/// Index of the first item placed by the last layout pass; the layout engine writes it and
		/// ScrollToIndex reads it to pick a scroll direction.
		/// </summary>
		private int m_firstDisplayedItem;
		private const int ScrollInterval = 30;
		private const int m_timerInterval = 25;
		/// <summary>
		/// Anchor item for Shift+click ranges and arrow-key moves; set back to default when the
		/// selection is cleared.
		/// </summary>
		private T? m_lastSelectedItem;
		/// <summary>
		/// Direction of the current Shift range (Up or Down), or None; Shift plus the opposite
		/// arrow shrinks the range instead of growing it.
		/// </summary>
		private Keys m_lastShiftMovement;
		private readonly OfficeProfessionalRenderer m_renderer = new OfficeProfessionalRenderer();
		private readonly List<T?> m_items = new List<T?>();
		/// <summary>
		/// Per-item colour overrides, created lazily so items without overrides cost no lookup
		/// until one is added.
		/// </summary>
		private Lazy<Dictionary<T, (Color? TextColour, Color? LinkColour)>> m_alternativeTextColour = 
			new Lazy<Dictionary<T, (Color? TextColour, Color? LinkColour)>>();
		/// <summary>
		/// Arrow keys from HandleKeys, drained on each timer tick rather than as they arrive.
		/// </summary>
		private ConcurrentQueue<Keys> m_keyPressScrollQueue 
			= new ConcurrentQueue<Keys>();
		private readonly HashSet<T> m_selectedItems = new HashSet<T>();
		/// <summary>
		/// Measured height of each item including its top and bottom margins; kept after the
		/// control is disposed and dropped only in RemoveItem.
		/// </summary>
		private readonly Dictionary<T, int> m_controlHeights = new Dictionary<T, int>();
		private int m_updateCount;
		private ToolTip? m_toolTip;
		private bool m_linksEnabled;
		/// <summary>
		/// Requested scroll offset in pixels; m_previousScrollValue holds the last applied one, and
		/// PerformScroll only acts when they differ.
		/// </summary>
		private int m_scrollValue;
		private int m_previousScrollValue;
		/// <summary>
		/// True between the outer BeginUpdate and EndUpdate, so AddItem and RemoveItem skip their
		/// own layout passes.
		/// </summary>
		private bool m_updating;
		private readonly LayoutEngine m_layout = new ExtendedListBoxLayout();

		private IContainer? components;
		private ContextMenuStrip m_contextMenuStrip = null!;
		private ToolStripMenuItem m_toolStripMenuItemCopy = null!;
		private ToolStripMenuItem m_toolStripMenuItemSelectAll = null!;
		private VScrollBar m_vScrollBar = null!;
		private Timer m_timer = null!;

		/// <summary>
		/// Integer mean of the measured heights, or 0 when none is known; heights 20 and 25 give 45
		/// / 2 = 22.
		/// </summary>
		private int AverageControlHeight
		{
			get
			{
				return m_controlHeights.Count is 0 ? 0 : ((m_controlHeights.Values.Sum() / m_controlHeights.Count));
			}
		}

		/// <summary>
		/// Estimated content height: with 10 items of which two are measured at 20 and 24, this
		/// gives 44 + 22 * 8 = 220.
		/// </summary>
		private int ScrollBarMaximum
		{
			get
			{
				return m_controlHeights.Values.Sum() + (AverageControlHeight * (m_items.Count - m_controlHeights.Count));
			}
		}

		/// <summary>
		/// When set, AddItem keeps the list ordered and re-adding an existing item moves it; Sort
		/// uses its own comparer instead.
		/// </summary>
		public IComparer<T?>? SortComparer { get; set; }

		/// <summary>
		/// MultipleSelection is set before the designer code runs, and the step sizes come from the
		/// initial client height; OnResize later replaces LargeChange with the scroll bar height.
		/// </summary>
		public ExtendedListBox()
		{
			MultipleSelection = true;
			InitializeComponent();

			m_timer.Interval = m_timerInterval;
			m_timer.Start();

			m_vScrollBar.SmallChange = Math.Min(ScrollInterval, ClientRectangle.Height);
			m_vScrollBar.LargeChange = Math.Max(ScrollInterval, ClientRectangle.Height);
		}

		/// <summary>
		/// The tooltip is created lazily outside the components container, so it is disposed
		/// separately here.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				components?.Dispose();
				m_toolTip?.Dispose();
			}

			base.Dispose(disposing);
		}

		[Browsable(true), Description("Can multiple items be selected?"), DefaultValue(true)]
		public bool MultipleSelection { get; set; }

		public IEnumerable<T> SelectedItems => m_selectedItems;

		/// <summary>
		/// Positions are sorted ascending, whatever order the items were selected in.
		/// </summary>
		public IList<int> SelectedIndices
			=> m_selectedItems.Select(i => m_items.IndexOf(i)).OrderBy(i => i).ToList();

		public int SelectedItemsCount => m_selectedItems.Count;

		public event EventHandler<ListBoxLinkClickedEventArgs>? LinkClicked;

		public event EventHandler? SelectionChanged;

		public override LayoutEngine LayoutEngine
		{
			get
			{
				return m_layout;
			}
		}

		public IList<T?> Items => m_items.AsReadOnly();

		/// <summary>
		/// The setter only reaches controls that exist now; controls created later pick up the
		/// value in SetUpControl. ForeColor, LinkColor and Font behave the same way.
		/// </summary>
		public virtual bool LinksEnabled
		{
			get
			{
				return m_linksEnabled;
			}

			set
			{
				m_linksEnabled = value;
				ApplyToAllControls(c => c.LinksEnabled = m_linksEnabled);
			}
		}

		/// <summary>
		/// Scrolling is done with this control's own scroll bar and layout engine, so the base
		/// auto-scrolling stays off and assignments are ignored.
		/// </summary>
		[Browsable(false)]
		public override bool AutoScroll
		{
			get
			{
				return false;
			}

			set
			{
			}
		}

		private Color m_foreColor = SystemColors.ControlText;

		public override Color ForeColor
		{
			get
			{
				return m_foreColor;
			}

			set
			{
				m_foreColor = value;
				ApplyToAllControls(c => c.ForeColor = m_foreColor);
			}
		}

		private Color m_linkColor = Color.Blue;

		public Color LinkColor
		{
			get
			{
				return m_linkColor;
			}

			set
			{
				m_linkColor = value;
				ApplyToAllControls(c => c.LinkColor = m_linkColor);
			}
		}

		public new Font Font
		{
			get
			{
				return base.Font;
			}

			set
			{
				base.Font = value;
				ApplyToAllControls(c => c.Font = Font);
			}
		}

		protected ToolTip ToolTip
		{
			get
			{
				return m_toolTip ?? (m_toolTip = new ToolTip() { ShowAlways = true });
			}
		}

		/// <summary>
		/// Reindex updates the Index of live controls before the layout pass repositions them.
		/// </summary>
		public void Sort(IComparer<T?> comparer)
		{
			m_items.Sort((a, b) => comparer.Compare(a, b));
			Reindex();
			PerformLayout();
		}

		/// <summary>
		/// Only the outermost call suspends layout; EndUpdate resumes it and lays out once when the
		/// count drops back to zero.
		/// </summary>
		public void BeginUpdate()
		{
			if (m_updateCount++ == 0)
			{
				SuspendLayout();
				m_updating = true;
			}
		}

		public void EndUpdate()
		{
			if (--m_updateCount == 0)
			{
				ResumeLayout();
				PerformLayout();
				m_updating = false;
			}
		}

		public IDisposable GetUpdater()
		{
			return new ExtendedListBoxUpdater<T>(this);
		}

		public void AddItem(T? item)
		{
			AddItem(item, null, null);
		}

		/// <summary>
		/// A duplicate is ignored when there is no SortComparer, with its colours left unchanged;
		/// with a comparer, it is removed and reinserted in sorted position. Colours go into a
		/// dictionary with Add, so an item that already has a colour entry makes this throw.
		/// </summary>
		public void AddItem(T? item, Color? textColour, Color? linkColour)
		{
			if (m_items.Contains(item))
			{
				if (SortComparer == null)
				{
					return;
				}
				else
				{
					m_items.Remove(item);
				}
			}

			if (SortComparer is null)
			{
				m_items.Add(item);
			}
			else
			{
				AddItemInPosition(item);
			}

			if (textColour != null || linkColour != null)
			{
				m_alternativeTextColour.Value.Add(item!, (textColour, linkColour));
			}

			// The item count changed, so the estimated scroll range must be recomputed.
			SetScrollBarMaximum();

			if (!m_updating)
			{
				PerformLayout();
			}
		}

		/// <summary>
		/// Scans from the end for the last item the new one compares greater than or equal to, and
		/// inserts after it, so equal items keep their insertion order. With [1,3,5]: adding 4
		/// stops at 3 and gives [1,3,4,5]; adding 6 matches the last item and is appended; adding 0
		/// matches nothing and goes to the front. Reindex is skipped when appending because no
		/// earlier index moves.
		/// </summary>
		private void AddItemInPosition(T? item)
		{
			if (SortComparer == null)
			{
				throw new InvalidOperationException();
			}

			bool done = false;
			bool foundGreaterThan = false;
			for (int i = m_items.Count - 1; i >= 0; --i)
			{
				if (SortComparer.Compare(item, m_items[i]) >= 0)
				{
					foundGreaterThan = true;
					if (i == m_items.Count - 1)
					{
						//Just add to end
						break;
					}

					m_items.Insert(i + 1, item);
					Reindex();
					done = true;
					break;
				}
			}

			if (!foundGreaterThan)
			{
				m_items.Insert(0, item);
				Reindex();
				done = true;
			}
			else
			{
				if (!done)
				{
					m_items.Add(item);
				}
			}
		}

		/// <summary>
		/// A layout pass is forced only if the item had a live control, since an off-screen removal
		/// moves nothing on screen. SelectionChanged is raised even if the item was not selected.
		/// </summary>
		public virtual void RemoveItem(T? item)
		{
			bool performLayout = false;
			if (TryGetControl(item, out var control))
			{
				ClearUpControl(control!);
				performLayout = true;
			}

			RemoveSelectedItem(item!);

			if (m_items.Remove(item))
			{
				Reindex();
			}

			if (m_alternativeTextColour.IsValueCreated)
			{
				m_alternativeTextColour.Value.Remove(item!);
			}

			m_controlHeights.Remove(item!);
			SetScrollBarMaximum();

			// An empty list has nothing to scroll, so the scroll position and first item are
			// reset.
			if (m_items.Count == 0)
			{
				m_scrollValue = 0;
				m_firstDisplayedItem = 0;
			}

			if (!m_updating & performLayout)
			{
				PerformLayout();
			}
		}

		public void ClearItems()
		{
			// Iterates over a copy because RemoveItem removes from m_items.
			foreach(T item in new List<T>(m_items))
			{
				RemoveItem(item);
			}
		}

		/// <summary>
		/// Searches only the current child controls, so false also means the item is not laid out,
		/// for example scrolled out of view.
		/// </summary>
		public bool TryGetControl(T? item, out ExtendedListBoxItem? control)
		{
			control = null;
			foreach (var c in Controls.OfType<ExtendedListBoxItem>())
			{
				if (c.BaseItem!.Equals(item))
				{
					control = c;
					break;
				}
			}

			return control != null;
		}

		public bool ScrollToIndex(int index)
		{
			return ScrollToIndex(index, true);
		}

		/// <summary>
		/// If the item has no control, Scroll moves the scroll value toward it step by step, laying
		/// out after each step until a control exists. The item is then shifted by the offset from
		/// IsItemVisible so it is fully in view.
		/// </summary>
		public bool ScrollToIndex(int index, bool useLargeSteps)
		{
			if (index < 0 || index >= m_items.Count)
			{
				return false;
			}

			if (!TryGetControl(m_items[index], out var control))
			{
				bool scrollDown = m_firstDisplayedItem < index;
				if (!Scroll(scrollDown))
				{
					return false;
				}
			}

			if (!IsItemVisible(control!, out int offset))
			{
				m_scrollValue += offset;
				PerformScroll();
			}

			return true;

			// Large steps are half the client height; small steps are the smallest of 30, the
			// average height and half the client height. If a step overshoots and the first
			// displayed item passes the target, the direction flips and the step drops to 1 pixel.
			// The loop returns false when a step leaves the value equal to the last applied one,
			// as a step of zero does.
			bool Scroll(bool scrollDown)
			{
				int stepping;
				if(useLargeSteps)
				{
					stepping = ClientRectangle.Height / 2;
				}
				else
				{
					stepping = new[] { ScrollInterval, AverageControlHeight, ClientRectangle.Height / 2 }.Min();
				}

				bool reset = false;

				while (!TryGetControl(m_items[index], out control))
				{
					if (reset)
					{
						scrollDown = !scrollDown;
						stepping = 1;
						reset = false;
					}

					m_scrollValue = scrollDown ? m_scrollValue + stepping : m_scrollValue - stepping;

					if (m_scrollValue == m_previousScrollValue)
					{
						return false;
					}

					PerformScroll();

					if ((scrollDown && m_firstDisplayedItem > index) || ((!scrollDown && m_firstDisplayedItem < index)))
					{
						reset = true;
					}
				}

				return true;
			}
		}

		/// <summary>
		/// False when the control's BaseItem is null or is not a T.
		/// </summary>
		public bool TryGetItem(ExtendedListBoxItem control, out T? item)
		{
			item = control.BaseItem as T;
			return item != null;
		}

		/// <summary>
		/// Out-of-range indices are ignored; in single-selection mode the previous selection is
		/// replaced.
		/// </summary>
		public void Select(int index)
		{
			if (index < 0 || index >= m_items.Count)
			{
				return;
			}

			AddSelectedItem(m_items[index]);
		}

		public void ClearSelection()
		{
			ClearSelection(true);
		}

		internal void EnsureChildVisible(Control control)
		{
			if (!IsItemVisible(control, out int _))
			{
				ScrollToIndex((control as ExtendedListBoxItem)!.Index);
			}
		}

		internal virtual ExtendedListBoxItem CreateControl(T? item)
		{
			return Provider(item, ToolTip);
		}

		/// <summary>
		/// Width is the control's creation width minus the child's horizontal margins, and minus
		/// the system scroll bar width while the scroll bar shows; height comes from the child's
		/// preferred size. The recorded height includes the vertical margins and updates the scroll
		/// estimate.
		/// </summary>
		internal void SetControlSize(ExtendedListBoxItem control, T? item)
		{
			int width = CreateParams.Width - control.Margin.Left - control.Margin.Right;
			if (m_vScrollBar.Visible)
			{
				width -= SystemInformation.VerticalScrollBarWidth;
			}

			var size = control.GetPreferredSize(new Size(width, control.Height));
			control.Size = new Size(width, size.Height);

			m_controlHeights[item!] = control.Height + control.Margin.Top + control.Margin.Bottom;
			SetScrollBarMaximum();
		}

		protected virtual void OnSelectionChanged()
		{
			SelectionChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Returning the current display location stops the base class from scrolling when a child
		/// item gets focus.
		/// </summary>
		protected override Point ScrollToControl(Control activeControl)
		{
			return DisplayRectangle.Location;
		}

		/// <summary>
		/// Per-item colours take precedence over the list-wide ones. The handlers subscribed here
		/// are removed in ClearUpControl, and Selected is read from the selection set so a
		/// recreated control shows its state.
		/// </summary>
		private void SetUpControl(ExtendedListBoxItem control, T? item)
		{
			(Color? TextColour, Color? LinkColour) colourTuple = default;
			if (m_alternativeTextColour.IsValueCreated)
			{
				m_alternativeTextColour.Value.TryGetValue(item!, out colourTuple);
			}

			control.ForeColor = colourTuple.TextColour ?? m_foreColor;
			control.LinkColor = colourTuple.LinkColour ?? m_linkColor;

			control.LinkClicked += Item_LinkClicked;
			control.LinksEnabled = m_linksEnabled;
			control.Font = Font;
			control.Click += Item_Clicked;
			control.Index = m_items.IndexOf(item);
			control.Selected = SelectedItems.Contains(item);

			Controls.Add(control);
		}

		private void ClearUpControl(ExtendedListBoxItem control)
		{
			control.Click -= Item_Clicked;
			control.LinkClicked -= Item_LinkClicked;

			Controls.Remove(control);
			control.Dispose();
		}

		/// <summary>
		/// Only controls that are laid out need unmarking; the set, the anchor and the Shift
		/// direction are reset together.
		/// </summary>
		private void ClearSelection(bool fireChangedEvent)
		{
			foreach (T selectedItem in m_selectedItems)
			{
				if (TryGetControl(selectedItem, out var control))
				{
					control!.Selected = false;
				}
			}

			m_selectedItems.Clear();
			m_lastSelectedItem = default;
			m_lastShiftMovement = Keys.None;

			if (fireChangedEvent)
			{
				OnSelectionChanged();
			}
		}

		/// <summary>
		/// Only live controls are renumbered; off-screen items get their index when SetUpControl
		/// creates their control.
		/// </summary>
		private void Reindex()
		{
			for (int i = 0; i < m_items.Count; ++i)
			{
				if (TryGetControl(m_items[i], out var control))
				{
					control!.Index = i;
				}
			}
		}

		/// <summary>
		/// A null item clears the whole selection. An item that is already selected raises no
		/// event, but still becomes the anchor. In single-selection mode the old selection is
		/// cleared without an event, so only one SelectionChanged is raised.
		/// </summary>
		private void AddSelectedItem(T? item)
		{
			if (item is null)
			{
				ClearSelection();
			}
			else
			{
				if (!m_selectedItems.Contains(item))
				{
					if (!MultipleSelection)
					{
						ClearSelection(false);
					}

					m_selectedItems.Add(item);

					if (TryGetControl(item, out var control))
					{
						control!.Selected = true;
					}

					OnSelectionChanged();
				}
			}

			m_lastSelectedItem = item;
		}

		private void RemoveSelectedItem(T item)
		{
			if (TryGetControl(item, out var control))
			{
				control!.Selected = false;
			}

			m_selectedItems.Remove(item);
			OnSelectionChanged();
		}

		private void SelectAllItems()
		{
			foreach (var i in m_items)
			{
				AddSelectedItem(i);
			}
		}

		/// <summary>
		/// Items are copied in list order. Off-screen items get a temporary control that is never
		/// added to Controls and is disposed after writing its text.
		/// </summary>
		private void CopySelectedItems()
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (int i in SelectedIndices)
			{
				var item = m_items[i];
				if(TryGetControl(item, out var control))
				{
					control!.ToClipboardText(stringBuilder);
				}
				else
				{
					using (control = CreateControl(item))
					{
						control.ToClipboardText(stringBuilder);
					}
				}
			}

			ClipboardUtils.TrySetText(this, stringBuilder.ToString());
		}

		private void ApplyToAllControls(Action<ExtendedListBoxItem>? action)
		{
			foreach (var i in m_items)
			{
				if (TryGetControl(i, out var control) && action != null)
				{
					action(control!);
				}
			}
		}

		/// <summary>
		/// Uses the child's bounds in client coordinates. With a client height of 300, bounds 280
		/// to 320 give an offset of 20 (scroll down), and a top of -15 gives -15 (scroll up). The
		/// bottom edge is checked first.
		/// </summary>
		private bool IsItemVisible(Control? item, out int offset)
		{
			offset = 0;
			var bottom = item!.Bounds.Bottom;
			var top = item!.Bounds.Top;

			var rect = ClientRectangle;
			if (bottom > rect.Height)
			{
				offset = bottom - rect.Height;
				return false;
			}

			if (top < 0)
			{
				offset = top;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Clamps the requested value, syncs the scroll bar, and lays out again only when the value
		/// has changed since the last application.
		/// </summary>
		private void PerformScroll()
		{
			if (m_previousScrollValue != m_scrollValue)
			{
				m_scrollValue = VerifyScrollValue(m_scrollValue);
				m_vScrollBar.Value = m_previousScrollValue = m_scrollValue;
				PerformLayout();
			}
		}

		private void SetScrollBarMaximum()
		{
			m_vScrollBar.Maximum = ScrollBarMaximum;
			ResetScrollBarValueIfAboveMaximum();
		}

		/// <summary>
		/// Keeps Value no higher than Maximum - LargeChange, the last full page. It is left alone
		/// when the content is no taller than one page and that difference is zero or less.
		/// </summary>
		private void ResetScrollBarValueIfAboveMaximum()
		{
			var maxMinusLargeChange = m_vScrollBar.Maximum - m_vScrollBar.LargeChange;
			if (m_vScrollBar.Value > maxMinusLargeChange && maxMinusLargeChange > 0)
			{
				m_vScrollBar.Value = m_scrollValue = maxMinusLargeChange;
			}
		}

		/// <summary>
		/// Shift+click adds the range between the anchor and the clicked item to the existing
		/// selection: from anchor 2 to 5 it adds 2 through 5, and from anchor 5 to 2 it adds 2, 3
		/// and 4. Modifiers are compared exactly, so Ctrl+click toggles one item, while Shift+Ctrl
		/// or a plain click replaces the selection.
		/// </summary>
		private void Item_Clicked(object? sender, EventArgs e)
		{
			var control = sender as ExtendedListBoxItem;
			if(control is null)
			{
				ClearSelection();
				return;
			}

			if(!TryGetItem(control, out T? item))
			{
				return;
			}
			
			control.Focus();
			int index = m_items.IndexOf(item);
			if(index < 0)
			{
				return;
			}

			if (ModifierKeys == Keys.Shift)
			{
				if (!(m_lastSelectedItem is null))
				{
					int i;
					var lastSelectedIndex = m_items.IndexOf(m_lastSelectedItem);
					if (lastSelectedIndex < index)
					{
						for (i = lastSelectedIndex; i < (index + 1); ++i)
						{
							AddSelectedItem(m_items[i]);
						}

						m_lastShiftMovement = Keys.Down;
					}
					else if (lastSelectedIndex > index)
					{
						for (i = index; i < lastSelectedIndex; ++i)
						{
							AddSelectedItem(m_items[i]);
						}

						m_lastShiftMovement = Keys.Up;
					}

					m_lastSelectedItem = item;
				}
			}
			else
			{
				if (m_selectedItems.Contains(item) && ModifierKeys == Keys.Control)
				{
					RemoveSelectedItem(item);
					m_lastShiftMovement = Keys.None;
					return;
				}

				if (ModifierKeys != Keys.Control)
				{
					ClearSelection(false);
				}

				AddSelectedItem(item);
				m_lastShiftMovement = Keys.None;
			}
		}

		private void Item_LinkClicked(object? sender, ListBoxLinkClickedEventArgs e)
		{
			LinkClicked?.Invoke(this, e);
		}

		/// <summary>
		/// Layout is held while the base class handles the visibility change, then runs once on
		/// resume.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			SuspendLayout();
			try
			{
				base.OnVisibleChanged(e);
			}
			finally
			{
				ResumeLayout(true);
			}
		}

		/// <summary>
		/// Keys are only intercepted while something is selected; anything not handled goes to the
		/// base class.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			return (m_selectedItems.Count is 0 || !HandleKeys(keyData)) ? base.ProcessCmdKey(ref msg, keyData) : true;
		}

		/// <summary>
		/// Up and Down without Ctrl or Alt are queued with their modifiers for the timer. Escape
		/// clears the selection but is not reported as handled, so base processing still runs.
		/// </summary>
		private bool HandleKeys(Keys keyData)
		{
			bool handled = false;
			bool ctrl = (ModifierKeys & Keys.Control) == Keys.Control;
			bool alt = (ModifierKeys & Keys.Alt) == Keys.Alt;
			bool shift = (ModifierKeys & Keys.Shift) == Keys.Shift;
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
					if(!(ctrl || alt))
					{
						m_keyPressScrollQueue.Enqueue(keyData);
						handled = true;
					}
					
					break;
				case Keys.Down:
					if(!(ctrl || alt))
					{
						m_keyPressScrollQueue.Enqueue(keyData);
						handled = true;
					}

					break;
				case Keys.C:
					if (ctrl)
					{
						CopySelectedItems();
						handled = true;
					}
					break;
				case Keys.A:
					if (ctrl)
					{
						SelectAllItems();
						handled = true;
					}
					break;
				case Keys.Escape:
					if (!(ctrl || shift || alt))
					{
						ClearSelection(true);
					}

					break;
			}
			return handled;
		}

		/// <summary>
		/// Drains every queued key in one tick, working each from the current anchor. Shift plus
		/// the arrow opposite to the range direction deselects the anchor and moves the anchor one
		/// step back; for example, with 1 to 3 selected by Shift+Down, Shift+Up deselects 3 and
		/// makes 2 the anchor. Only the final index is scrolled into view, using small steps.
		/// </summary>
		private void HandleKeyPressQueue()
		{
			if (m_keyPressScrollQueue.IsEmpty)
			{
				return;
			}

			var selectedIndex = default(int);
			bool handled = false;
			while (m_keyPressScrollQueue.Count > 0)
			{
				if (m_keyPressScrollQueue.TryDequeue(out var ke))
				{
					selectedIndex = m_items.IndexOf(m_lastSelectedItem);
					bool shift = (ke & Keys.Shift) == Keys.Shift;
					switch (ke & Keys.KeyCode)
					{
						case Keys.Up:
							if (m_lastSelectedItem is null || selectedIndex <= 0)
							{
								break;
							}

							if (shift && m_lastShiftMovement == Keys.Down)
							{
								RemoveSelectedItem(m_lastSelectedItem);
								if (selectedIndex > 0)
								{
									m_lastSelectedItem = m_items[--selectedIndex];
								}

								if (m_selectedItems.Count == 1)
								{
									m_lastShiftMovement = Keys.None;
								}
							}
							else
							{
								if (shift)
								{
									m_lastShiftMovement = Keys.Up;
								}
								else
								{
									ClearSelection(false);
								}

								AddSelectedItem(m_items[--selectedIndex]);
							}

							handled = true;
							break;
						case Keys.Down:
							if (!(m_lastSelectedItem is null) && selectedIndex < (m_items.Count - 1))
							{
								if (shift && m_lastShiftMovement == Keys.Up)
								{
									RemoveSelectedItem(m_lastSelectedItem);
									if (selectedIndex < (m_items.Count - 1))
									{
										m_lastSelectedItem = m_items[++selectedIndex];
									}

									if (m_selectedItems.Count == 1)
									{
										m_lastShiftMovement = Keys.None;
									}
								}
								else
								{
									if (shift)
									{
										m_lastShiftMovement = Keys.Down;
									}
									else
									{
										ClearSelection(false);
									}

									AddSelectedItem(m_items[++selectedIndex]);
								}

								handled = true;
							}

							break;
					}
				}
			}

			if (handled)
			{
				ScrollToIndex(selectedIndex, false);
			}
		}

		/// <summary>
		/// A zero-size client area skips the rest, though layout is still resumed in finally.
		/// LargeChange is set to one full page, the scroll bar height, before the maximum is
		/// recomputed.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			SuspendLayout();

			try
			{
				base.OnResize(e);

				if (ClientRectangle.Height <= 0 || ClientRectangle.Width <= 0)
				{
					return;
				}

				Point pointtScrollbar = new Point(Width - m_vScrollBar.Width, 0);
				m_vScrollBar.Location = pointtScrollbar;
				m_vScrollBar.Height = ClientRectangle.Height;
				m_vScrollBar.LargeChange = m_vScrollBar.Height;

				SetScrollBarMaximum();
			}
			finally
			{
				ResumeLayout(true);
			}
		}

		private void ContextMenuStrip_Opened(object? sender, EventArgs e)
		{
			m_toolStripMenuItemCopy.Enabled = m_selectedItems.Count != 0;
		}

		/// <summary>
		/// Right-clicking an unselected item makes it the only selection; right-clicking a selected
		/// item keeps a multiple selection for Copy.
		/// </summary>
		private void ContextMenuStrip_Opening(object? sender, CancelEventArgs e)
		{
			Point point = Control.MousePosition;
			if (GetChildAtPoint(PointToClient(point)) is ExtendedListBoxItem item && !item.Selected)
			{
				if (TryGetItem(item, out T? clickedItem))
				{
					ClearSelection(false);
					AddSelectedItem(clickedItem);
				}
			}
		}

		private void ToolStripCopy_Click(object sender, EventArgs e)
		{
			CopySelectedItems();
		}

		private void ToolStripMenuItemSelectAll_Click(object sender, EventArgs e)
		{
			SelectAllItems();
		}

		/// <summary>
		/// Only stores the target; the next timer tick applies it in PerformScroll.
		/// </summary>
		private void m_vScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			m_scrollValue = VerifyScrollValue(e.NewValue);
		}

		/// <summary>
		/// Clamps to 0 through Maximum - LargeChange when that is positive, otherwise to 0 through
		/// Maximum. With Maximum 1000 and LargeChange 300 the limit is 800; with Maximum 200 and
		/// LargeChange 300 it is 200.
		/// </summary>
		private int VerifyScrollValue(int newValue)
		{
			if (newValue < 0)
			{
				return 0;
			}

			var maxMinusLargeChange = m_vScrollBar.Maximum - m_vScrollBar.LargeChange;
			if (newValue > maxMinusLargeChange && maxMinusLargeChange > 0)
			{
				return maxMinusLargeChange;
			}

			if (newValue > m_vScrollBar.Maximum)
			{
				return m_vScrollBar.Maximum;
			}

			return newValue;
		}

		/// <summary>
		/// Queued keys are processed first, then any scroll request from the wheel or scroll bar is
		/// applied.
		/// </summary>
		private void m_timer_OnTick(object sender, EventArgs e)
		{
			HandleKeyPressQueue();
			PerformScroll();
		}

		/// <summary>
		/// Each wheel event moves one SmallChange whatever the size of its delta; a positive delta
		/// scrolls up.
		/// </summary>
		private void ExtendedListBox_MouseWheel(object sender, MouseEventArgs e)
		{
			if (!m_vScrollBar.Visible)
			{
				return;
			}

			if (e.Delta > 0)
			{
				m_scrollValue -= m_vScrollBar.SmallChange;
			}
			else
			{
				m_scrollValue += m_vScrollBar.SmallChange;
			}

			if (m_items.Count == 0 || m_scrollValue <= 0)
			{
				m_scrollValue = 0;
			}
			else
			{
				m_scrollValue = VerifyScrollValue(m_scrollValue);
			}
		}

		/// <summary>
		/// Arrow keys go to the list's own handling and are marked handled, so the scroll bar does
		/// not also scroll.
		/// </summary>
		private void m_vScrollBar_KeyDown(object sender, KeyEventArgs e)
		{
			HandleKeys(e.KeyData);
			e.Handled = true;
		}

		/// <summary>
		/// The timer and context menu are created with the components container, so Dispose
		/// releases them.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			m_contextMenuStrip = new ContextMenuStrip(components);
			m_toolStripMenuItemCopy = new ToolStripMenuItem();
			m_toolStripMenuItemSelectAll = new ToolStripMenuItem();
			m_vScrollBar = new VScrollBar();
			m_timer = new Timer(components);
			m_contextMenuStrip.SuspendLayout();
			SuspendLayout();
			// 
			// m_contextMenuStrip
			// 
			m_contextMenuStrip.AllowDrop = true;
			m_contextMenuStrip.Items.AddRange(new ToolStripItem[] {
				m_toolStripMenuItemCopy,
				m_toolStripMenuItemSelectAll});
			m_contextMenuStrip.Name = "contextMenuStrip1";
			m_contextMenuStrip.Size = new Size(150, 48);
			m_contextMenuStrip.Opening += ContextMenuStrip_Opening;
			m_contextMenuStrip.Opened += ContextMenuStrip_Opened;
			// 
			// m_toolStripMenuItemCopy
			// 
			m_toolStripMenuItemCopy.Name = "m_toolStripMenuItemCopy";
			m_toolStripMenuItemCopy.Size = new Size(149, 22);
			m_toolStripMenuItemCopy.Text = "Copy Selected";
			m_toolStripMenuItemCopy.Click += ToolStripCopy_Click;
			// 
			// m_toolStripMenuItemSelectAll
			// 
			m_toolStripMenuItemSelectAll.Name = "m_toolStripMenuItemSelectAll";
			m_toolStripMenuItemSelectAll.Size = new Size(149, 22);
			m_toolStripMenuItemSelectAll.Text = "Select All";
			m_toolStripMenuItemSelectAll.Click += ToolStripMenuItemSelectAll_Click;
			// 
			// m_vScrollBar
			// 
			m_vScrollBar.Dock = DockStyle.Right;
			m_vScrollBar.Location = new Point(537, 0);
			m_vScrollBar.Name = "m_vScrollBar";
			m_vScrollBar.Size = new Size(17, 388);
			m_vScrollBar.TabIndex = 1;
			m_vScrollBar.Scroll += m_vScrollBar_Scroll;
			m_vScrollBar.KeyDown += m_vScrollBar_KeyDown;
			// 
			// m_timer
			// 
			m_timer.Tick += m_timer_OnTick;
			// 
			// ExtendedListBox
			// 
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			BackColor = SystemColors.ControlLightLight;
			ContextMenuStrip = m_contextMenuStrip;
			Controls.Add(m_vScrollBar);
			DoubleBuffered = true;
			Name = "ExtendedListBox";
			Size = new Size(554, 388);
			MouseWheel += ExtendedListBox_MouseWheel;
			m_contextMenuStrip.ResumeLayout(false);
			ResumeLayout(false);
		}

		/// <summary>
		/// Keeps the controls shown by the previous pass so that, after each pass, those no longer
		/// shown can be removed and disposed.
		/// </summary>
		private class ExtendedListBoxLayout : LayoutEngine
		{
			private readonly Dictionary<T, ExtendedListBoxItem> m_currentlyDisplayed 
				= new Dictionary<T, ExtendedListBoxItem>();
			private readonly Dictionary<T, ExtendedListBoxItem> m_newlyDisplayed 
				= new Dictionary<T, ExtendedListBoxItem>();
			
			private bool m_showScrollbar;
			private ExtendedListBox<T>? m_parent;
			private bool m_foundFirstItem;

			/// <summary>
			/// Skips layout while an update is open. It places from the bottom only when a nonzero
			/// scroll value exceeds Maximum - LargeChange. Showing or hiding the scroll bar changes
			/// the item width, so a second pass runs after toggling it. Returning false means the
			/// parent needs no further layout.
			/// </summary>
			public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
			{
				ExtendedListBox<T>? parent = container as ExtendedListBox<T>;
				if (parent!.m_updateCount > 0)
				{
					return false;
				}

				m_parent = parent;
				m_showScrollbar = m_parent.m_vScrollBar.Visible;
				bool placingFromTop = (m_parent.m_scrollValue == 0) || 
					!(m_parent.m_scrollValue > (m_parent.m_vScrollBar.Maximum - m_parent.m_vScrollBar.LargeChange));
				
				LayoutItems(placingFromTop);
				if(m_parent.Items.Count == 0)
				{
					m_showScrollbar = false;
				}

				if (m_parent.m_vScrollBar.Visible != m_showScrollbar)
				{
					m_parent.m_vScrollBar.Visible = m_showScrollbar;
					LayoutItems(placingFromTop);
				}

				if (!m_showScrollbar)
				{
					parent.m_scrollValue = 0;
					parent.m_firstDisplayedItem = 0;
				}
				
				return false;
			}

			/// <summary>
			/// Top-down placement begins at the offset found from the scroll value; bottom-up
			/// placement begins at the last item. Each pass stops at the first item that does not
			/// fit. The two directions can call each other, and the inner pass rebuilds
			/// m_newlyDisplayed before this pass does its final bookkeeping.
			/// </summary>
			private void LayoutItems(bool placingFromTop)
			{
				var parentArea = m_parent!.CreateParams;

				if (parentArea.Width <= 0 || parentArea.Height <= 0)
				{
					return;
				}

				var origin = m_parent.DisplayRectangle.Location;
				m_foundFirstItem = false;
				m_newlyDisplayed.Clear();

				if (placingFromTop)
				{
					var nextLocation = FindStartPositionForLayoutFromTop();
					for (int itemIndex = m_parent.m_firstDisplayedItem; itemIndex < m_parent.m_items.Count; ++itemIndex)
					{
						ExtendedListBoxItem c = GetControl(itemIndex);
						if (!LayItemFromTop(c, itemIndex, parentArea, ref nextLocation, origin))
						{
							break;
						}
					}
				}
				else
				{
					var nextLocation = new Point(origin.X, m_parent.DisplayRectangle.Bottom);
					for (int itemIndex = m_parent.Items.Count - 1; itemIndex >= 0; --itemIndex)
					{
						ExtendedListBoxItem c = GetControl(itemIndex);
						if (!LayItemFromBottom(c, itemIndex, ref nextLocation, origin))
						{
							break;
						}
					}
				}

				foreach (var c in m_currentlyDisplayed.Except(m_newlyDisplayed).Select(kvp => kvp.Value))
				{
					m_parent.ClearUpControl(c);
				}

				m_currentlyDisplayed.Clear();
				foreach (var kvp in m_newlyDisplayed)
				{
					m_currentlyDisplayed.Add(kvp.Key, kvp.Value);
				}
			}

			/// <summary>
			/// Adds up item heights until the total passes the scroll value. With heights of 40 and
			/// a scroll value of 100, item 2 is first, since 120 &gt; 100, and drawing starts 100 -
			/// 80 = 20 pixels above the top. Unmeasured items are measured with a throwaway
			/// control.
			/// </summary>
			private Point FindStartPositionForLayoutFromTop()
			{
				int totalScrollCheck = 0;
				var nextLocation = m_parent!.DisplayRectangle.Location;
				for (int i = 0; i < m_parent.m_items.Count; ++i)
				{
					if (!m_parent.m_controlHeights.TryGetValue(m_parent.m_items[i]!, out int checkedHeight))
					{
						if (!m_parent.TryGetControl(m_parent.m_items[i], out var installedControl))
						{
							installedControl = m_parent.CreateControl(m_parent.m_items[i]);
							m_parent.SetControlSize(installedControl, m_parent.m_items[i]);

							checkedHeight = installedControl.Height;
							installedControl.Dispose();
						}
						else
						{
							checkedHeight = installedControl!.Height;
						}
					}

					if (totalScrollCheck + checkedHeight > m_parent.m_scrollValue)
					{
						m_parent.m_firstDisplayedItem = i;
						nextLocation.Y -= m_parent.m_scrollValue - totalScrollCheck;
						break;
					}

					totalScrollCheck += checkedHeight;
				}

				return nextLocation;
			}

			/// <summary>
			/// Reuses the item's live control or creates one, resizes it on every pass because the
			/// width may have changed, and shades odd rows from the Office professional colour
			/// table.
			/// </summary>
			private ExtendedListBoxItem GetControl(int index)
			{
				T item = m_parent!.m_items[index]!;
				if (!m_parent.TryGetControl(item, out var control))
				{
					control = m_parent.CreateControl(item);
					m_parent.SetUpControl(control, item);
				}

				if (!m_newlyDisplayed.ContainsKey(item))
				{
					m_newlyDisplayed.Add(item, control!);
				}

				m_parent.SetControlSize(control!, item);

				if (index % 2 != 0)
				{
					control!.BackColor = m_parent.m_renderer.ColorTable.MenuItemPressedGradientBegin;
				}
				else
				{
					control!.BackColor = m_parent.BackColor;
				}

				return control!;
			}

			/// <summary>
			/// Before the first visible item is found, items whose bottom lies above the top are
			/// disposed and skipped. If item 0 is first and every known height fits in the area, it
			/// is pinned to the top. Reaching the bottom means a scroll bar is needed. Reaching the
			/// last item while scrolled leaves space below, so layout restarts from the bottom.
			/// </summary>
			private bool LayItemFromTop(ExtendedListBoxItem c, int index, CreateParams parentArea, ref Point nextLocation, Point origin)
			{
				nextLocation.Offset(c.Margin.Left, c.Margin.Top);
				c.Location = nextLocation;
				nextLocation.X = origin.X;
				nextLocation.Y += c.Height + c.Margin.Bottom;

				if (!m_foundFirstItem)
				{
					if (nextLocation.Y < origin.Y)
					{
						m_parent!.ClearUpControl(c);
						return true;
					}

					m_parent!.m_firstDisplayedItem = index;
					if(index is 0 && KnowAllControlHeights && m_parent!.m_controlHeights.Values.Sum() < parentArea.Height)
					{
						c.Location = new Point(c.Location.X, origin.Y);
						nextLocation = c.Location;
						nextLocation.X = origin.X;
						nextLocation.Y += c.Height + c.Margin.Bottom;
					}
					
					m_foundFirstItem = true;
				}

				if (nextLocation.Y >= parentArea.Height)
				{
					m_showScrollbar = true;
					return false;
				}

				if (index == m_parent!.m_items.Count - 1 && m_parent.m_firstDisplayedItem != 0)
				{
					m_showScrollbar = true;
					LayoutItems(false);
					return false;
				}

				m_showScrollbar = false;
				return true;
			}

			/// <summary>
			/// True once every item has a recorded height.
			/// </summary>
			private bool KnowAllControlHeights
			{
				get
				{
					return m_parent!.m_items.Count == m_parent!.m_controlHeights.Count;
				}
			}

			/// <summary>
			/// Stacks items upward from the bottom edge. The item that crosses the top stays placed
			/// and partly visible, but ends the pass and requires the scroll bar. Reaching item 0
			/// means everything fits, so scrolling resets and layout restarts from the top.
			/// </summary>
			private bool LayItemFromBottom(ExtendedListBoxItem c, int index, ref Point nextLocation, Point origin)
			{

				nextLocation.Offset(c.Margin.Left, -(c.Margin.Bottom + c.Height));
				c.Location = nextLocation;
				nextLocation.X = origin.X;
				nextLocation.Y -= c.Margin.Top;

				if (nextLocation.Y < 0)
				{
					m_parent!.SetScrollBarMaximum();
					m_showScrollbar = true;
					return false;
				}

				if (index == 0)
				{
					m_parent!.m_firstDisplayedItem = 0;
					m_parent!.m_scrollValue = 0;
					LayoutItems(true);
				}

				return true;
			}
		}
	}
}
