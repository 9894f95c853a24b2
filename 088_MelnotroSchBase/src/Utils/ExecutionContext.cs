namespace Melnotro.Sch.Base.Utils
{
  /// <summary>
  /// Execution context for delegate
  /// </summary>
  public enum ExecutionContext
  {
    /// <summary>
    /// On calling thread
    /// </summary>
    OnCallingThread,

    /// <summary>
    /// On main thread
    /// </summary>
    OnMainThread,

    /// <summary>
    /// Only if on main thread
    /// </summary>
    OnlyIfOnMainThread,

    /// <summary>
    /// On the calling (background) thread
    /// </summary>
    OnBackgroundThread = OnCallingThread,
  }
}
