/*
 * COM import interface for a schematic circuit, extending IZDG_SchObject with its sheet nodes as
 * an enumeration and an indexer that returns a single sheet node by number.
 */
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Runtime.CompilerServices;
using System.Security;

namespace Lordalia.DB
{
    [TypeIdentifier]
    [CompilerGenerated]
    [Guid("467F0550-DC3A-11D2-805D-00E0290A9399")]
    [ComImport]
    public interface IZDG_SchCircuit : IZDG_SchObject
    {
        [DispId(1610809346)]
        IZDG_SchEnumObjects SheetNodes {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(1610809346)]
            get;
        }

        /// <summary>
        /// Exposed to COM as SheetNode; LordaliaCategorisationController passes it a number parsed
        /// from a sheet ID to find the sheet to open by name.
        /// </summary>
        [DispId(1610809347)]
        [IndexerName("SheetNode")]
        IZDG_SchSheetNode this[[In] int number] {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(1610809347)]
            get;
        }
    }
}
