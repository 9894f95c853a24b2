/*
 * Declares two COM-visible callback interfaces. One hands out config documents and view
 * notifications. The other receives edits to chart expressions and plots, identified by a chart id
 * and plot indexes. Both are IUnknown-based, so callers bind through the vtable and member order
 * defines the layout.
 */
using RT_ClientServerInterface;
using System.Runtime.InteropServices;


namespace Melnotro.Simulation.Common.DocumentViews
{
  /// <summary>
  /// COM uses the Guid as the interface identity, so changing it or reordering members breaks
  /// callers built against the current layout.
  /// </summary>
  [ComVisible(true), Guid("EA8E42BC-5F1D-4056-9DBC-B6F120314C58"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface ISimSupportCallback
  {
    [return: MarshalAs(UnmanagedType.Interface)]
    IServerDocument CreateConfigDocument(
      [MarshalAs(UnmanagedType.Interface)] IServerModule serverModule, 
      [MarshalAs(UnmanagedType.BStr)] string kind, 
      [MarshalAs(UnmanagedType.BStr)] string filename);

    [return: MarshalAs(UnmanagedType.Interface)]
    IViewNotification GetEditParametersNotification();

    [return: MarshalAs(UnmanagedType.Interface)]
    IViewNotification GetRunAllAnalyzesNotification();
  }


  [ComVisible(true), Guid("353FEEB4-6CB5-413C-87C0-796F88ABFE0A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface ISimViewCallback
  {
    void AddExpression([MarshalAs(UnmanagedType.BStr)] string chartId, [MarshalAs(UnmanagedType.BStr)] string expression, int plotIndex);

    /// <summary>
    /// Receives both the old and the new expression and plot index in a single call.
    /// </summary>
    void SetExpression([MarshalAs(UnmanagedType.BStr)] string chartId, [MarshalAs(UnmanagedType.BStr)] string oldExpression, [MarshalAs(UnmanagedType.BStr)] string newExpression, int oldPlotIndex, int newPlotIndex);

    void RemoveExpression([MarshalAs(UnmanagedType.BStr)] string chartId, [MarshalAs(UnmanagedType.BStr)] string expression, int plotIndex);

    void MovePlot([MarshalAs(UnmanagedType.BStr)] string chartId, int from, int to);

    void RemovePlot([MarshalAs(UnmanagedType.BStr)] string chartId, int index);
  }
}
