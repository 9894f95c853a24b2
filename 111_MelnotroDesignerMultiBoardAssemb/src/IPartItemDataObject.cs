/*
 * Data object that belongs to a part and links back to that part's data.
 */
namespace Melnotro.Designer.MultiBoardAssembly.Contracts
    {
    public interface IPartItemDataObject : IDataObject
        {
        IPartDataObject ParentPartData { get; }
        }
    }
