/*
 * Data object for a component group, identified by the board side its Filter selects.
 */
namespace Melnotro.Designer.MultiBoardAssembly.Contracts
    {
    public interface IComponentGroupDataObject : IDataObject
    {
        ComponentGroupFilter Filter { get; }
    }
    }
