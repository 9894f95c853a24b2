/*
 * Backs the component reference point entry with one color (Color2) and a visibility flag, both
 * kept in Board.GraphicalConfiguration2D. Only Color2 is overridden, so Color1 keeps what
 * SystemColorModel supplies.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
    public class ComponentReferencePointColorModel : SystemColorModel
    {
        private const string ComponentReferencePointColorName = "Component Reference Point";
        public ComponentReferencePointColorModel(Infra.BoardModel boardModel) : base(boardModel, ComponentReferencePointColorName) { }

        public override uint Color2
        {
            get { return Board.GraphicalConfiguration2D.GetState_ComponentRefPointColor(); }
            set
            {
                Board.GraphicalConfiguration2D.SetState_ComponentRefPointColor(value);
                // RefreshViewAndSetModified redraws and also marks the document modified, unlike
                // setters that call RefreshView only.
                Board.RefreshViewAndSetModified();
            }
        }

        public override bool IsVisible
        {
            get { return Board.GraphicalConfiguration2D.GetState_ShowComponentRefPoint(); }
            set
            {
                Board.GraphicalConfiguration2D.SetState_ShowComponentRefPoint(value);
                Board.RefreshViewAndSetModified();
            }
        }

        public override bool CanBeHidden { get { return true; } }
    }
}
