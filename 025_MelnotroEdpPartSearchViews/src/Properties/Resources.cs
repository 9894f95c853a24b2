using System.Drawing;

namespace Melnotro.Edp.PartSearch.Views.Properties
{
    /// <summary>
    /// The part's resources. The picture shown for a part without one is a blank placeholder.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap noimage100x100 => new Bitmap(100, 100);
    }
}
