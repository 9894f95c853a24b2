using System;
using System.Runtime.InteropServices;

// Host types of RT_Importer that the parts refer to; members are those the code calls.
namespace RT_Importer
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IImporterFile
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IImporterObject
    {
    }

}

namespace RT_Catalog2
{
    public enum TDynamicDataParameter
    {
        ddpParameters,
        ddpManufacturer,
        ddpManufacturerAliases,
        ddpPartsWithoutSuppliers,
        ddpDocuments,
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IComponentDynamicDataListAsyncResult : IPartCatalog2AsyncResult
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPartCatalog2
    {
        IComponentDynamicDataListAsyncResult GetComponentDynamicDataListAsync([MarshalAs(UnmanagedType.BStr)] string argItemGuids, TDynamicDataParameterList argParameters, [MarshalAs(UnmanagedType.I1)] bool argForceRefresh, IPartCatalog2AsyncCallback argCallback);
    }

    /// <summary>
    /// How a part choice came to be: unknown, or taken from the part catalog.
    /// </summary>
    public enum TActionPartChoice
    {
        apcUnknown,
        apcCatalog,
    }

    /// <summary>
    /// A link from a component (item) to a manufacturer part from a part source.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPartChoice2
    {
        [return: MarshalAs(UnmanagedType.BStr)] string GetGUID();
        [return: MarshalAs(UnmanagedType.BStr)] string GetItemGUID();
        [return: MarshalAs(UnmanagedType.BStr)] string GetPartSourceName();
        [return: MarshalAs(UnmanagedType.BStr)] string GetPartSourceGUID();
        [return: MarshalAs(UnmanagedType.BStr)] string GetPartID();
        [return: MarshalAs(UnmanagedType.BStr)] string GetMPN();
        [return: MarshalAs(UnmanagedType.BStr)] string GetManufacturerName();
        [return: MarshalAs(UnmanagedType.BStr)] string GetDescription();
        TActionPartChoice GetAction();
        int GetPartChoiceType();
        void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetItemGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetPartSourceName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetPartSourceGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetPartID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetMPN([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetManufacturerName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetDescription([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetAction(TActionPartChoice argValue);
        void SetPartChoiceType(int argValue);
    }

    /// <summary>
    /// A part choice with the supplier's life cycle, photo, documents, aliases and parameters.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPartChoice3 : IPartChoice2
    {
        RT_Supplier.TSupplierLifecycleStatusID GetLifeCycleStatusID();
        [return: MarshalAs(UnmanagedType.BStr)] string GetLifeCycleStatusName();
        [return: MarshalAs(UnmanagedType.BStr)] string GetLifeCycleStatus();
        [return: MarshalAs(UnmanagedType.BStr)] string GetProductPhotoURL();
        RT_CommonInterfaces.IStrings GetSupportingDocuments();
        RT_CommonInterfaces.IStrings GetManufacturerAliases();
        IPartParameterList GetParameters();
    }

    /// <summary>
    /// A part choice with its rank among the choices of a component.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPartChoice4 : IPartChoice2
    {
        int GetRank();
        void SetRank(int argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPartIdentifier
    {
        [return: MarshalAs(UnmanagedType.BStr)] string GetPartSourceGUID();
        [return: MarshalAs(UnmanagedType.BStr)] string GetPartID();
        [return: MarshalAs(UnmanagedType.BStr)] string GetManufacturerName();
        [return: MarshalAs(UnmanagedType.BStr)] string GetMPN();
        void SetPartSourceGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetPartID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetManufacturerName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetMPN([MarshalAs(UnmanagedType.BStr)] string argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPartParameter
    {
    }

    /// <summary>
    /// A list of part choices; the placeholders fill the slots of the inherited list methods.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPartChoice2List : rt_basic.IInterfaceList
    {
        void DoNotUse_Get_0();
        void DoNotUse_GetCapacity_1();
        void DoNotUse_GetCount_2();
        void DoNotUse_Put_3();
        void DoNotUse_SetCapacity_4();
        void DoNotUse_SetCount_5();
        void DoNotUse_Clear_6();
        void DoNotUse_Delete_7();
        void DoNotUse_Exchange_8();
        void DoNotUse_First_9();
        void DoNotUse_IndexOf_10();
        void DoNotUse_Add_11();
        void DoNotUse_Insert_12();
        void DoNotUse_Last_13();
        void DoNotUse_Remove_14();
        void DoNotUse_Lock_15();
        void DoNotUse_Unlock_16();
        IPartChoice2 GetPartChoice(int argI);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPartParameterList : rt_basic.IInterfaceList
    {
        void DoNotUse_Get_0();
        void DoNotUse_GetCapacity_1();
        void DoNotUse_GetCount_2();
        void DoNotUse_Put_3();
        void DoNotUse_SetCapacity_4();
        void DoNotUse_SetCount_5();
        void DoNotUse_Clear_6();
        void DoNotUse_Delete_7();
        void DoNotUse_Exchange_8();
        void DoNotUse_First_9();
        void DoNotUse_IndexOf_10();
        void DoNotUse_Add_11();
        void DoNotUse_Insert_12();
        void DoNotUse_Last_13();
        void DoNotUse_Remove_14();
        void DoNotUse_Lock_15();
        void DoNotUse_Unlock_16();
        IPartParameter GetPartParameter(int argI);
    }
}

namespace RT_BOMItemTypes
{
    public enum TBOMItemParameterKind
    {
    }

    public enum TBOMItemKind
    {
    }

    public enum TBOMType
    {
    }
}

namespace RT_BOM2
{
    public enum TBomParameterSource
    {
    }
}

namespace Rt_AdvSim
{
    public enum TMessageClass
    {
        eMessage_Error,
        eMessage_Warning,
        eMessage_Hint,
    }

    public enum TSimAnalysisType
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISimSupportServerModule
    {
        Rt_AdvSim.ISimImplementationFile CreateSimImplementationFile();
        Rt_AdvSim.ISimProfileManager GetSimProfileManager();
        Rt_AdvSim.ISimProbeManager GetSimProbeManager();
    }

    /// <summary>The simulation probes placed in a project's schematics.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISimProbeManager
    {
        void LoadFromProject(RT_Workspace.IProject argProject);
        int GetProbeCount();
        Rt_AdvSim.ISimProbe GetProbe(int argIndex);
    }

    /// <summary>One probe and the schematic probe objects it is made of.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISimProbe
    {
        int GetProbeSchProbeCount();
        RT_Workspace.INetItem GetProbeSchProbe(int argIndex);
    }

    /// <summary>
    /// Simulation preferences of the simulation server: the folder searched for model files.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISimSupportPreferences
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetModelPath();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISimProfileManager
    {
        Rt_AdvSim.ISimProfile GetActiveProfile();
        Rt_AdvSim.ISimProfile GetProfile(int argI);
        int GetProfileCount();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISimProfile
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetProfileId();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetProfileName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetConfigParameters();
        void SetConfigParameters([MarshalAs(UnmanagedType.BStr)] string argValue);
    }
}
