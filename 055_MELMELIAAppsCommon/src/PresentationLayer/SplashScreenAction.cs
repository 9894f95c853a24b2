/*
 * A callback given a parent Form that returns a result; the out modifier makes T covariant.
 */
using System.Windows.Forms;

namespace MELMELIA.AppsCommon.PresentationLayer
{
    public delegate T SplashScreenAction<out T>(Form parent);
}
