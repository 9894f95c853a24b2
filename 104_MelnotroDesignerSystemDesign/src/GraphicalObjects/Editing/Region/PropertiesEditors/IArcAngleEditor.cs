/*
 * Contract for changing an arc's angle value, cancelling the change, and returning the changes as
 * commands for a region.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.PropertiesEditors
{
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
    using Melnotro.Infrastructure.Commands.Interfaces;

    public interface IArcAngleEditor
    {
        void EditAngle(double angle);

        void Cancel();

        ICommand[] GetChangedCommands(RegionDocumentItem region);
    }
}
