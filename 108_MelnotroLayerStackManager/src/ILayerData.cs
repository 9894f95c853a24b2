/*
 * Plain layer data shared by stored definitions and by placed layers (ILayer extends it): a name
 * and three flags.
 */
namespace Melnotro.LayerStackManager
{
    using System;
    using Melnotro.ExtensibleLibraries;

    public interface ILayerData : IEntityDefinition
    {
        string Name { get; }
        Boolean IsEnabled { get; }
        Boolean IsShared { get; }
        Boolean HasPrimitives { get; }
    }
}
