/*
 * Extends the drill span editor with the internal entity-editor members, its drill span corrector
 * and a via-span lookup by drill span id.
 */
namespace Melnotro.LayerStackManager.Services
{
    public interface IDrillSpanEditorInternal : IDrillSpanEditor, IStackupEntityEditor, IStackupEntityEditorInternal
    {
        IDrillSpanCorrector DrillSpanCorrector { get; }

        ILayerSpanData GetViaSpan(DrillSpanId drillSpanId);
    }
}
