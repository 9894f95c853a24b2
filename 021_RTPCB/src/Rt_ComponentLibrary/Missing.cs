using System;
using System.Runtime.InteropServices;

// Host types of Rt_ComponentLibrary that the parts refer to; members are those the code calls.
namespace Rt_ComponentLibrary
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAbstractObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAbstractObjectList : IAbstractObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IComponentSet : IAbstractObject
    {
        Rt_ComponentLibrary.IRequiredPartChoiceList RequiredPartChoices();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IComponentLibraryDocument
    {
        Rt_ComponentLibrary.IPartChoiceData CreatePartChoiceData();
        Rt_ComponentLibrary.IRequiredPartChoice CreateRequiredPartChoice();
        Rt_ComponentLibrary.IComponentSet GetComponentSet();
        Rt_ComponentLibrary.IComponentDefinitionList GetSelectedComponents();
        void Refresh(System.Text.StringBuilder argValue0);
        void SetModified([MarshalAs(UnmanagedType.I1)] bool argValue0);
    }

    public enum TReservationStatus
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IComponentLibraryManager
    {
        Rt_ComponentLibrary.IComponentTemplate CreateTemplate();
        Rt_ComponentLibrary.IComponentTemplateComponentType CreateTemplateComponentType();
        Rt_ComponentLibrary.IComponentTemplateParameter CreateTemplateParameter();
        rt_basic.IInterfaceList GetComponentTypeComponentTemplatePairList();
    }
}
