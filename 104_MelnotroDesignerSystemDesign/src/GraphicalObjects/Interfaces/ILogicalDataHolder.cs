/*
 * An object that carries a gettable and settable BaseLogicalObject.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Interfaces
{
    public interface ILogicalDataHolder
    {
        BaseLogicalObject LogicalObject { get; set; }
    }
}
