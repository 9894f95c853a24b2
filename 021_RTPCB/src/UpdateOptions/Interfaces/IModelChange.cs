/*
 * Declares the COM contract for one model change, which pairs an original model and description
 * with a new model and description under a model name and an enabled flag. Each of these values
 * has a getter and a setter. The Description, Exists and Is… queries are answered by the
 * implementing object from that state. Calls bind by slot in declaration order.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace UpdateOptions.Interfaces
{
    [Guid("9BF3DD60-550C-417F-A928-393A4E4C1E5B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IModelChange
    {
        /// <summary>
        /// The one-byte I1 form must match the native side; the same holds for every bool in this
        /// interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetEnabled();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetModelName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNewDescr();

        [return: MarshalAs(UnmanagedType.Interface)]
        RT_Workspace.IComponentImplementation GetNewModel();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOrigDescr();

        [return: MarshalAs(UnmanagedType.Interface)]
        RT_Workspace.IComponentImplementation GetOrigModel();

        void SetEnabled([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetModelName([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetNewDescr([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// The new model and the original model each cross as an interface pointer.
        /// </summary>
        void SetNewModel([In][MarshalAs(UnmanagedType.Interface)] RT_Workspace.IComponentImplementation argValue);

        void SetOrigDescr([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetOrigModel([In][MarshalAs(UnmanagedType.Interface)] RT_Workspace.IComponentImplementation argValue);

        /// <summary>
        /// Differs from GetNewDescr and GetOrigDescr, which only return the stored strings; this
        /// value comes from the implementation.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string Description();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Exists();

        /// <summary>
        /// These four predicates return single-byte booleans, and their slot order after Exists
        /// must stay fixed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsAdd();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsRemove();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsDisabledAdd();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsDisabledRemove();
    }}
