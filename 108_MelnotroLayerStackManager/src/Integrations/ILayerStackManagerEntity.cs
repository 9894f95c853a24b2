/*
 * The base type the integration service passes around; it reports its object type and unit
 * preferences.
 */
namespace Melnotro.LayerStackManager.Integrations
{
    using Melnotro.Data.Dimensional;

    public interface ILayerStackManagerEntity
    {
        ObjectType GetEntityType();

        DimPreferences DimPreferences { get; }
    }
}
