/*
 * Reports one symmetry mismatch: the property compared, the two layers with their differing
 * values, and a description.
 */
namespace Melnotro.LayerStackManager
{
    using Melnotro.ExtensibleLibraries;

    public interface ILayerSymmetryError
    {
        ILayerStack Stack { get; }
        IPropertyMetadata Property { get; }

        ILayer Layer1 { get; }
        object Value1 { get; }

        ILayer Layer2 { get; }
        object Value2 { get; }
        
        string Description { get; }
    }
}
