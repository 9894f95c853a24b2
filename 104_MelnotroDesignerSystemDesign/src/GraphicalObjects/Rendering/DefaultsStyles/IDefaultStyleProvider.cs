/*
 * Applies default styling from a DocumentDefault to a document item. CanApply lets a caller check
 * whether this provider handles an item type before calling Apply.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.DefaultsStyles
{
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
    using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;

    public interface IDefaultStyleProvider
    {
        bool CanApply(DrawingDocumentItemType type);

        void Apply(DrawingDocumentItem item, DocumentDefault defaults);
    }
}
