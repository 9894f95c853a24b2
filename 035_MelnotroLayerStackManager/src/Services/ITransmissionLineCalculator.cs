/*
 * Declares checks of whether a transmission line can be used for signal or for signal plating. It
 * also declares recalculation of one line by id and a post-processing hook for transaction
 * changes.
 */
using Melnotro.LayerStackManager.Implementation.DataModel;

namespace Melnotro.LayerStackManager.Services
{
    public interface ITransmissionLineCalculator
    {
        bool CanUseForSignal(TransmissionLineId transmissionLineId);

        bool CanUseForSignalPlating(TransmissionLineId transmissionLineId);

        void Recalculate(TransmissionLineId transmissionLineId);

        void PostProcessDataChanges(IStackupDataTransactionContext transactionContext);
    }
}
