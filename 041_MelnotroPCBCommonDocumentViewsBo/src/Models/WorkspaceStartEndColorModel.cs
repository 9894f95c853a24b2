/*
 * Exposes the workspace begin and end colors as Color1 and Color2 for either the 2D or the 3D
 * view. The constructor argument fixes that choice once and also picks the display name.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
    public class WorkspaceStartEndColorModel : SystemColorModel
    {
        private const string WorkspaceStartEnd2DColorName = "Workspace in 2D Mode Start/End";
        private const string WorkspaceStartEnd3DColorName = "Workspace in 3D Mode Start/End";
        /// <summary>
        /// Assigned only in the constructor, so an instance stays bound to either
        /// GraphicalConfiguration2D or GraphicalConfiguration3D for its lifetime.
        /// </summary>
        private bool is3DWorkspace;

        public WorkspaceStartEndColorModel(Infra.BoardModel boardModel, bool is3DWorkspace = false)
            : base(boardModel, is3DWorkspace ? WorkspaceStartEnd3DColorName : WorkspaceStartEnd2DColorName)
        {
            this.is3DWorkspace = is3DWorkspace;
        }

        public override uint Color1
        {
            get { return is3DWorkspace ? Board.GraphicalConfiguration3D.GetState_WorkspaceBeginColor() :
                                         Board.GraphicalConfiguration2D.GetState_WorkspaceBeginColor(); }
            // Writes go to the same configuration the getter reads. For example, a 3D instance
            // stores the begin color in GraphicalConfiguration3D and never touches the 2D one.
            // RefreshView follows either branch.
            set
            {
                if (is3DWorkspace)
                    Board.GraphicalConfiguration3D.SetState_WorkspaceBeginColor(value);
                else
                    Board.GraphicalConfiguration2D.SetState_WorkspaceBeginColor(value);
                Board.RefreshView();
            }
        }

        public override bool HasColor1 { get { return true; } }

        public override uint Color2
        {
            get { return is3DWorkspace ? Board.GraphicalConfiguration3D.GetState_WorkspaceEndColor() :  
                                         Board.GraphicalConfiguration2D.GetState_WorkspaceEndColor(); }
            set
            {
                if (is3DWorkspace)
                    Board.GraphicalConfiguration3D.SetState_WorkspaceEndColor(value);
                else
                    Board.GraphicalConfiguration2D.SetState_WorkspaceEndColor(value);
                Board.RefreshView();
            }
        }
    }
}
