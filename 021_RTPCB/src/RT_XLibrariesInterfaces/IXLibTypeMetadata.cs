/*
 * Describes a library type for COM callers. It exposes the type's identity and source, and its
 * base type both as an id string and as an IXLibTypeMetadata object. Inherited types and
 * properties come as string-keyed read-only dictionaries, alongside abstract and read-only flags,
 * localized labels, display-name formatting data and a category id. Every member except IsOfType
 * is a parameterless getter; IsOfType takes a type id as a BSTR and returns a one-byte boolean.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_XLibrariesInterfaces
{    
    [Guid("9CECDEF7-931E-4ABE-902C-2B2317666BF2"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IXLibTypeMetadata : IXLibObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Id();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_TypeName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Source();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_BaseTypeId();

        /// <summary>
        /// Returns the same interface type, so a caller can step from a type to its base and keep
        /// calling this to walk up the chain.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibTypeMetadata GetState_BaseType();

        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibReadOnlyDictionaryByString GetState_InheritedTypes();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAbstract();        

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsMetadataReadOnly();

        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibLString GetState_DisplayName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ActualDisplayName();

        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibLString GetState_Description();

        int GetState_DefaultOrdering();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DisplayNamePropertyList();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DisplayNameFormat();

        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibReadOnlyDictionaryByString GetState_Properties();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_CategoryId();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsOfType([In][MarshalAs(UnmanagedType.BStr)] string argTypeId);
    }
}
