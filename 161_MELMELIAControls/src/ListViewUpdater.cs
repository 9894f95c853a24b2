using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Controls
{
    /// <summary>Stops a list view redrawing until disposed (BeginUpdate / EndUpdate).</summary>
    public sealed class ListViewUpdater : ActionDisposable
    {
        public ListViewUpdater(ListView listView) : base(listView.BeginUpdate, listView.EndUpdate)
        {
        }
    }
}
