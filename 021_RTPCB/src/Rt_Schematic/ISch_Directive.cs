/*
 * Declares the COM contract for a directive object in the schematic, whose base list names only
 * the graphical object and basic container interfaces. Its members repeat, in the same order, the
 * container and graphical members at the top of the designator interface, because an
 * IUnknown-based COM interface must declare every slot it exposes itself. The first slots of both
 * interfaces therefore line up, but each interface is reached through its own GUID.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_Schematic
{
    /// <summary>
    /// This GUID differs from the designator's, so QueryInterface for it succeeds only on objects
    /// that implement this interface natively. That holds even though its slots have the same
    /// signatures as the first slots of the designator interface.
    /// </summary>
    [ComVisible(true)]
    [Guid("E89447E8-20A0-4AFA-A413-ADC1575691F2"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_Directive : ISch_GraphicalObject, ISch_BasicContainer
    {
        /// <summary>
        /// Each line is one vtable slot in declaration order, so reordering or inserting lines
        /// misroutes every later call. The [In] string is marshalled as a BSTR in one direction
        /// only.
        /// </summary>
        void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        TObjectId GetState_ObjectId();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_BasicContainer GetState_SchBasicContainer();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_Document GetState_OwnerSchDocument();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Text();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Handle();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UniqueId();
        void AddSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
        void AddAndPositionSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
        void RemoveSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_Iterator SchIterator_Create();
        /// <summary>
        /// Passing the iterator by ref lets the callee write back to, or clear, the caller's
        /// variable.
        /// </summary>
        void SchIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref ISch_Iterator argIterator);
        void DeleteAll();
        void FreeAllContainedObjects();
        void SetState_Default(TUnitSystem argUnit);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser();
        void PreProcess_Import_FromUser();
        void PostProcess_Import_FromUser();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_IdentifierString();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DescriptionString();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_BasicContainer Replicate();
        [return: MarshalAs(UnmanagedType.BStr)]
        string ExportToParameters();
        /// <summary>
        /// After the container members come location, colors and state flags of the graphical
        /// object. Each boolean among them is marshalled as one byte.
        /// </summary>
        rt_basic.TLocation GetState_Location();
        uint GetState_Color();
        uint GetState_AreaColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selection();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableDraw();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Disabled();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Dimmed();
        int GetState_OwnerPartId();
        byte GetState_OwnerPartDisplayMode();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();
        RT_Workspace.TErrorKind GetState_ErrorKind();
        uint GetState_ErrorColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayError();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ErrorString();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CompilationMasked();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_GraphicallyLocked();
        void SetState_Location(rt_basic.TLocation argLocation);
        void SetState_Color(uint argColor);
        void SetState_AreaColor(uint argColor);
        void SetState_Selection([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Disabled([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Dimmed([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_OwnerPartId(int argValue);
        void SetState_OwnerPartDisplayMode(byte argValue);
        void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);
        void SetState_ErrorColor(uint argValue);
        void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);
        void RotateBy90(rt_basic.TLocation argCenter, TRotationBy90 arg);
        void MoveByXY(int argx, int argy);
        void MoveToXY(int argx, int argy);
        void Mirror(rt_basic.TLocation argxis);
        void SetState_xSizeySize();
        void GraphicallyInvalidate();
        Basic.TCoordRect BoundingRectangle();
        Basic.TCoordRect BoundingRectangle_Full();
        /// <summary>
        /// argtEnd is marshalled as a four-byte BOOL, unlike the one-byte booleans elsewhere, so
        /// its width must match the native parameter.
        /// </summary>
        void AddErrorString([In, MarshalAs(UnmanagedType.BStr)] string argErrorString, [MarshalAs(UnmanagedType.Bool)] bool argtEnd);
        void ResetErrorFields();
        /// <summary>
        /// GetHash occupies the last slot, so any member added to this interface goes after it to
        /// keep the earlier offsets valid.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();
    }
}
