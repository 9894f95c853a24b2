using System;
using MELMELIA.IO;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Defines the source of BOM assignments for attributes that a loaded from a Bom or Netlist.
    /// This allows BOM assignments to be split across different netlist or bom files. 
    /// </summary>
    public class BomSource : IEquatable<BomSource>, IProjectFile
    {
        /// <summary>
        /// Shared instance for "no source" with a null file; comparisons go through Equals because
        /// ToSerializable would fail on its null File.
        /// </summary>
        public static BomSource Null { get; } = new BomSource(null, BomSourceType.None);
        public MelmeliaFile File { get; }

        /// <summary>
        /// Determines the type of file information that should be extracted from the file during the BOM assignment.
        /// </summary>
        public BomSourceType Type { get; }

        /// <summary>
        /// Indicates that the description field of the BOM or Schematic should be parsed to find parameter fufilments.
        /// </summary>
        public bool ExtractFromDescription { get; }

        public BomSource(MelmeliaFile file, BomSourceType type, bool extractFromDescription)
        {
            File = file;
            Type = type;
            ExtractFromDescription = extractFromDescription;
        }

        /// <summary>
        /// Description parsing is on by default.
        /// </summary>
        public BomSource(MelmeliaFile file, BomSourceType type)
            : this(file, type, true)
        {
        }
        
        public BomSource(BomSource other)
            : this(other.File, other.Type, other.ExtractFromDescription)
        {
        }

        /// <summary>
        /// The stored path is relative to the project, so the file is created at the IO root and
        /// then translated into the board's IO context.
        /// </summary>
        public BomSource(SerializableBomSource source, IIoContext boardIo) : 
            this(GetFileInBoardContext(source.FilePath, boardIo, source.Type), source.Type, source.ExtractFromDescription)
        {
        }

        private static MelmeliaFile GetFileInBoardContext(string projectFilePath, IIoContext boardIo, BomSourceType type)
        {
            var topLevelFile = boardIo.Root.CreateFile(projectFilePath, type.ToMelmeliaFileType());
            return topLevelFile.TranslateTo(boardIo);
        }

        public SerializableBomSource ToSerializable()
        {
            // Only the project-relative file name is stored, mirroring the loading constructor.
            return new SerializableBomSource(File.ProjectFileName, Type, ExtractFromDescription);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BomSource);
        }

        public override int GetHashCode()
        {
            // Uses the same three fields as Equals, so equal sources hash alike.
            return HashCode.Combine(File, Type, ExtractFromDescription);
        }

        public bool Equals(BomSource other)
        {
            if (other == null) return false;
            if (Type != other.Type) return false;
            if (!Equals(File, other.File)) return false;
            if (ExtractFromDescription != other.ExtractFromDescription) return false;

            return true;
        }

        public void Accept(ProjectFileVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override string ToString() => $"{Type}: {File}";
    }

    public static class BomSourceTypeExtensions
    {
        public static MelmeliaFileType ToMelmeliaFileType (this BomSourceType bomSourceType)
        {
            switch (bomSourceType)
            {
                case BomSourceType.BomFile:
                    return MelmeliaFileType.Bom;

                case BomSourceType.Schematic:
                    // A schematic source is read as an Melnotro PCB document.
                    return MelmeliaFileType.MelnotroPcbDoc;

                case BomSourceType.Netlist:
                    return MelmeliaFileType.NetList;

                // Unmapped types, including None, give no file type.
                default: return MelmeliaFileType.None;
            }
        }
    }
}
