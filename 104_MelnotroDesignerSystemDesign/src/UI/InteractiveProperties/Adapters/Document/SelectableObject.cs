/*
 * Shows a set of drawing item types as one selectable option with a description, backed by the
 * document's SelectableObjects list. The option counts as selected if any of its types is in the
 * list. Selecting adds all of its types and clearing removes each of them.
 */
using System.Linq;
using Rt_SystemDesign;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Document
{
    public class SelectableObject : ISelectableObject
    {
        private readonly DrawingDocumentItemType[] itemTypes;
        private readonly DrawingDocument drawingDocument;
        private readonly string description;

        /// <summary>
        /// With no item types passed, GetIsSelected is always false and the setter changes nothing.
        /// </summary>
        public SelectableObject(DrawingDocument document, string description, params DrawingDocumentItemType[] itemTypes)
        {
            this.itemTypes = itemTypes;
            this.description = description;
            this.drawingDocument = document;
        }

        public string GetDescription()
        {
            return this.description;
        }

        public bool GetIsSelected()
        {
            // A single type in the list is enough to report the whole option as selected.
            return this.itemTypes.Any(itemType => this.drawingDocument.SelectableObjects.Contains(itemType));
        }

        public void SetIsSelected(bool value)
        {
            if (value)
            {
                this.drawingDocument.SelectableObjects.AddRange(this.itemTypes);
            }
            else
            {
                // Removal goes type by type, so clearing one option also removes its types when
                // another option shares them.
                foreach (var itemType in this.itemTypes)
                {
                    this.drawingDocument.SelectableObjects.Remove(itemType);
                }
            }
        }
    }
}
