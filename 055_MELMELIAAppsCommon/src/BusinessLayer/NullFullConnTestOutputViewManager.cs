using System.Windows.Forms;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    /// <summary>
    /// Used when no project is open: no connection-test output is shown.
    /// </summary>
    internal class NullFullConnTestOutputViewManager : IFullConnTestOutputViewManager
    {
        public void Show(IWin32Window parent, string filepath, int startingMode, string nets)
        {
        }

        public void Dispose()
        {
        }
    }
}
