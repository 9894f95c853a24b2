/*
 * Validation rule that fails when an item's bounds intersect the bounds of any sibling whose type
 * is in a configured list. The item itself is excluded from the comparison.
 */
using System.Linq;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Validations.Rules
{
    public sealed class NeighborhoodIntersectionsRule : Rule<DrawingDocumentItem>
    {
        private const string ErrorMessage = "Item is intersects with neighbors";

        /// <summary>
        /// If no types are given, no sibling is ever compared and the rule always passes.
        /// </summary>
        private readonly DrawingDocumentItemType[] neighborhoodTypes;

        public NeighborhoodIntersectionsRule(string propertyName, params DrawingDocumentItemType[] types)
            : base(propertyName, ErrorMessage)
        {
            this.neighborhoodTypes = types;
        }

        public override bool Apply(DrawingDocumentItem item)
        {
            var validationArea = item.GetBounds();

            // Items without an items-host parent have no siblings to check, so they pass.
            if (!(item.Parent is ItemsHostDrawingDocumentItem parent))
            {
                return true;
            }

            // The item is excluded by reference. All returns true on an empty sequence, so an item
            // with no same-type neighbors passes.
            return parent
                .Children
                .Where(i => i != item && this.neighborhoodTypes.Contains(i.ItemType))
                .ToArray()
                .All(i => !i.GetBounds().IntersectsWith(validationArea));
        }
    }
}
