/*
 * Declares a corrector that adjusts one drill span in a stack-up data model, guided by a
 * DrillSpanCorrectorPreference.
 */
using Melnotro.LayerStackManager.Implementation.DataModel;

namespace Melnotro.LayerStackManager.Services
{
    public interface IDrillSpanCorrector
    {
        void CorrectDrillSpan(
            StackupDataModel stackupDataModel, 
            DrillSpanId drillSpanId,
            DrillSpanCorrectorPreference preference);
    }
}
