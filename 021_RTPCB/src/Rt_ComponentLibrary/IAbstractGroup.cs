/*
 * Declares a COM interface for a library group. A group is an abstract item that also carries an
 * item naming scheme, a component set and a path. It also exposes a group list and a
 * component-definition list.
 */
using System.Runtime.InteropServices;

namespace Rt_ComponentLibrary
{

[ComVisible(true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("394F5034-725E-493B-BC2C-23150DC803F6")]
    public interface IAbstractGroup : IAbstractItem, IGloballyIdentifiedObject, IAbstractObject
    {
        /// <summary>
        /// The thirteen members repeated from IAbstractItem keep that interface's order and are
        /// marked new. This vtable therefore starts with the same slots, followed by the
        /// group-specific methods.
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

        string GetItemNamingScheme();

        void SetItemNamingScheme([MarshalAs(UnmanagedType.BStr)] string argValue);

        IComponentSet GetComponentSet();

        void SetComponentSet([MarshalAs(UnmanagedType.Interface)] IComponentSet argValue);

        /// <summary>
        /// These return list objects instead of taking index arguments, so counting and access are
        /// left to IGroupList and IComponentDefinitionList.
        /// </summary>
        IGroupList Groups();

        IComponentDefinitionList ComponentDefinitions();

        string GetPath();

        void SetPAth([MarshalAs(UnmanagedType.BStr)] string argValue);
    }
}
