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
    public interface IComponentDynamicDataListAsyncResult
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPartCatalog2
    {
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
        object CreateSimImplementationFile(); // return type not evident from the callers
        Rt_AdvSim.ISimProfileManager GetSimProfileManager();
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
    }
}
