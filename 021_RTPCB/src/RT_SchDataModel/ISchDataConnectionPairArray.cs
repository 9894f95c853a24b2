/*
 * Declares a COM-visible, IUnknown-based contract for a table of boolean flags. Each flag is
 * addressed by a pair of TConnectionCode values, and the table can be filled, copied, compared,
 * counted, and converted to and from strings. Members take vtable slots in declaration order.
 */
namespace RT_SchDataModel
{

    [System.Runtime.InteropServices.GuidAttribute("F1F6CD3D-F06C-4D9B-BB48-9DAF30361E72")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface ISchDataConnectionPairArray
    {

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataConnectionPairArray CreateNew();


        /// <summary>
        /// Both getter and setter take argIndex1 then argIndex2, and both have the same type.
        /// Native callers must keep that order, since the slot cannot detect swapped arguments.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetValue(RT_Workspace.TConnectionCode argIndex1, RT_Workspace.TConnectionCode argIndex2);


        void SetValue(RT_Workspace.TConnectionCode argIndex1, RT_Workspace.TConnectionCode argIndex2, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);


        void SetValueToAll([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);


        void Assign([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataConnectionPairArray argSource);


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataConnectionPairArray Replicate();


        /// <summary>
        /// This Equals is a separate interface slot from object.Equals. When the argument is typed
        /// as this interface, C# overload resolution picks this member.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Equals([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataConnectionPairArray argArray);


        /// <summary>
        /// The string arrives as a caller-owned BSTR, and the extra flag crosses as a single byte.
        /// </summary>
        void ImportValueFromString([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argData, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);


        void ImportFromString([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argData);


        /// <summary>
        /// The exported text is a BSTR that the caller owns and must free.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string ExportToString();


        int ConnectedCount();
    }
}
