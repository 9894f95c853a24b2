using System;
using System.Runtime.InteropServices;

// Host types of RT_MBA.DataModel that the parts refer to; members are those the code calls.
namespace RT_MBA.DataModel
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMBA_DocumentDataModel : IMBA_DataModel
    {
        RT_MBA.Types.TMBAMeasurementSystem GetMeasurementSystem();
        RT_MBA.DataModel.IMBA_ArrayList GetSuperAssemblies();
        void SetMeasurementSystem(RT_MBA.Types.TMBAMeasurementSystem argMeasurementSystem);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMBA_DataModel
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMBA_ComponentPCBParamsDataModel
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsTopOriented();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSchematicID();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMBA_ArrayList
    {
        int GetCount();
        RT_MBA.DataModel.IMBA_CoreObjectDataModel GetItems(int argIndex);
    }

}
