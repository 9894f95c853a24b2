/*
 * Exports an invalidator class under a contract derived from the item type it serves, so the
 * assistant can resolve it from that type.
 */
using System;
using System.ComponentModel.Composition;

namespace Melnotro.Designer.SystemDesign.Assistants.GraphicalAssistants.Invalidators
{
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class)]
    public class GraphicalInvalidatorAttribute : ExportAttribute
    {
        public GraphicalInvalidatorAttribute(Type itemType) : base(GetContractByType(itemType), typeof(IGraphicalInvalidator))
        {
            ItemType = itemType;
        }

        public Type ItemType { get; }

        public static string GetContractByType(Type itemType)
        {
            // Type.ToString gives the full type name, so ModuleEntry yields its
            // namespace-qualified name followed by "Hubs".
            return $"{itemType}Hubs";
        }
    }
}
