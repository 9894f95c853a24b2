/*
 * Declares an IUnknown-based COM interface with a fixed IID. It exposes nine boolean options as
 * GetState_ and SetState_ methods with matching names, plus three calls that return bool: one
 * takes a parameter text buffer, one takes no arguments and is named for user import, and one is
 * named Run. Every bool crosses the boundary as a single byte because of the I1 marshaling on each
 * return and argument.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Basic;
using RT_Library;
using RT_Workspace;
using rt_basic;

namespace Rt_Schematic
{
    /// <summary>
    /// Members of an IUnknown-based interface are bound by vtable slot in declaration order, so
    /// inserting or reordering members shifts the slots a native caller compiled against this
    /// layout would call.
    /// </summary>
    [ComVisible(true)]
    [Guid("B86C4BEC-B64A-42D3-B4A6-49DCF18CE3E1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_LibraryRuleChecker
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Duplicate_Pins();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Duplicate_Component();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Missing_Pin_Number();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Missing_Default_Designator();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Missing_Footprint();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Missing_Description();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Missing_Pin_Name();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Missing_Pins_In_Sequence();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ShowReport();

        void SetState_Duplicate_Pins([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_Duplicate_Component([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_Missing_Pin_Number([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_Missing_Default_Designator([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_Missing_Footprint([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_Missing_Description([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_Missing_Pin_Name([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_Missing_Pins_In_Sequence([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ShowReport([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// A StringBuilder marshaled as LPWStr hands the callee a writable UTF-16 character buffer
        /// rather than an immutable string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_FromParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Run();
    }
}
