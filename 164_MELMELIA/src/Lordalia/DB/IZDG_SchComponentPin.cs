/*
 * COM import interface for a pin on a schematic component, extending IZDG_SchFigure with its
 * owning object and a string-keyed property indexer exposed as PropertyValue. LordaliaPort
 * requires Owner to be an IZDG_SchComponent and reads pinLabel through the indexer.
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
    [Guid("5B3571F0-DC3A-11D2-805D-00E0290A9399")]
    [ComImport]
    public interface IZDG_SchComponentPin : IZDG_SchFigure
    {
        /// <summary>
        /// Typed as the base IZDG_SchObject, so callers must test its type before using component
        /// members.
        /// </summary>
        [DispId(1610743810)]
        IZDG_SchObject Owner {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(1610743810)]
            get;
        }

        [DispId(1610874891)]
        [IndexerName("PropertyValue")]
        string this[[In] [MarshalAs(UnmanagedType.BStr)] string Name] {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(1610874891)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610874891)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
