/*
 * Extends the infrastructure logical object with a get-only Document property of type
 * LogicalDocument.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces
{
    public interface ILogicalDocumentItem : Melnotro.Infrastructure.Interfaces.ILogicalObject
    {
        LogicalDocument Document { get; }
    }
}
