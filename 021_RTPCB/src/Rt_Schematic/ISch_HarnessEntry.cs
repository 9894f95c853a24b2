/*
 * Declares the COM contract through which managed code drives a natively implemented harness
 * entry. The entry's text, identity, colours, position, flags and error fields can be read and
 * written, along with its name, side, distance from top, harness type and text style. It also
 * exposes its container, owning document and owning harness connector. Because the interface is
 * IUnknown-based and not dual, each method's position in this list is its vtable slot. The
 * container and graphical members are therefore spelled out in full here, ahead of the
 * entry-specific ones, and .NET takes the slot order from this declaration alone. Strings cross as
 * BSTRs and most flags as one-byte booleans.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_Schematic
{
    /// <summary>
    /// The Guid must equal the interface identifier the native object answers to in QueryInterface,
    /// or casting a native object to this type fails; InterfaceIsIUnknown means calls bind by slot
    /// position, never by name through IDispatch.
    /// </summary>
    [ComVisible(true)]
    [Guid("8D133860-FBDF-4FDD-9E69-6C22835AD513")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_HarnessEntry : ISch_GraphicalObject, ISch_BasicContainer
    {
        /// <summary>
        /// This is the first slot after IUnknown's three. Inserting, deleting or reordering any
        /// member below shifts every later slot, so calls would reach the wrong native method with
        /// mismatched arguments.
        /// </summary>
        void SetState_Text([MarshalAs(UnmanagedType.BStr), In]string argValue);

        /// <summary>
        /// [In] marshals the string one way into the call; changes the callee makes to the buffer
        /// are not copied back.
        /// </summary>
        void SetState_UniqueId([MarshalAs(UnmanagedType.BStr), In]string argValue);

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

        void AddSchObject([MarshalAs(UnmanagedType.Interface)]ISch_BasicContainer argObject);

        void AddAndPositionSchObject([MarshalAs(UnmanagedType.Interface)]ISch_BasicContainer argObject);

        void RemoveSchObject([MarshalAs(UnmanagedType.Interface)]ISch_BasicContainer argObject);

        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_Iterator SchIterator_Create();

        /// <summary>
        /// The iterator is passed by reference, so the native side can overwrite the caller's
        /// variable as well as receive the object.
        /// </summary>
        void SchIterator_Destroy([MarshalAs(UnmanagedType.Interface)]ref ISch_Iterator argIterator);

        void DeleteAll();

        void FreeAllContainedObjects();

        void SetState_Default(TUnitSystem argUnit);

        /// <summary>
        /// One-byte boolean return; the marshalled size has to match the native flag, which is why
        /// it is not left at the default four-byte BOOL.
        /// </summary>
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
        /// TLocation is returned and passed as a value struct, so editing the returned copy does
        /// not move the object; write it back through SetState_Location.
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

        void SetState_Selection([MarshalAs(UnmanagedType.I1)]bool argB);

        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)]bool argB);

        void SetState_Disabled([MarshalAs(UnmanagedType.I1)]bool argB);

        void SetState_Dimmed([MarshalAs(UnmanagedType.I1)]bool argB);

        void SetState_OwnerPartId(int argValue);

        void SetState_OwnerPartDisplayMode(byte argValue);

        void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)]string argValue);

        void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);

        void SetState_ErrorColor(uint argValue);

        void SetState_DisplayError([MarshalAs(UnmanagedType.I1)]bool argValue);

        void SetState_ErrorString([MarshalAs(UnmanagedType.BStr), In]string argValue);

        void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)]bool argValue);

        void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)]bool argValue);

        void RotateBy90(rt_basic.TLocation argCenter, TRotationBy90 arg);

        void MoveByXY(int argx, int argy);

        void MoveToXY(int argx, int argy);

        void Mirror(rt_basic.TLocation argxis);

        void SetState_xSizeySize();

        void GraphicallyInvalidate();

        Basic.TCoordRect BoundingRectangle();

        Basic.TCoordRect BoundingRectangle_Full();

        /// <summary>
        /// Unlike the one-byte flags elsewhere, argtEnd is marshalled as a four-byte Win32 BOOL,
        /// and that width must stay as declared to line up with the native parameter.
        /// </summary>
        void AddErrorString([MarshalAs(UnmanagedType.BStr), In]string argErrorString, [MarshalAs(UnmanagedType.Bool)]bool argtEnd);

        void ResetErrorFields();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();

        /// <summary>
        /// The slots above match the high-level-code entry list one for one; the members from here
        /// on are specific to the harness entry, and their order is its own, with TextStyle before
        /// TextFontID.
        /// </summary>
        void SetState_Name([MarshalAs(UnmanagedType.BStr)]string argValue);

        void SetState_Side(TLeftRightSide argValue);

        void SetState_DistanceFromTop(int argValue);

        void SetState_TextColor(uint argValue);

        void SetState_OverrideDisplayString([MarshalAs(UnmanagedType.BStr)]string argValue);

        void SetState_HarnessType([MarshalAs(UnmanagedType.BStr)]string argValue);

        void SetState_TextStyle(TBusTextStyle argValue);

        void SetState_TextFontID(int argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Name();

        TLeftRightSide GetState_Side();

        int GetState_DistanceFromTop();

        uint GetState_TextColor();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_OverrideDisplayString();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_HarnessType();

        TBusTextStyle GetState_TextStyle();

        int GetState_TextFontID();

        /// <summary>
        /// Returns the owning harness connector as a COM interface pointer, wrapped by the runtime
        /// in a managed proxy.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_HarnessConnector GetState_SchOwnerHarnessConnector();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsVertical();
    }
}
