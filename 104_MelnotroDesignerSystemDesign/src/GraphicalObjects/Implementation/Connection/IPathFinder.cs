/*
 * Contract for computing a path with no arguments, returned as a PathFindResult.
 */
using System.Windows;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection
{
    using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;

    public interface IPathFinder
    {
        PathFindResult FindPath();
    }
}
