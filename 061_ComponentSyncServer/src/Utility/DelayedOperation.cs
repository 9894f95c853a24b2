using System.Timers;
using System.Windows;
using System.Windows.Threading;

namespace ComponentSync.Server.Utility
{
  /// <summary>
  /// Defines an operation that occurs after a very short amount of down time.
  /// </summary>
  public class DelayedOperation
  {
    /// <summary>
    /// The procedure to run.
    /// </summary>
    private readonly Procedure procedure;

    /// <summary>
    /// The timer the procedural will be executed on.
    /// </summary>
    private Timer timer;

    /// <summary>
    /// The default interval between the last scheduling and the actual execution.
    /// </summary>
    private int defaultInterval;

    /// <summary>
    /// The lock object.
    /// </summary>
    private readonly object syncRoot = new object();

    /// <summary>
    /// Initializes a new instance of the <see cref="DelayedOperation"/> class.
    /// </summary>
    /// <param name="procedure">The procedural that is to be executed.</param>
    /// <param name="milliseconds">The default amount of time to wait between last scheduling and execution.</param>
    public DelayedOperation(Procedure procedure, int milliseconds)
    {
      this.procedure = procedure;
      defaultInterval = milliseconds;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DelayedOperation"/> class.
    /// </summary>
    /// <param name="procedure">The procedural that is to be executed.</param>
    public DelayedOperation(Procedure procedure) : this(procedure, 100)
    {
    }

    /// <summary>
    /// A procedure that is called to perform the function.
    /// </summary>
    public delegate void Procedure();

    /// <summary>
    /// Gets a value indicating whether this instance is scheduled.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is scheduled; otherwise, <c>false</c>.
    /// </value>
    public bool IsScheduled => timer != null;

    /// <summary>
    /// Configures the timer.
    /// </summary>
    public void Schedule()
    {
      // Each call discards any pending timer and starts a new one. Repeated calls therefore push
      // execution back, and the procedure runs once, a full interval after the last call.
      if (IsScheduled)
      {
        Cancel();
      }

      // The Timer getter creates a fresh one-shot timer using the current defaultInterval, 100 ms
      // unless set otherwise.
      Timer.Start();
    }

    /// <summary>
    /// Schedules the procedural to occur after the configured amount of time.
    /// </summary>
    /// <param name="milliseconds">The milliseconds.</param>
    public void Schedule(int milliseconds)
    {
      // The interval becomes the new default, so later calls to Schedule() without an argument
      // keep using it.
      defaultInterval = milliseconds;

      Schedule();
    }

    /// <summary>
    /// Cancels this instance.
    /// </summary>
    public void Cancel()
    {
      lock (syncRoot)
      {
        if (timer == null)
        {
          return;
        }

        timer.Stop();
        // The handler is detached before Dispose, so a timer that has been cancelled cannot call
        // back into this instance.
        timer.Elapsed -= OnTimerElapsed;

        timer.Dispose();
        timer = null;
      }
    }

    /// <summary>
    /// Gets the timer.
    /// </summary>
    /// <value>
    /// The timer.
    /// </value>
    private Timer Timer
    {
      get
      {
        lock (syncRoot)
        {
          if (timer == null)
          {
            // With AutoReset false the timer fires once per Schedule call.
            timer = new Timer { Interval = defaultInterval, AutoReset = false };
            timer.Elapsed += OnTimerElapsed;
          }

          return timer;
        }
      }
    }

    /// <summary>
    /// Called when the timer elapsed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="ElapsedEventArgs"/> instance containing the event data.</param>
    private void OnTimerElapsed(object sender, ElapsedEventArgs e)
    {
      // The timer raises Elapsed on a thread-pool thread. Cancelling first clears IsScheduled
      // before the procedure runs, so the procedure may call Schedule again and get a fresh timer.
      Cancel();

      // With no current Application there is no UI thread to run on, and the procedure is skipped.
      // Invoke is synchronous, so the timer thread waits until the procedure has finished on the
      // dispatcher.
      if (Application.Current != null)
        Application.Current.Dispatcher?.Invoke(procedure, DispatcherPriority.Normal);
    }
  }
}
