/*
 * Carries settable flags recording whether drill-span or via-span symmetry was affected, together
 * with the names of the affected spans.
 */
namespace Melnotro.LayerStackManager.Module.PcbIntegration
{
    class PcbStackupIntegrationTransactionContext
    {
        public bool DrillSpanSymmetryHasAffected { get; set; }

        public string[] DrillSpanSymmetryAffectedNames { get; set; }

        public bool ViaSpanSymmetryHasAffected { get; set; }

        public string[] ViaSpanSymmetryAffectedNames { get; set; }
    }
}
