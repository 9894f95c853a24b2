using CSharpPlugin.ViewerCallback;

namespace CSharpPlugin
{
    /// <summary>
    /// One selected object of the 3D view: a board (assembly), a component of it, or a face.
    /// </summary>
    public class Selection
    {
        /// <summary>Face is 1, as in the viewer's face selection string (MatingItem.ToSelectionStr).</summary>
        public enum SelectionType : int
        {
            FACE = 1,
            COMPONENT = 2,
            ASSEMBLY = 3
        }

        public SelectionType TypeOfSelection { get; set; }
        public int SuperassemblyUID { get; set; }
        public int ComponentUID { get; set; }
        public int FaceNum { get; set; }
        public int FaceGlyphIndex { get; set; }

        public Selection()
        {
        }

        public Selection(ImportedSelection imported)
        {
            TypeOfSelection = (SelectionType)imported.TypeOfSelection;
            SuperassemblyUID = imported.SuperassemblyUID;
            ComponentUID = imported.ComponentUID;
            FaceNum = imported.FaceNum;
            FaceGlyphIndex = imported.FaceGlyphIndex;
        }
    }
}
