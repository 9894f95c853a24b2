/*
 * A document that can report its currently selected integration entities as an array.
 */
namespace Melnotro.LayerStackManager.Integrations.Document
{
    public interface ILayerStackServerDocument
    {
        ILayerStackManagerEntity[] GetSelectedEntities();
    }
}
