using Melnotro.GeometryMaker;

namespace Melnotro.Sch.Painter
{
    public partial class BasePainter
    {
        /// <summary>
        /// The canvas of the window last presented to, kept until the window changes.
        /// </summary>
        private I2DGraphics cachedGraphics;
    }
}
