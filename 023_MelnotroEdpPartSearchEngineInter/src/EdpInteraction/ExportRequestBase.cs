/*
 * Empty abstract base through which ISupplyDataInserter receives export requests.
 */
namespace Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction
{
    public abstract class ExportRequestBase
    {
        protected ExportRequestBase()
        {
        }
    }
}
