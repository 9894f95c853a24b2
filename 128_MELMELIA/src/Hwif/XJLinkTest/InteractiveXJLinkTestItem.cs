using System;
using System.Threading;

namespace MELMELIA.Hwif.XJLinkTest
{
  /// <summary>
  /// An a XJLink test that require user interaction.
  /// </summary>
  internal abstract class InteractiveXJLinkTestItem : XJLinkTestItem, IDisposable
  {
    /// <summary>
    ///  This test case is interactive.
    /// </summary>
    public override bool IsInteractive
    {
      get { return true; }
    }
        
    /// <summary>
    /// Called when the user has pressed enter to indicate pass or fail.
    /// </summary>
    /// <param name="keyChar">Specifies whether the passed or failed the test.</param>
    public override void OnKeyPressed(char keyChar)
    {
      // Any key other than space counts as a fail. The result is stored before the event is set,
      // so a waiter woken by the event sees it.
      lock (m_lockObj)
      {
        m_lastUserPassFail = (keyChar == ' ');
        m_userInputEvent.Set();
      }
    }

    /// <summary>
    /// Gets the wait handle that is signalled when input is received from the user.
    /// </summary>
    protected EventWaitHandle Event
    {
      get
      {
        return m_userInputEvent;
      }
    }

    /// <summary>
    /// Stores whether the user passed or failed the test. 
    /// True if passed, false if failed.
    /// </summary>
    protected bool m_lastUserPassFail;

    /// <summary>
    /// Object used to lock.
    /// </summary>
    protected readonly object m_lockObj;

    /// <summary>
    /// Object used to signal that the user has indicated whether they've passed or failed the last test item (usually by pressing enter or esc).
    /// </summary>
    private readonly ApcResetEvent m_userInputEvent;
    
    #region Dispose
    /// <summary>
    /// Disposes of the object of disposing is true.
    /// </summary>
    /// <param name="disposing">If true, disposing of the class instance, otherwise finalizing.</param>
    protected virtual void Dispose(bool disposing)
    {
      // The event is released only on explicit disposal; overrides must call this base method or
      // the event is never disposed.
      if (disposing)
      {
        try
        {
          // Dispose of any managed resources
        }
        finally
        {
          m_userInputEvent.Dispose();
        }
      }
      else
      {
        // Dispose of any unmanaged resources
      }
    }

    /// <summary>
    /// Disposes of the object.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      // Stops any finalizer from running once the object has been disposed explicitly.
      GC.SuppressFinalize(this);
    }

    #endregion
  }
}
