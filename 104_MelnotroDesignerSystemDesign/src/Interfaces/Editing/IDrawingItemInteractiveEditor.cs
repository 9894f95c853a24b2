/*
 * Extends item editors with input handling for mouse buttons, mouse movement, the wheel and keys.
 * Each handler receives the cursor location in window coordinates and returns a bool. Flags tell
 * callers whether document deactivation, Escape or a right click stops editing. Further flags say
 * whether mouse capture or a grid cursor is needed, whether creation repeats after this edit, and
 * whether editing has started.
 */
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using System.Windows;
using System.Windows.Input;

namespace Melnotro.Designer.SystemDesign.Interfaces.Editing
{
    public interface IDrawingItemInteractiveEditor : IDrawingItemEditor
    {
        bool OnLeftMouseButtonDown(Point cursorLocationInWindow);

        bool OnLeftMouseButtonUp(Point cursorLocationInWindow);

        bool OnRightMouseButtonDown(Point cursorLocationInWindow);

        bool OnRightMouseButtonUp(Point cursorLocationInWindow);

        bool OnMouseMove(Point cursorLocationInWindow);

        bool OnMouseWheel(int delta, Point cursorLocationInWindow);

        bool OnKeyDown(Key key, Point cursorLocationInWindow);

        bool OnKeyUp(Key key, Point cursorLocationInWindow);

        bool DocumentDeactivationStopsEditing { get; }
        
        bool EscapePressStopsEditing { get; }

        bool RightMouseClickStopsEditing { get; }

        bool NeedsMouseCapture { get; }

        void OnDocumentDeactivated();

        bool NeedGridCursor { get; }

        /// <summary>
        /// Checks the given hit-test result for nearby snap points.
        /// </summary>
        bool HasSnapPointsAround(DrawingHitTestResult hitTestResult);

        bool RepeatCreationAfterThisFinishes { get; }

        bool HasEditingStarted { get; }
    }
}
