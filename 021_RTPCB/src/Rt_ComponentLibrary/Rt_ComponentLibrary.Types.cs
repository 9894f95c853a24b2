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
        Rt_ComponentLibrary.IGroup DefaultGroup();
        Rt_ComponentLibrary.IRequiredParameterList RequiredParameters();
        Rt_ComponentLibrary.IRequiredModelList RequiredModels();
        Rt_ComponentLibrary.IModelLinkList ModelLinks();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRequiredParameterList : IAbstractObjectList
    {
        /// <summary>The set's required parameter of the name, added when it has none.</summary>
        Rt_ComponentLibrary.IRequiredParameter FindOrCreate([MarshalAs(UnmanagedType.BStr)] string argName);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRequiredModelList : IAbstractObjectList
    {
        /// <summary>The set's first required model of the kind, added when it has none.</summary>
        Rt_ComponentLibrary.IRequiredModel FindOrCreate([MarshalAs(UnmanagedType.BStr)] string argModelKind);
        /// <summary>A further required model of the kind.</summary>
        Rt_ComponentLibrary.IRequiredModel AddForModelKind([MarshalAs(UnmanagedType.BStr)] string argModelKind);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IModelLinkList : IAbstractObjectList
    {
        /// <summary>The set's link to the vault's item revision, added when it has none.</summary>
        Rt_ComponentLibrary.IModelLink FindOrCreate([MarshalAs(UnmanagedType.BStr)] string argVaultGUID, [MarshalAs(UnmanagedType.BStr)] string argRevisionGUID);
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
        Rt_ComponentLibrary.IParameter CreateParameter();
        Rt_ComponentLibrary.IModelChoice CreateModelChoice();
        void DoFileSave([MarshalAs(UnmanagedType.BStr)] string argFormat);
        void Refresh([MarshalAs(UnmanagedType.BStr)] ref string argDescription);
    }

    public enum TReservationStatus
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IComponentLibraryManager
    {
        /// <summary>The component library document open in the host's editor (null when none).</summary>
        Rt_ComponentLibrary.IComponentLibraryDocument GetCurrentComponentLibrary();
        Rt_ComponentLibrary.IComponentTemplate CreateTemplate();
        Rt_ComponentLibrary.IComponentTemplateComponentType CreateTemplateComponentType();
        Rt_ComponentLibrary.IComponentTemplateParameter CreateTemplateParameter();
        rt_basic.IInterfaceList GetComponentTypeComponentTemplatePairList();
    }
}
