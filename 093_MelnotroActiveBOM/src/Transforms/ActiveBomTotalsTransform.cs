/*
 * Supplies the ActiveBOM totals step, adding nothing to the inherited totals behavior.
 */
using Melnotro.BOM.Schema;
using Melnotro.BOM.Transforms;

namespace Melnotro.ActiveBOM.Transforms
{
    internal sealed class ActiveBomTotalsTransform : TotalsTransform
    {
        public static IBomSchemaTransform Default => new ActiveBomTotalsTransform();

        public ActiveBomTotalsTransform()
        {
        }
    }
}
