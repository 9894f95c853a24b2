/*
 * Contract for editing a region edge from the cursor point, cancelling that edit, and returning
 * the resulting changes as commands for a given region.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.EdgeEditors
{
    using System.Windows;

    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
    using Melnotro.Infrastructure.Commands.Interfaces;

    public interface IEdgeEditor
    {
        void EditSegments(Point cursorPoint);

        void Cancel();

        ICommand[] GetChangedCommands(RegionDocumentItem region);
    }
}
