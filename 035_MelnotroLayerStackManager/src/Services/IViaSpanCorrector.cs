/*
 * Corrects one via span in the stack-up data model, guided by a ViaSpanCorrectorPreference.
 */
using Melnotro.LayerStackManager.Implementation.DataModel;

namespace Melnotro.LayerStackManager.Services
{
    public interface IViaSpanCorrector
    {
        void CorrectViaSpan(
            StackupDataModel stackupDataModel, 
            ViaSpanId viaSpanId, 
            ViaSpanCorrectorPreference preference);
    }
}
