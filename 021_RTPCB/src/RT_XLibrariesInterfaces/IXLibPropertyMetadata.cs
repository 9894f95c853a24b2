/*
 * Describes one property of a library type for COM callers. It covers the property's identity,
 * labels and the constraints a value must meet: enum type, collection or set shape, optionality, a
 * read-only flag, free-text allowance, a regular expression with a case flag, dimension and unit
 * data, and minimum, maximum and default values as IXLibValue objects. Every member is a
 * parameterless getter. Because the interface is IUnknown-based, callers bind by vtable slot, so
 * the declared order of methods is part of its binary contract.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_XLibrariesInterfaces
{
    [Guid("D8828909-9AA5-4300-B673-BC04B0AF3C0D"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IXLibPropertyMetadata : IXLibObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibPropertyId GetState_Id();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_PropertyName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Source();

        /// <summary>
        /// I1 marshals the result as a one-byte boolean rather than the four-byte Win32 BOOL a bool
        /// would otherwise become, so the native side must return a single byte.
        /// </summary>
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
        string GetState_PropertyTypeName();

        /// <summary>
        /// The enum type is given here as a BSTR id and, through the next getter, as an
        /// IXLibEnumTypeMetadata interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_EnumTypeGuid();

        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibEnumTypeMetadata GetState_EnumType();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsCollection();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsSet();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsOptional();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsReadOnly();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AllowFreeText();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Regex();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_RegexCI();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ExtensibleTypeGuid();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Dimension();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UnitSystem();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UnitId();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisableAutoUnit();

        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibValue GetState_MinValue();

        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibValue GetState_MaxValue();

        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibValue GetState_DefaultValue();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Group();
    }
}
