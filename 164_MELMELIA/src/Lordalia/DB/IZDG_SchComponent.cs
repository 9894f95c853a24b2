/*
 * COM import interface for a schematic component, extending IZDG_SchFigure with a settable integer
 * type code, its pins as an enumeration, a string-keyed property indexer, ID and hierarchy ID
 * strings, and a settable block type. Getters and setters are InternalCall stubs bound to DispIds,
 * and strings cross in both directions as BSTRs. The indexer supplies the partName and reference
 * values that LordaliaPort copies.
 */
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Runtime.CompilerServices;
using System.Security;

namespace Lordalia.DB
{
    /// <summary>
    /// COM interface to a schematic component; LordaliaPort casts Type to its flags and reads names
    /// through the string indexer.
    /// </summary>
    [TypeIdentifier]
    [CompilerGenerated]
    [Guid("59358A20-DC3A-11D2-805D-00E0290A9399")]
    [ComImport]
    public interface IZDG_SchComponent : IZDG_SchFigure
    {
        /// <summary>
        /// An integer type code whose bits LordaliaPort reads as PortType flags.
        /// </summary>
        [DispId(1610874894)]
        int Type {
            [DispId(1610874894), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            // Writing Type changes the code that LordaliaPort later casts to PortType flags.
            [DispId(1610874894), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(1610874904)]
        IZDG_SchEnumObjects Pins {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(1610874904)]
            get;
        }

        /// <summary>
        /// Exposed to COM as PropertyValue; the key names a component property such as partName or
        /// reference, and the setter writes a new value for that property.
        /// </summary>
        [DispId(1610874907)]
        [IndexerName("PropertyValue")]
        string this[[In] [MarshalAs(UnmanagedType.BStr)] string Name] {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1610874907)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874907)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(1610874926)]
        string IdString {
            [DispId(1610874926), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1610874927)]
        string HierarchyIdString {
            [DispId(1610874927), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Both accessors share one DispId, so reading and writing go through the same COM
        /// property.
        /// </summary>
        [DispId(1610874943)]
        ZDG_SCH_BLOCK_TYPE BlockType {
            [DispId(1610874943), MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1610874943), MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    }
}
