/*
 * Behaviour that carries the drawing item a tool works on, or null when created with no item.
 * Release does nothing here and can be overridden.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours
{
    public class DrawingToolBehaviour : BehaviourBase
    {
        public DrawingToolBehaviour()
        {
            DrawingItem = null;
        }

        public DrawingToolBehaviour(DrawingDocumentItem item)
        {
            DrawingItem = item;
        }

        public DrawingDocumentItem DrawingItem { get; }

        public virtual void Release()
        {          
        }
    }
}
