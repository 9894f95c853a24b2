/*
 * Declares the COM contract for a pending model change, holding an enabled flag, a model type, the
 * new model with its name, and the original model name, each with a getter and a setter. IsNull
 * and ModelName are answered by the implementing object. Strings cross as BSTRs, and booleans
 * cross as single bytes.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace UpdateOptions.Interfaces
{
    [Guid("7760D81B-42B3-4592-A946-64231E9809C2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface ICurrentModelChange
    {
        /// <summary>
        /// I1 makes the flag one byte wide; a four-byte BOOL on the other side would be read
        /// incorrectly.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetEnabled();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetModelType();

        [return: MarshalAs(UnmanagedType.Interface)]
        RT_Workspace.IComponentImplementation GetNewModel();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNewModelName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOrigModelName();

        void SetEnabled([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// [In] copies the string into a BSTR for the call only, and no changed value comes back.
        /// </summary>
        void SetModelType([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetNewModel([In][MarshalAs(UnmanagedType.Interface)] RT_Workspace.IComponentImplementation argValue);

        void SetNewModelName([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetOrigModelName([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Only the one-byte result is fixed here; what counts as null is decided by the
        /// implementing object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsNull();

        [return: MarshalAs(UnmanagedType.BStr)]
        string ModelName();
    }}
