/*
 * Declares a read-only COM interface over a category reference. It gives the reference's
 * ZDG_ESCH_OBJECT_TYPE, its owning IZDG_ESchObject, a validity flag, a string object ID, and a
 * string-keyed Property lookup that returns string values. Every member is a getter, so the
 * interface offers no way to change the reference through it.
 */
namespace Lordalia.DE {
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// TypeLibType 4160 is Dispatchable plus Dual, the same as IZDG_BlockNode.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("EAD79407-3014-440B-AB4E-8445946CBF2A")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((System.Int16)(4160)))]
    public interface IZDG_CategoryRef : IZDG_ENetDBObject {
        
        /// <summary>
        /// objectType and Owner sit in the 1610743808 DispId range ahead of the members numbered
        /// from 1610809344. Since base members must be redeclared first in a ComImport interface,
        /// these two must stay at the top.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_ESCH_OBJECT_TYPE")]
        ZDG_ESCH_OBJECT_TYPE objectType {
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.DE.ZDG_ESCH_OBJECT_TYPE")]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        IZDG_ESchObject Owner {
            [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// isValid opens this interface's own DispId block at 1610809344.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809344)]
        bool isValid {
            [System.Runtime.InteropServices.DispIdAttribute(1610809344)]
            get;
        }
        
        /// <summary>
        /// Unlike IZDG_BlockNode, whose ObjectId is an IZDG_ObjectId interface, this ObjectId is a
        /// BSTR string, so the two are not interchangeable.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809345)]
        string ObjectId {
            [System.Runtime.InteropServices.DispIdAttribute(1610809345)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// IndexerName exposes this indexer as Property, mapping a string key to a string value. C#
        /// callers write reference[key], and the parameter keeps its type-library name
        /// __MIDL__IZDG_ENetDBObject0002 even though callers never use it.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Property")]
        [System.Runtime.InteropServices.DispIdAttribute(1610809346)]
        string this[[System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string __MIDL__IZDG_ENetDBObject0002] {
            [System.Runtime.InteropServices.DispIdAttribute(1610809346)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
    }
}
