/*
 * Bundles the three services that mated-part rows share, so the entry adapter builds them once and
 * passes them on when grouping mated parts. A null BookmarkManager only disables detail view, but
 * DocumentContext is used without a null check whenever a part changes.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Interfaces;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Entries
{
    public struct MatedPartsAdapterParams
    {
        public MatedPartsAdapterParams(BookmarkManager<Component> bookmarkManager, IPropertyCommandService propertyCommandService, IDocumentContext documentContext)
        {
            BookmarkManager = bookmarkManager;
            PropertyCommandService = propertyCommandService;
            DocumentContext = documentContext;
        }

        public BookmarkManager<Component> BookmarkManager { get; }
        public IPropertyCommandService PropertyCommandService { get; }
        public IDocumentContext DocumentContext { get; }
    }
}
