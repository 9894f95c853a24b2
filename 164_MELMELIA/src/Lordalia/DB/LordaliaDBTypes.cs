// Schematic database interfaces of the Lordalia design editor that the add-in's embedded interop types name but do not declare.
using System.Collections;
using System.Runtime.CompilerServices;

namespace Lordalia.DB
{
    /// <summary>Base of the schematic database objects.</summary>
    public interface IZDG_SchObject
    {
        string IdString { get; }
        string HierarchyIdString { get; }
    }

    /// <summary>A drawn object; its property values are read by name.</summary>
    public interface IZDG_SchFigure : IZDG_SchObject
    {
        [IndexerName("PropertyValue")]
        string this[string Name] { get; }
    }

    /// <summary>A counted collection of schematic objects.</summary>
    public interface IZDG_SchEnumObjects : IEnumerable
    {
        int Count { get; }
        object this[int index] { get; }
    }

    public interface IZDG_SchSheetNode : IZDG_SchObject
    {
        string Name { get; }
        IZDG_SchEnumObjects BlockNodes { get; }
    }

    public interface IZDG_SchSchemaSheet : IZDG_SchObject
    {
        string Name { get; }
        int ComponentCount { get; }
        IZDG_SchEnumObjects Components { get; }
        IZDG_SchEnumObjects Nets { get; }
    }

    public interface IZDG_SchNet : IZDG_SchObject
    {
        string NetLabel { get; }
        int SegmentCount { get; }
        IZDG_SchEnumObjects Segments { get; }
        IZDG_SchEnumObjects Connections { get; }
    }

    public interface IZDG_SchNetSegment : IZDG_SchFigure
    {
        int Color { get; }
        int LineWidth { get; }
    }

    public enum ZDG_SCH_BLOCK_TYPE { }
}
