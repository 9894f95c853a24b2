/*
 * Collects add and remove requests for a docked list window, waits for a pause in them, then
 * applies them to an ExtendedListBox in batches while keeping the tab title's item count current.
 * AddItem and RemoveItem only queue a PendingChange and restart a delay timer. When that timer
 * fires, DisplayChanges is set to true, or Flush is called, ApplyPendingChanges keeps one change
 * per item, sorts removes ahead of adds, and hands them in batches to TrickleChangesToList. Once
 * the list is full, extra adds wait in a side queue behind a placeholder item supplied by the
 * derived class, and later removes pull them in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Collections;
using MELMELIA.WinForms;

namespace MELMELIA.Controls
{
  public abstract class ListWindowBase<T> : XJDockContent where T : class
  {
    /// <summary>
    /// Milliseconds of quiet after the latest add or remove before the pending changes are applied.
    /// </summary>
    const int UpdateDelay = 500;
    /// <summary>
    /// Milliseconds between batches when the sorted changes do not fit in one batch.
    /// </summary>
    const int TrickleDelay = 200;
    /// <summary>
    /// Number of sorted changes applied per batch.
    /// </summary>
    const int TrickleCount = 100;
    /// <summary>
    /// Most entries shown; once the list holds this many, further adds wait in m_waitingAdds
    /// instead.
    /// </summary>
    const int MaxDisplayCount = 249;

    internal struct PendingChange
    {
      /// <summary>
      /// Shared by every PendingChange of the same T, so Index records creation order across all
      /// windows of that item type; ComparePendingChanges uses it as the final tie-break.
      /// </summary>
      static int m_counter;

      public T Item;
      public bool Add;
      public int Index { get; private set; }

      public PendingChange(T item, bool add)
      {
        Item = item;
        Add = add;
        Index = m_counter++;
      }

      public override string ToString()
      {
        string action = Add ? "Add" : "Remove";
        return string.Format("{0}: {1}", action, Item.ToString());
      }
    }

    protected ExtendedListBox<T> m_list;
    bool m_disposed;
    Timer m_updateDelayTimer;
    Timer m_trickleTimer;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    bool m_displayChanges = true;
    readonly DoubleQueue<PendingChange> m_pendingChanges = new DoubleQueue<PendingChange>();
    /// <summary>
    /// Adds that arrived while the list was full, in arrival order; the remove path moves them into
    /// the list as room frees.
    /// </summary>
    Queue<T> m_waitingAdds = new Queue<T>();

    readonly string m_bareTitle;

    public IList<T> Items
    {
      get { return m_list.Items; }
    }

    public event Action<T> ListUpdated;

    /// <summary>
    /// Placeholder entry shown while m_waitingAdds is not empty; it takes a slot and counts toward
    /// Items.Count.
    /// </summary>
    protected abstract T TooManyItems { get; }

    public ListWindowBase(string title)
      : this(title, null)
    {
    }

    public ListWindowBase(string title, ListBoxControlProvider<T> provider)
    {
      InitializeComponent();

      m_list.Provider = provider;

      m_bareTitle = title;
      SetTitle(title);

      m_updateDelayTimer = new Timer { Interval = UpdateDelay };
      m_updateDelayTimer.Tick += UpdateDelayTimer_Tick;
    }

    /// <summary>
    /// Drops any batch run in progress and every queued change, then empties the list and resets
    /// the title to the bare text.
    /// </summary>
    public void Clear()
    {
      m_trickleTimer?.Dispose();
      m_trickleTimer = null;
      m_waitingAdds.Clear();
      m_pendingChanges.Clear();
      SetTitle(m_bareTitle);
      using (m_list.GetUpdater())
      {
        m_list.ClearItems();
      }
    }

    public void Flush()
    {
      ApplyPendingChanges();
    }

    /// <summary>
    /// While false, changes only queue: the delay timer is not restarted and ListUpdated is not
    /// raised. Setting it back to true applies everything queued at once.
    /// </summary>
    protected bool DisplayChanges
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_displayChanges; }
      set
      {
        m_displayChanges = value;

        if (value)
        {
          ApplyPendingChanges();
        }
      }
    }

    protected void AddItem(T item)
    {
      // Calls from other threads are re-run on the UI thread, so the queue and timers are only
      // touched there.
      if (InvokeRequired)
      {
        Invoke(() => AddItem(item));
        return;
      }

      m_pendingChanges.Enqueue(new PendingChange(item, true));

      if (DisplayChanges)
      {
        // Stop then Start restarts the countdown, so a steady stream of changes is applied
        // UpdateDelay ms after the last one.
        m_updateDelayTimer.Stop();
        m_updateDelayTimer.Start();
        ListUpdated?.Invoke(item);
      }
    }

    protected void RemoveItem(T item)
    {
      if (InvokeRequired)
      {
        Invoke(() => RemoveItem(item));
        return;
      }

      m_pendingChanges.Enqueue(new PendingChange(item, false));

      if (DisplayChanges)
      {
        m_updateDelayTimer.Stop();
        m_updateDelayTimer.Start();
        ListUpdated?.Invoke(item);
      }
    }

    void UpdateDelayTimer_Tick(object sender, EventArgs e)
    {
      m_updateDelayTimer.Stop();
      if (m_displayChanges)
      {
        ApplyPendingChanges();
      }
    }

    /// <summary>
    /// Orders every remove before every add. Within the same kind it orders by the list's
    /// SortComparer when one is set, then by creation Index. For example, a remove with Index 9
    /// sorts ahead of an add with Index 2.
    /// </summary>
    internal int ComparePendingChanges(PendingChange a, PendingChange b)
    {
      if (a.Add == b.Add)
      {
        int diff = 0;

        if (m_list.SortComparer != null)
        {
          diff = m_list.SortComparer.Compare(a.Item, b.Item);
        }

        if (diff == 0)
        {
          diff = a.Index - b.Index;
        }
        return diff;
      }

      if (a.Add)
      {
        return 1;
      }

      return -1;
    }

    void ApplyPendingChanges()
    {
      if (InvokeRequired)
      {
        Invoke(ApplyPendingChanges);
        return;
      }

      // A batch run is still in progress, so queued changes are left alone and the delay timer
      // tries again later.
      if (m_trickleTimer != null)
      {
        m_updateDelayTimer.Start();
        return;
      }

      // Eliminate duplicate add or removes, in case the derived class
      // can't account for some reason.
      KeyedCollection<T, PendingChange> actualChanges = new KeyedCollection<T, PendingChange>(change => change.Item);
      // The loop ends at the first dequeued change whose Item is null.
      PendingChange change = m_pendingChanges.TryDequeue();
      while (change.Item != null)
      {
        T lastItem = change.Item;
        PendingChange nextChange = m_pendingChanges.TryDequeue();

        // We'll need the second one we dequeued on the next iteration, so always check that we aren't
        // masking a remove + add with an add.
        if (!lastItem.Equals(nextChange.Item))
        {
          if (actualChanges.ContainsKey(change.Item))
          {
            actualChanges.Remove(change);
          }
          actualChanges.Add(change);
        }

        change = nextChange;
      }

      // Sort by display order
      List<PendingChange> sortedChanges = new List<PendingChange>(actualChanges);
      sortedChanges.Sort(ComparePendingChanges);

      // The first batch is applied now, and the rest go out one batch per TrickleDelay tick, with
      // position carried in the closure. For example, 250 changes apply 0–99 now, then 100–199 and
      // 200–249 on two ticks, and then the timer is disposed.
      int position = TrickleChangesToList(sortedChanges, 0);

      if (position < sortedChanges.Count)
      {
        m_trickleTimer = new Timer { Interval = TrickleDelay };
        m_trickleTimer.Tick += (object sender, EventArgs e) =>
        {
          position = TrickleChangesToList(sortedChanges, position);

          if (position < sortedChanges.Count)
          {
            m_trickleTimer.Start();
          }
          else
          {
            m_trickleTimer.Dispose();
            m_trickleTimer = null;
          }
        };

        m_trickleTimer.Start();
      }
    }

    int TrickleChangesToList(List<PendingChange> sortedChanges, int position)
    {
      ActiveControl = null;
      using (m_list.GetUpdater())
      {
        int end = Math.Min(sortedChanges.Count, position + TrickleCount);
        for (int p = position; p < end; ++p)
        {
          PendingChange change = sortedChanges[p];
          if (change.Add)
          {
            // When the list is full, the item waits once in m_waitingAdds and the placeholder is
            // added if it is not already shown.
            if (Items.Count < MaxDisplayCount)
            {
              m_list.AddItem(change.Item);
            }
            else
            {
              if (!m_waitingAdds.Contains(change.Item))
              {
                m_waitingAdds.Enqueue(change.Item);
              }

              if (!m_list.Items.Contains(TooManyItems))
              {
                m_list.AddItem(TooManyItems);
              }
            }
          }
          else // remove
          {
            m_list.RemoveItem(change.Item);

            if (m_waitingAdds.Contains(change.Item))
            {
              m_waitingAdds = new Queue<T>(m_waitingAdds.Where(a => !a.Equals(change.Item)));
            }

            // Removing the placeholder first frees its slot so one waiting add can move in; the
            // placeholder comes back only if adds are still waiting.
            m_list.RemoveItem(TooManyItems);
            if (Items.Count < MaxDisplayCount && m_waitingAdds.Count > 0)
            {
              m_list.AddItem(m_waitingAdds.Dequeue());
            }
            if (m_waitingAdds.Count > 0)
            {
              m_list.AddItem(TooManyItems);
            }
          }
        }

        position = end;
      }

      if (m_list.Items.Count == 0)
      {
        SetTitle(m_bareTitle);
      }
      else
      {
        string count;
        // The title shows "..." while batches remain, "250+" when the list holds more than
        // MaxDisplayCount entries (such as 249 items plus the placeholder), and otherwise the
        // exact count.
        if (position < sortedChanges.Count)
        {
          count = "...";
        }
        else if (m_list.Items.Count > MaxDisplayCount)
        {
          count = string.Format("{0}+", MaxDisplayCount + 1);
        }
        else
        {
          count = m_list.Items.Count.ToString();
        }
        SetTitle(m_bareTitle + " (" + count + ")");
      }

      return position;
    }

    void SetTitle(string title)
    {
      TabText = Text = title;
    }

    void InitializeComponent()
    {
      m_list = new ExtendedListBox<T>();
      SuspendLayout();

      m_list.AutoScroll = false;
      m_list.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      m_list.BackColor = System.Drawing.SystemColors.ControlLightLight;
      m_list.Dock = DockStyle.Fill;
      m_list.Location = new System.Drawing.Point(0, 0);
      m_list.Name = "m_list";
      m_list.Size = new System.Drawing.Size(292, 266);
      m_list.TabIndex = 0;

      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(292, 266);

      Controls.Add(m_list);

      Name = "InfoBase";
      ForeColor = System.Drawing.SystemColors.ControlText;

      ResumeLayout(false);
    }
    /// <summary>
    /// Disposes the delay timer, then Clear disposes any batch timer and empties the queues and
    /// list; m_disposed stops a repeat call from doing this again.
    /// </summary>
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
          Clear();
          m_disposed = true;
        }
      }

      base.Dispose(disposing);
    }
  }
}
