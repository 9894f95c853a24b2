/*
 * Serialized source type: Local is 0 and Managed is 1.
 */
using Melnotro.Designer.SystemDesign.Services.Serialization;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1
{
    public enum SourceTypeData
    {
        Local,
        Managed
    }
}
