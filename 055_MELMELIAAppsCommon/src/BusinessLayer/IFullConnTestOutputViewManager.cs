using System;
using System.Windows.Forms;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    /// <summary>
    ///     Allows the FullCommandController and view to control their interaction
    /// </summary>
    public interface IFullConnTestOutputViewManager : IDisposable
    {
        /// <summary>
        /// startingMode and nets set what is shown first.
        /// </summary>
        void Show(IWin32Window parent, string filepath, int startingMode, string nets);
    }
}
