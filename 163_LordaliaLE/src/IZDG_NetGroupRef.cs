/*
 * Declares the COM-imported interface for a net group reference. Besides the type code, owner,
 * validity, ID string and name-keyed property shared with the other reference interfaces, it
 * reaches the group's category and display name, and it exposes the group's nets in two ways.
 * ENets hands back all of them in one VARIANT. get_ENet looks up one net by name and returns it
 * typed as IZDG_ENetRef. ENetCount gives the count as a plain int.
 */
namespace Lordalia.LE {
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// TypeLibType 4160 marks the interface as dual and dispatchable. Its vtable slots follow
    /// declaration order, so inserting a member anywhere but the end would shift every later slot.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("6F9F0084-5748-4EDA-B2AB-698CB1F0E737")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    public interface IZDG_NetGroupRef : IZDG_ENetDBObject {
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        [System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_ESCH_OBJECT_TYPE")]
        ZDG_ESCH_OBJECT_TYPE objectType {
            [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.ComAliasNameAttribute("Lordalia.LE.ZDG_ESCH_OBJECT_TYPE")]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        IZDG_ESchObject Owner {
            [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809344)]
        bool isValid {
            [System.Runtime.InteropServices.DispIdAttribute(1610809344)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809345)]
        string ObjectId {
            [System.Runtime.InteropServices.DispIdAttribute(1610809345)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809346)]
        [System.Runtime.CompilerServices.IndexerNameAttribute("Property")]
        string this[[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string propertyName] {
            [System.Runtime.InteropServices.DispIdAttribute(1610809346)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Category comes back as an interface pointer typed IZDG_CategoryRef. Its dispatch ID
        /// 1610874880 (0x60040000) starts the third block of IDs, after the shared members.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874880)]
        IZDG_CategoryRef Category {
            [System.Runtime.InteropServices.DispIdAttribute(1610874880)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// UnmanagedType.Struct marshals the result as a VARIANT, so ENets arrives as a plain
        /// object whose runtime type depends on what the native side puts in it. Callers must test
        /// or cast it before use.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874881)]
        object ENets {
            [System.Runtime.InteropServices.DispIdAttribute(1610874881)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }
        
        /// <summary>
        /// ENetCount is a separate native call, so a count can be had without unpacking the VARIANT
        /// from ENets.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874882)]
        int ENetCount {
            [System.Runtime.InteropServices.DispIdAttribute(1610874882)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        /// <summary>
        /// C# cannot declare a named property that takes a parameter, so the indexed ENet property
        /// is declared through its get accessor. The get_ prefix together with SpecialName marks it
        /// that way, and C# callers write get_ENet(name). The net name goes in as a BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874883)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IZDG_ENetRef get_ENet([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string netName);
        
        /// <summary>
        /// DisplayName is read-only and separate from the name-keyed Property lookup declared
        /// above.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610874884)]
        string DisplayName {
            [System.Runtime.InteropServices.DispIdAttribute(1610874884)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }
    }
}
