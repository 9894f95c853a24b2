/*
 * An internal transmission line editor that also exposes its transmission line corrector.
 */
namespace Melnotro.LayerStackManager.Services
{
    public interface ITransmissionLineEditorInternal : ITransmissionLineEditor, IStackupEntityEditor, IStackupEntityEditorInternal
    {
        ITransmissionLineCorrector TransmissionLineCorrector { get; }
    }
}
