/*
 * Edits an existing arc by dragging a control point or the whole object. OnMouseMove picks a point
 * strategy from the dragged control point index and from whether left Ctrl is held. OnBeginEdit
 * snapshots the arc's geometry in SavedState. OnEndEdit puts the snapshot back on the model and
 * then re-applies the edited values as property commands, so the change goes through the
 * document's command context. Either mouse-button handler can end the edit.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Arc.PointEditors;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.PropertySets;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Arc
{
    [Export(typeof (IDrawingItemEditor))]
    internal class ArcDrawingItemEditor : ArcDrawingItemEditorBase
    {
        /// <summary>
        /// One instance, shared by both maps and by whole-object drags; it moves the whole arc.
        /// </summary>
        private static readonly IControlPointEditStrategy CenterPointEditor = new CenterPointEditStrategy();

        /// <summary>
        /// Keys are control point indices as given in MouseDraggingControlPointIndex: 0 centre, 1
        /// first end, 2 second end, 3 middle.
        /// </summary>
        private static readonly Dictionary<int?, IControlPointEditStrategy> ControlPointEditors =
            new Dictionary<int?, IControlPointEditStrategy>
            {
                { 1, new FirstExtremePointEditStrategy() },
                { 2, new SecondExtremePointEditStrategy() },
                { 3, new MiddlePointEditStrategy() },
                { 0, CenterPointEditor }
            };
        /// <summary>
        /// Used while left Ctrl is held. End points then rotate and scale the whole arc, and the
        /// middle point rebuilds the circle through both ends.
        /// </summary>
        private static readonly Dictionary<int?, IControlPointEditStrategy> ControlPointEditorsOnCtrl =
            new Dictionary<int?, IControlPointEditStrategy>
            {
                { 1, new ExtremePointEditStrategy(1) },
                { 2, new ExtremePointEditStrategy(2) },
                { 3, new MiddlePointCreationStrategy() },
                { 0, CenterPointEditor }
            };

        /// <summary>
        /// Offset from the cursor to the arc centre, caught on the first move of each drag;
        /// UndefinedVector means not yet caught.
        /// </summary>
        private Vector controlPointShift = VectorExtensions.UndefinedVector;

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            return base.CanEdit(data) &&
                   (data.HasItemType(DrawingDocumentItemType.Arc) ||
                    data.HasItemType(DrawingDocumentItemType.Arc3)) &&
                   (data.EditingMode == DrawingItemEditingMode.ControlPointDrag ||
                    data.EditingMode == DrawingItemEditingMode.ObjectDrag);
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);
            controlPointShift = VectorExtensions.UndefinedVector;
            // Every geometric property is traced, so undoing and re-applying covers the full
            // shape; Store takes the values before any change.
            SavedState.Trace(item => item.ExtremePoint1);
            SavedState.Trace(item => item.ExtremePoint2);
            SavedState.Trace(item => item.MiddlePoint);
            SavedState.Trace(item => item.CenterPoint);
            SavedState.Trace(item => item.Radius);
            SavedState.Trace(item => item.IsClockwiseAngle);
            SavedState.Trace(item => item.StartAngle);
            SavedState.Trace(item => item.EndAngle);
            SavedState.Store(Model);
        }

        /// <summary>
        /// A press off the current page or away from any item cancels the edit; otherwise the drag
        /// goes on.
        /// </summary>
        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            var hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.PagesOnly);
            if (!IsCurrentPageSpec.IsSatisfiedBy(hitTestResult) ||
                hitTestResult.DrawingItem == null)
            {
                OnEndEdit(true);
                return true;
            }
            return true;
        }

        /// <summary>
        /// Releasing on the current page commits; releasing elsewhere cancels.
        /// </summary>
        public override bool OnLeftMouseButtonUp(Point cursorLocationInWindow)
        {
            var hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.PagesOnly);
            if (!IsCurrentPageSpec.IsSatisfiedBy(hitTestResult))
            {
                OnEndEdit(true);
                return true;
            }

            OnEndEdit(false);
            return true;
        }

        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            var hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.PagesOnly);
            // Moves are ignored unless the cursor is on the page holding the edited item.
            if (hitTestResult.Page == null || hitTestResult.Page != EditingItemRenderer.DrawingItem.Page)
            {
                return false;
            }
            var snapPoint = GetSnapPoint(hitTestResult);
            
            HighlightSnaps(snapPoint);
            var editingPoint = GetEditingPoint(hitTestResult.PointOnPage, snapPoint,
                hitTestResult.Page.SheetProperties);
            if (controlPointShift.Equals(VectorExtensions.UndefinedVector))
            {
                // Example: centre (10,10), first point (12,15), shift (-2,-5); the cursor later at
                // (20,20) puts the centre at (18,15), so the arc keeps its grip offset.
                controlPointShift = Model.CenterPoint - editingPoint;  
            }
            
            var controlPointEditor = CenterPointEditor;
            var controlPointIndex = ItemEditingData.MouseDraggingControlPointIndex;
            // With no index (object drag) the centre editor is kept and the shift is added. With
            // Ctrl and a match in the Ctrl map, that strategy is used. Otherwise the normal map is
            // tried. If neither map matches, TryGetValue leaves the editor null and nothing is
            // edited.
            if (controlPointIndex == null || (!Keyboard.IsKeyDown(Key.LeftCtrl) || !ControlPointEditorsOnCtrl.TryGetValue(controlPointIndex, out controlPointEditor)) &&
                !ControlPointEditors.TryGetValue(controlPointIndex, out controlPointEditor))
            {
                editingPoint += controlPointShift;
            }

            Model.BeginInitialize();
            controlPointEditor?.EditPoint(Model, editingPoint);
            Model.EndInitialize(true);
            return true;
        }

        /// <summary>
        /// Puts the SavedState snapshot back on the model. When the edit was not cancelled and the
        /// values differ, it runs commands that move the model to the edited values.
        /// </summary>
        public override void OnEndEdit(bool cancel)
        {
            try
            {
                // Despite its name, this clone keeps the values as edited, taken before the model
                // is reset.
                var initialState = SavedState.Clone();
                initialState.Store(Model);
                
                Model.BeginInitialize();
                // The model goes back to its pre-edit values so the commands below can make the
                // change themselves.
                SavedState.ApplyTo(Model);
                Model.EndInitialize(false);
                
                EditingData.UI.Editing.HighlightedItems = null;
                if (cancel || initialState.EqualsWith(Model))
                {
                    return;
                }
                
                MultiCommand command = new MultiCommand();
                // Property commands move the model from its restored values to the edited ones
                // kept in initialState.
                command.AddCommands(PropertyCommandService.GetCommands(Model, initialState));
                command.AddCommand(new InvalidateVisualCommand(this, Model));
                Model.Document.CommandContext.Execute(command);
            }
            finally
            {
                base.OnEndEdit(cancel);
            }
        }

        /// <summary>
        /// False also when snapping is off, because GetSnapPoint then returns null.
        /// </summary>
        public override bool HasSnapPointsAround(DrawingHitTestResult hitTestResult)
        {
            var snapPoint = GetSnapPoint(hitTestResult);
            return snapPoint != null;
        }

        /// <summary>
        /// Moves the whole arc by the given vector through the centre strategy, so radius and
        /// angles stay the same.
        /// </summary>
        public void MoveItem(Vector shift)
        {
            CenterPointEditor.EditPoint(Model, Model.CenterPoint + shift);
        }
    }
}
