/*
 * Corrects one transmission line in the data model, guided by a
 * TransmissionLineCorrectorPreference, with a forceCorrection flag.
 */
using Melnotro.LayerStackManager.Implementation.DataModel;

namespace Melnotro.LayerStackManager.Services
{
    public interface ITransmissionLineCorrector
    {
        void CorrectTransmissionLine(
            StackupDataModel stackupDataModel,
            ITransmissionLine transmissionLine,
            TransmissionLineCorrectorPreference preference,
            bool forceCorrection);
    }
}
