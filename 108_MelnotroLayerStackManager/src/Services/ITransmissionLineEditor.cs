using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Validation;

namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// Supports operations for transmission lines in general and specific types of transmission lines.
    /// </summary>
    public interface ITransmissionLineEditor : IStackupEntityEditor
    {
        #region MethodsRegion

        /// <summary>
        /// Determines whether the given transmission line can be used for signal.
        /// </summary>
        bool CanUseForSignal(TransmissionLineId transmissionLineId);
        
        /// <summary>
        /// Same question as CanUseForSignal, asked separately for signal plating.
        /// </summary>
        bool CanUseForSignalPlating(TransmissionLineId transmissionLineId);

        /// <summary>
        /// Determines whether entity may be updated.
        /// </summary>
        bool CanUpdateTransmissionLine(ITransmissionLineData transmissionLineData);

        /// <summary>
        /// Updates the transmissionline and reports success.
        /// </summary>
        void UpdateTransmissionLine(ITransmissionLineData transmissionLineData);

        /// <summary>
        /// Gets the transmission line data.
        /// </summary>
        TransmissionLineData GetTransmissionLineData(TransmissionLineId transmissionLineId);

        #endregion MethodsRegion
    }
}
