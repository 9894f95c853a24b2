using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Collections;

namespace MELMELIA.Controls.ExtendedListBox
{
    /// <summary>
    /// Class that provides a generic window that contains an extended list box with implementation of a 'flooding control'
    /// for when it is adding or removing lot of items to the list.
    /// </summary>
    /// <typeparam name="T">The type of object to display in the list.</typeparam>
    public abstract class ListWindowBase<T> : XJDockContent where T : class
    {
        /// <summary>
        /// Quiet period after the last change before the batch is applied; each new change restarts
        /// it.
        /// </summary>
        private const int UpdateDelay = 500; // ms
        /// <summary>
        /// Pause between slices of a large batch so the UI stays responsive.
        /// </summary>
        private const int TrickleDelay = 200; // ms
        /// <summary>
        /// Most changes applied in one slice.
        /// </summary>
        private const int TrickleCount = 100; // items
        /// <summary>
        /// Items shown before further adds are held back and the TooManyItems entry is shown.
        /// </summary>
        private const int MaxDisplayCount = 249; // items

        public ExtendedListBox<T> ListBox { get; private set; }

        public IList<T> Items => ListBox.Items;

        private bool m_disposed;
        private Timer? m_updateDelayTimer;
        private Timer? m_trickleTimer;
        private readonly string m_bareTitle;

        /// <summary>
        /// Marker entry shown in the list when adds are being held back.
        /// </summary>
        protected abstract T TooManyItems { get; }

        public event Action<T>? ListUpdated;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_displayChanges = true;

        private DoubleQueue<PendingChange> m_pendingChanges = new DoubleQueue<PendingChange>();
        private Queue<T> m_waitingAdds = new Queue<T>();

        /// <summary>
        /// Class declaration that we can run with on pending list changes;.
        /// </summary>
        internal struct PendingChange
        {
            /// <summary>
            /// Shared across all changes so Index records arrival order, used to keep sorting
            /// stable.
            /// </summary>
            private static int m_counter;

            public T Item;
            public bool Add;
            public int Index { get; private set; }

            public PendingChange(T item, bool add) : this()
            {
                Item = item;
                Add = add;
                Index = m_counter++;
            }

            public override string ToString()
            {
                string action = Add ? "Add" : "Remove";
                return $"{action}: {Item.ToString()}";
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="title">The title for this window.</param>
        public ListWindowBase(string title) : this(title, null) {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="title">The title for this window.</param>
        /// <param name="provider"></param>
        public ListWindowBase(string title, ListBoxControlProvider<T>? provider)
        {
            InitializeComponent();
            ListBox.Provider = provider;

            m_bareTitle = title;
            SetTitle(title);
            m_updateDelayTimer = new Timer { Interval = UpdateDelay };
            m_updateDelayTimer.Tick += UpdateDelayTimer_Tick;
        }

        /// <summary>
        /// Clear this window's list.
        /// </summary>
        public void Clear()
        {
            m_trickleTimer?.Dispose();
            m_trickleTimer = null;
            m_waitingAdds.Clear();
            m_pendingChanges.Clear();
            SetTitle(m_bareTitle);
            using (ListBox.GetUpdater())
            {
                ListBox.ClearItems();
            }
        }

        /// <summary>
        /// Flush any pending changes
        /// </summary>
        public void Flush()
        {
            ApplyPendingChanges();
        }

        /// <summary>
        /// Display changes (true) or hold until this is no longer false.
        /// </summary>
        protected bool DisplayChanges
        {
            [DebuggerStepThrough]
            get => m_displayChanges;
            set
            {
                m_displayChanges = value;
                if (value) ApplyPendingChanges();
            }
        }

        /// <summary>
        /// This methods adds an item to the list.
        /// </summary>
        /// <param name="item">The item to add.</param>
        protected void AddItem(T item)
        {
            if (InvokeRequired)
            {
                // Changes are only queued on the UI thread; Invoke blocks the caller until done.
                Invoke(new Action(() => AddItem(item)));
                return;
            }

            // Create a new pending change
            m_pendingChanges.Enqueue(new PendingChange(item, true));

            // Check if we should apply these now
            if (DisplayChanges)
            {
                // Restart rather than start so a burst of changes is applied once, after it goes
                // quiet.
                m_updateDelayTimer!.Stop();
                m_updateDelayTimer.Start();
                ListUpdated?.Invoke(item);
            }
        }

        /// <summary>
        /// This methods removes an item from the list.
        /// </summary>
        /// <param name="item">The item to remove.</param>
        protected void RemoveItem(T item)
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() => RemoveItem(item)));
                return;
            }

            // Create a new pending change
            m_pendingChanges.Enqueue(new PendingChange(item, false));

            // Check if we should apply these now
            if (DisplayChanges)
            {
                m_updateDelayTimer!.Stop();
                m_updateDelayTimer.Start();
                ListUpdated?.Invoke(item);
            }
        }

        private void UpdateDelayTimer_Tick(object? sender, EventArgs e)
        {
            m_updateDelayTimer!.Stop();
            if (m_displayChanges)
                ApplyPendingChanges();
        }

        /// <summary>
        /// Comparison method to use to sort the changes. Sorted into removals first and then additions, in sort and index order within each group.
        /// </summary>
        internal int ComparePendingChanges(PendingChange a, PendingChange b)
        {
            if (a.Add == b.Add)
            {
                var compare = 0;
                if (ListBox.SortComparer != null)
                {
                    compare = ListBox.SortComparer.Compare(a.Item, b.Item);
                }

                if (compare == 0)
                {
                    // Ties keep arrival order, as Sort itself is not stable.
                    compare = a.Index - b.Index;
                }
                return compare;
            }

            // Removes sort before adds so room is freed before new items are checked against the
            // cap.
            return a.Add ? 1 : -1;
        }

        /// <summary>
        /// This method applies the pending changes to the main list, sorting them and breaking them
        /// into batches to process over time.
        /// </summary>
        private void ApplyPendingChanges()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(ApplyPendingChanges));
                return;
            }

            // Check if another batch of updates is being processed now
            if (m_trickleTimer != null)
            {
                // A batch is still trickling; try again after the delay rather than start a second
                // one.
                m_updateDelayTimer!.Start();
                return;
            }

            // Move from the queue and screen out anything that is neither added or removed. For items that
            // change state multiple times (add-remove-add or the other way round), don't process the middle
            // sections (those should cancel each other out).
            var changeSet = new KeyedCollection<T, PendingChange>(change => change.Item);
            var nextChange = m_pendingChanges.TryDequeue();
            while (true)
            {
                var change = nextChange;
                // Relies on TryDequeue giving a default change with a null Item when the queue is
                // empty.
                if (change.Item == null) // Reached end of queue
                {
                    break;
                }

                nextChange = m_pendingChanges.TryDequeue();
                // Two changes in a row for the same item drop the first; only the later one goes
                // on.
                if (change.Item.Equals(nextChange.Item))
                {
                    // Dual action, let it cancel itself out
                    continue;
                }

                if (changeSet.ContainsKey(change.Item))
                {
                    // Only the last change for an item is kept.
                    changeSet.Remove(change); // Clear old change state
                }

                changeSet.Add(change);
            }

            // Sort changes, removes before adds & sort and index order within each group
            var sortedChanges = new List<PendingChange>(changeSet);
            sortedChanges.Sort(ComparePendingChanges);

            // Start change updates
            var position = TrickleChangesToList(sortedChanges, 0);

            // Check if there are any changes still to process and make them incrementally
            if (position < sortedChanges.Count)
            {
                m_trickleTimer = new Timer { Interval = TrickleDelay };
                m_trickleTimer.Tick += (sender, e) =>
                    {
                        position = TrickleChangesToList(sortedChanges, position);
                        if (position >= sortedChanges.Count)
                        {
                            // The lambda captures position and sortedChanges, so each tick
                            // continues the same batch.
                            m_trickleTimer.Dispose();
                            m_trickleTimer = null;
                        }
                        else
                        {
                            m_trickleTimer.Start();
                        }
                    };
                m_trickleTimer.Start();
            }
        }

        private int TrickleChangesToList(List<PendingChange> sortedChanges, int position)
        {
            if (sortedChanges.Count == 0)
            {
                return 0;
            }

            // To avoid scroll bar flicker: reset scroll x-pos to 0 by clearing selected item
            ActiveControl = null;

            // Set update off until end of batches
            using (ListBox.GetUpdater())
            {
                // For example with 250 changes: 0 to 100, then 100 to 200, then 200 to 250.
                var until = Math.Min(sortedChanges.Count, position + TrickleCount);
                for (int i = position; i < until; i++)
                {
                    var change = sortedChanges[i];
                    if (change.Add)
                    {
                        // Below the cap the item goes straight in; at or above it the add waits.
                        if (Items.Count < MaxDisplayCount)
                        {
                            ListBox.AddItem(change.Item);
                        }
                        else
                        {
                            // Too many items in list add to wait queue
                            if (!m_waitingAdds.Contains(change.Item))
                            {
                                m_waitingAdds.Enqueue(change.Item);
                            }

                            // Only one marker is ever added.
                            if (!ListBox.Items.Contains(TooManyItems))
                            {
                                ListBox.AddItem(TooManyItems);
                            }
                        }
                    }
                    else
                    {
                        ListBox.RemoveItem(change.Item);
                        if (m_waitingAdds.Contains(change.Item))
                        {
                            // Queue has no remove, so it is rebuilt without the item.
                            m_waitingAdds = new Queue<T>(m_waitingAdds.Where(a => !a.Equals(change.Item)));
                        }

                        // The marker is dropped on every remove and added back only if adds are
                        // still waiting.
                        ListBox.RemoveItem(TooManyItems);
                        if (Items.Count < MaxDisplayCount && m_waitingAdds.Count != 0)
                        {
                            // A freed slot is filled by the oldest waiting add.
                            ListBox.AddItem(m_waitingAdds.Dequeue());
                        }
                        if (m_waitingAdds.Count != 0)
                        {
                            ListBox.AddItem(TooManyItems);
                        }
                    }
                }

                position = until;
            }

            // Update title with size & stats
            if (ListBox.Items.Count == 0)
            {
                SetTitle(m_bareTitle);
            }
            else
            {
                string displayCount;
                if (position < sortedChanges.Count)
                {
                    // More slices are still to come, so no final count is shown.
                    displayCount = "...";
                }
                else if (ListBox.Items.Count > MaxDisplayCount)
                {
                    // The marker pushes the count over the cap, so the title shows the cap plus
                    // one with a plus sign.
                    displayCount = $"{MaxDisplayCount + 1}+";
                }
                else
                {
                    displayCount = ListBox.Items.Count.ToString();
                }
                SetTitle(m_bareTitle + " (" + displayCount + ")");
            }
            return position;
        }

        /// <summary>
        /// The tab and the window caption always show the same title.
        /// </summary>
        private void SetTitle(string title) => TabText = Text = title;

        private void InitializeComponent()
        {
            ListBox = new ExtendedListBox<T>();

            SuspendLayout();

            // 
            // m_list
            // 
            ListBox.AutoScroll = false;
            ListBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            ListBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            ListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            ListBox.Location = new System.Drawing.Point(0, 0);
            ListBox.Name = "m_list";
            ListBox.Size = new System.Drawing.Size(292, 266);
            ListBox.TabIndex = 0;
            // 
            // InfoBase
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(292, 266);
            Controls.Add(ListBox);
            Name = "InfoBase";
            ForeColor = System.Drawing.SystemColors.ControlText;

            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                if (disposing)
                {
                    if (m_updateDelayTimer != null)
                    {
                        m_updateDelayTimer.Dispose();
                        m_updateDelayTimer = null;
                    }

                    m_pendingChanges.Clear();
                    // Also stops a running trickle, so it cannot touch the list after disposal, and
                    // clears held adds and the list as well as pending changes.
                    Clear();

                    m_disposed = true;
                }
            }
            base.Dispose(disposing);
        }

    }
}
