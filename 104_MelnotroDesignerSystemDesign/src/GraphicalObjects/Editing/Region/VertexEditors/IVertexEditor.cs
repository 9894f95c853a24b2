/*
 * Contract for editing segments around a vertex from a point, cancelling the edit, and returning
 * the changes as commands for a region.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.VertexEditors
{
    using System.Windows;

    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
    using Melnotro.Infrastructure.Commands.Interfaces;

    public interface IVertexEditor
    {
        void EditSegments(Point point);

        ICommand[] GetChangedCommands(RegionDocumentItem region);

        void Cancel();
    }
}
