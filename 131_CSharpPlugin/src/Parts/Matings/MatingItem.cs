using CSharpPlugin.ViewerCallback;

namespace CSharpPlugin.Parts.Matings
{
    /// <summary>
    /// Object that represents one mating object. Contains identification data (part, component, face)
    /// </summary>
    public class MatingItem
    {
        public int SuperassemblyUID { get; set; }
        public int ComponentUID { get; set; }
        public int FaceNum { get; set; }
        public int FaceGlyphIndex { get; set; }

        public MatingItem()
        {
        }

        public MatingItem(ImportedMatingItem importedMatingItem)
        {
            SuperassemblyUID = importedMatingItem.SuperassemblyUID;
            ComponentUID = importedMatingItem.ComponentUID;
            FaceNum = importedMatingItem.FaceNum;
            FaceGlyphIndex = importedMatingItem.FaceGlyphIndex;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="copyFrom">Copy from</param>
        public MatingItem(MatingItem copyFrom)
        {
            InitFrom(copyFrom);
        }

        /// <summary>
        /// Internal initialization
        /// </summary>
        /// <param name="from">Copy from</param>
        public void InitFrom(MatingItem from)
        {
            SuperassemblyUID = from.SuperassemblyUID;
            ComponentUID = from.ComponentUID;
            FaceNum = from.FaceNum;
            FaceGlyphIndex = from.FaceGlyphIndex;
        }

        /// <summary>
        /// The equality checker
        /// </summary>
        /// <param name="equalsTo">Check equality with object</param>
        /// <returns>true if objects are equal</returns>
        public bool IsEquals(MatingItem equalsTo)
        {
            if (equalsTo.SuperassemblyUID != SuperassemblyUID)
            {
                return false;
            }
            if (equalsTo.ComponentUID != ComponentUID)
            {
                return false;
            }
            if (equalsTo.FaceNum != FaceNum)
            {
                return false;
            }
            if (equalsTo.FaceGlyphIndex != FaceGlyphIndex)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Serialize class object to string for sending it to viewer as selection string
        /// </summary>
        /// <returns>Serialized string</returns>
        public string ToSelectionStr()
        {
            // The leading 1 is a fixed first field of the viewer selection format. For example,
            // uids 3,4 with face 5 and glyph 6 give "|1,3,4,5,6|".
            return string.Format("|{0},{1},{2},{3},{4}|", 1, SuperassemblyUID, ComponentUID, FaceNum, FaceGlyphIndex);
        }

        /// <summary>
        /// Serialize class object to string for sending it to export
        /// </summary>
        /// <returns>Serialized string</returns>
        public string ToStr()
        {
            // Same four fields as the selection string, but with no leading field and no bars. For
            // example, "3,4,5,6".
            return SuperassemblyUID + "," + ComponentUID + "," + FaceNum + "," + FaceGlyphIndex;
        }
    }
}
