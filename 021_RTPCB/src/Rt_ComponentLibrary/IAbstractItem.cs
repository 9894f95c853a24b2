/*
 * Declares the COM interface that library groups and component definitions both extend. It covers
 * identity, the parent group, model choices, parameters, component types, a parameter lookup by
 * name, and a state index.
 */
using System.Runtime.InteropServices;

namespace Rt_ComponentLibrary
{

[ComVisible(true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("E1943227-2CEC-4F89-96CA-DC2B767ABB64")]
    public interface IAbstractItem : IGloballyIdentifiedObject, IAbstractObject
    {
        /// <summary>
        /// Each member is marked new so that this IUnknown interface lists it in its own vtable.
        /// Derived interfaces repeat the members in this same order.
        /// </summary>
        new System.IntPtr I_ObjectAddress();

        new string GetGUID();

        new void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        new string GetID();

        new void SetID([MarshalAs(UnmanagedType.BStr)] string argValue);
        new IAbstractGroup GetParentGroup();
        new void SetParentGroup([MarshalAs(UnmanagedType.Interface)] IAbstractGroup argValue);

        new IModelChoiceList ModelChoices();
        new IParameterList Parameters();

        new IComponentType ComponentTypes();

        new IParameter FindParameterByName([In] [MarshalAs(UnmanagedType.BStr)] string argName);
        new int GetStateIndex();

        new void SetStateIndex(int argValue);
    }
}
