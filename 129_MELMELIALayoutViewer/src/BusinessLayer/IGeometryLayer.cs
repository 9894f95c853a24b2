using System.Collections.Generic;
using System.Linq;
using MELMELIA.LayoutViewer.Shapes;
using MELMELIA.Odb;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>Implemented by GeometryLayer.</summary>
    internal interface IGeometryLayer : ILayer
    {
        LayerType Type { get; }
        ShapeCollection Shapes { get; }
        IEnumerable<IHighlightable> AllSelectables { get; }
        ComponentCollection Components { get; }
        List<Line> Lines { get; }
        bool IsAnythingHighlighted { get; }
    }
}
