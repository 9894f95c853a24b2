/*
 * Returns the default style provider for a given document item type.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.DefaultsStyles;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Styles
{
    public interface IDefaultStyleProviderFactory
    {
        IDefaultStyleProvider GetProvider(DrawingDocumentItemType itemType);
    }
}
