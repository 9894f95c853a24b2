using System.Collections.Generic;
using System.Drawing;
using MELMELIA.LayoutViewer.Shapes;
using Line = MELMELIA.LayoutViewer.BusinessLayer.Line;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>Implemented by ColouringManager.</summary>
    internal interface IColouringManager
    {
        void SetObjectColours(Color colour, IEnumerable<Shape> shapes, IEnumerable<Line> lines);
        void HideUncolouredObjects(IEnumerable<string> selectedLayers);
    }
}
