using System.Collections.Generic;
using System.Linq;
using Autofac;
using SharpDX;
using MELMELIA.LayoutViewer.Shapes;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>Implemented by BoundsService.</summary>
    internal interface IBoundsService
    {
        void SetHomeBounds();
        RectangleF GetSelectionBounds();
    }
}
