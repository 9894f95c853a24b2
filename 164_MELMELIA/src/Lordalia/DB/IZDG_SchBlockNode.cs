/*
 * COM import interface for a schematic block node, extending IZDG_SchObject with read-only
 * properties: a reference string, whether an instance exists, the sheet nodes below it as an
 * enumeration, a sheet node count, and a hierarchy ID string. Every getter is an InternalCall stub
 * reached through its DispId.
 */
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Runtime.CompilerServices;
using System.Security;

namespace Lordalia.DB
{
    [TypeIdentifier]
    [Guid("4A7D4DC0-DC3A-11D2-805D-00E0290A9399")]
    [CompilerGenerated]
    [ComImport]
    public interface IZDG_SchBlockNode : IZDG_SchObject
    {
        [DispId(1610809350)]
        string Reference {
            // The BSTR returned by the COM getter is marshalled to a managed string.
            [DispId(1610809350), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1610809351)]
        bool HasInstance {
            [DispId(1610809351), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The enumeration comes back as a COM interface pointer, marshalled as
        /// IZDG_SchEnumObjects.
        /// </summary>
        [DispId(1610809354)]
        IZDG_SchEnumObjects SheetNodes {
            [DispId(1610809354), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1610809356)]
        int SheetNodeCount {
            [DispId(1610809356), MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(1610809358)]
        string HierarchyIdString {
            [DispId(1610809358), MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
