using System.Drawing;

namespace Melnotro.Controls.Interfaces
{
    /// <summary>A control that paints parts of itself; a skin switches that off.</summary>
    public interface IMelnotroCustomControl
    {
        void DisableCustomDraw();
        void EnableCustomDraw();
    }
}

namespace Melnotro.Controls.Tools { }
namespace Melnotro.Controls.Tools.Skins { }

namespace DevExpress.UserSkins
{
    /// <summary>The assembly holding the Melnotro WinForms skins ("Melnotro Dark Gray", "Melnotro Light Gray").</summary>
    public class MelnotroSkins
    {
    }
}

namespace Melnotro.Controls
{
    internal static class Resources
    {
        private static Bitmap advancedSearchImage;

        /// <summary>Blank placeholder: the image resources are not in the code base.</summary>
        internal static Bitmap AdvancedSearchImage => advancedSearchImage ?? (advancedSearchImage = new Bitmap(16, 16));
    }
}
