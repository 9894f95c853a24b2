/*
 * Runs conflict resolution over a whole logical document in one call.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.Services.ConflictResolutions
{
    public interface IConflictResolutionService
    {
        void Resolve ( LogicalDocument document );
    }
}
