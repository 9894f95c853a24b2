/*
 * Base for editors bound to one primitive class T, used both for editing an existing item and for
 * creating a new one. OnBeginEdit resolves or creates the model, prepares an empty property set
 * for T and a current-page specification, and OnEndEdit drops the model and saved state.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing
{
    using System;
    using System.Linq;
    using System.Windows;

    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.Interfaces.Editing;
    using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
    using Melnotro.Designer.SystemDesign.Specifications.GraphicalObjects;
    using Melnotro.Infrastructure.Commands.PropertySets;

    public abstract class DrawingItemEditor<T> : InteractiveDrawingItemEditorBase where T : DrawingDocumentItem
    {
        /// <summary>
        /// Specification for check of drawing item placement on current drawing document page
        /// </summary>
        protected HitTestCurrentPageSpecification IsCurrentPageSpec { get; set; }
        protected T Model { get; set; }
        protected PropertySet<T> SavedState { get; set; }

        protected DrawingItemEditingData ItemEditingData => this.EditingData.EditingItems.FirstOrDefault();

        protected IDrawingItemRenderer EditingItemRenderer => this.ItemEditingData.Renderer;

        protected T EditingItem => (T)this.ItemEditingData.Item;

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            if (data.EditingItems.Length != 1)
            {
                return false;
            }

            Type primitiveType = typeof(T);

            DrawingItemEditingData editingData = data.EditingItems.FirstOrDefault();
            // An existing item must have exactly type T; a subclass of T does not match. In
            // creation mode the item type is instead mapped to its primitive class and compared to
            // T.
            return (editingData?.Item != null && editingData.Item.GetType() == primitiveType) ||
                   (data.EditingMode == DrawingItemEditingMode.Creation && PrimitiveDefaultsService.GetPrimitiveTypeByItemType(editingData.ItemType) == primitiveType);
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);
            // GetModel returns the editing item by default; when it is null, as in creation, a new
            // user primitive is made from the item type and document.
            T model = this.GetModel(data);
            if (model == null)
            {
                model = (T) PrimitiveDefaultsService.CreateUserPrimitive(this.ItemEditingData.ItemType, data.UI.DrawingDocument);
            }

            this.Model = model;

            this.SavedState = this.PropertyAccessorProvider.CreatePropertySet<T>();

            this.IsCurrentPageSpec = new HitTestCurrentPageSpecification(this.Model);
        }

        public override void OnEndEdit(bool cancel)
        {
            // The base call runs first, so EditEnded handlers still see Model and SavedState set.
            base.OnEndEdit(cancel);
            this.Model = null;
            this.SavedState = null;
        }

        protected virtual T GetModel(DrawingDocumentEditingData data)
        {
            return this.EditingItem;
        }

        protected ControlPointData OffsetControlPoint(ControlPointData cp, Vector delta)
        {
            // Keeps the index and moves only the location; for example, (10, 20) with delta (5,
            // -5) gives (15, 15).
            return new ControlPointData() {Index = cp.Index, Location = cp.Location + delta};
        }
    }
}
