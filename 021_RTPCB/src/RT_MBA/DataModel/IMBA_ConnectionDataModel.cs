/*
 * Declares the COM interface for a connection. It derives from IMBA_CoreObjectDataModel rather
 * than from the scene-object interface, so it has no transform or children. It adds a connection
 * type, an indexed list of physical connections and ECO properties.
 */
using System;
using System.Runtime.InteropServices;
using RT_MBA.Types;
using RT_SystemDesign.ECO;

namespace RT_MBA.DataModel
{
    [ComVisible(true)]
    [Guid("D2589713-F13C-41F3-B491-AD0E71B256E2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMBA_ConnectionDataModel : IMBA_CoreObjectDataModel
    {

        // IMBA_CoreObjectDataModel Property Get Methods

        TMBAObjectKind GetObjectKind();

        [return: MarshalAs(UnmanagedType.Interface)]
        IMBA_DocumentDataModel GetDocument();

        [return: MarshalAs(UnmanagedType.Interface)]
        IMBA_ParameterList GetParameters();

        // IMBA_ConnectionDataModel Property Get Methods

        TSdConnectionType GetConnectionType();

        Int32 GetPhysicalConnectionCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        IMBA_PhysicalConnectionDataModel GetPhysicalConnection(Int32 argIndex);

        /// <summary>
        /// The ECO properties come back as a COM interface pointer, so the caller gets a reference
        /// to an object rather than a copy of its data.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IMBA_ECOProperties GetECOProperties();

        // IMBA_ConnectionDataModel Property Set Methods

        void SetConnectionType([In] TSdConnectionType argValue);

        Int32 AddPhysicalConnection([In, MarshalAs(UnmanagedType.Interface)] IMBA_PhysicalConnectionDataModel argPhysicalConnection);
    }
}
