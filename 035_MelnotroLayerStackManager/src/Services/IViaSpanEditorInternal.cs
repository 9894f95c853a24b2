/*
 * An internal via span editor that also exposes its via span corrector.
 */
namespace Melnotro.LayerStackManager.Services
{
    public interface IViaSpanEditorInternal : IViaSpanEditor, IStackupEntityEditor, IStackupEntityEditorInternal
    {
        IViaSpanCorrector ViaSpanCorrector { get; }
    }
}
