using System.Windows.Threading;

namespace LibraryMigrator.Server.Utils
{
    public static class UIUtils
    {
        /// <summary>
        /// Lets the UI thread process what is queued (layout, rendering, input) before going on.
        /// </summary>
        public static void DoEvents()
        {
            var frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(state =>
            {
                ((DispatcherFrame)state).Continue = false;
                return null;
            }), frame);
            Dispatcher.PushFrame(frame);
        }
    }
}
