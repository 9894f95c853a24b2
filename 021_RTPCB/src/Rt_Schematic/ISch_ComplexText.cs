/*
 * Declares the COM contract through which managed code drives a native schematic text object. It
 * covers reading and writing its text, identity, placement, colours, selection and error fields;
 * holding child objects; moving, rotating and mirroring it; and its font, orientation,
 * justification, anchors and visibility. Every call goes through the interface pointer, and
 * nothing here is implemented in managed code. Because the interface is IUnknown-based, the
 * runtime builds its vtable only from the members declared here, in declaration order. So
 * base-interface members are repeated, and their sequence must match the native object's layout.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_Schematic
{
    /// <summary>
    /// The Guid is the identity requested through QueryInterface. InterfaceIsIUnknown means calls
    /// are bound by vtable slot rather than through IDispatch, so a wrong Guid fails the cast and a
    /// reordered member calls the wrong slot instead of being resolved by name.
    /// </summary>
    [ComVisible(true), Guid("766A923C-04BB-42EE-B0AB-09E513186400"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_ComplexText : ISch_Label, ISch_GraphicalObject, ISch_BasicContainer
    {
        /// <summary>
        /// Strings cross as BSTRs; [In] means the value travels only to the native side and is not
        /// copied back.
        /// </summary>
        void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Enums without a marshal attribute cross as their underlying integer type.
        /// </summary>
        TObjectId GetState_ObjectId();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_BasicContainer GetState_SchBasicContainer();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_Document GetState_OwnerSchDocument();

        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_Text();

        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_Handle();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UniqueId();

        void AddSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

        void AddAndPositionSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

        void RemoveSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_Iterator SchIterator_Create();

        /// <summary>
        /// ref passes the address of the caller's variable, so the native side can overwrite or
        /// clear the reference it handed out from SchIterator_Create.
        /// </summary>
        void SchIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref ISch_Iterator argIterator);

        void DeleteAll();

        void FreeAllContainedObjects();

        void SetState_Default(TUnitSystem argUnit);

        /// <summary>
        /// I1 marshals the bool as a single byte, the width used by every boolean member here
        /// except the second parameter of AddErrorString.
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
        /// TLocation is a struct passed and returned by value, so the caller gets a copy and must
        /// call SetState_Location to change the position.
        /// </summary>
        rt_basic.TLocation GetState_Location();

        UInt32 GetState_Color();

        UInt32 GetState_AreaColor();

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
        String GetState_LiveHighlightValue();

        RT_Workspace.TErrorKind GetState_ErrorKind();

        UInt32 GetState_ErrorColor();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayError();

        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_ErrorString();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CompilationMasked();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_GraphicallyLocked();

        void SetState_Location(rt_basic.TLocation argLocation);

        void SetState_Color(UInt32 argColor);

        void SetState_AreaColor(UInt32 argColor);

        void SetState_Selection([MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_Disabled([MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_Dimmed([MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_OwnerPartId(int argValue);

        void SetState_OwnerPartDisplayMode(byte argValue);

        void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);

        void SetState_ErrorColor(UInt32 argValue);

        void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// The rotation is about the given centre and limited to quarter turns by TRotationBy90.
        /// </summary>
        void RotateBy90(rt_basic.TLocation argCenter, TRotationBy90 arg);

        void MoveByXY(int argx, int argy);

        void MoveToXY(int argx, int argy);

        void Mirror(rt_basic.TLocation argxis);

        void SetState_xSizeySize();

        void GraphicallyInvalidate();

        Basic.TCoordRect BoundingRectangle();

        Basic.TCoordRect BoundingRectangle_Full();

        /// <summary>
        /// argtEnd uses UnmanagedType.Bool, a four-byte integer, unlike the one-byte booleans
        /// elsewhere, so the native parameter must have that width.
        /// </summary>
        void AddErrorString([In, MarshalAs(UnmanagedType.BStr)] string argErrorString, [MarshalAs(UnmanagedType.Bool)] bool argtEnd);

        void ResetErrorFields();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();

        void SetState_FontId(int argFontId);

        /// <summary>
        /// Orientation uses the same TRotationBy90 enum as RotateBy90, so text can only sit at
        /// quarter-turn angles.
        /// </summary>
        void SetState_Orientation(TRotationBy90 argRotation);

        void SetState_Justification(TTextJustification argValue);

        void SetState_OverrideDisplayString([MarshalAs(UnmanagedType.BStr)] string argS);

        void SetState_IsMirrored([MarshalAs(UnmanagedType.I1)] bool argValue);

        int GetState_FontId();

        TRotationBy90 GetState_Orientation();

        TTextJustification GetState_Justification();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DisplayString();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Formula();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_CalculatedValueString();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SimpleCalculatedString();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_OverrideDisplayString();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsMirrored();

        void SetState_Autoposition([MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_IsHidden([MarshalAs(UnmanagedType.I1)] bool argB);

        /// <summary>
        /// The horizontal and vertical anchors are set separately from Justification and from each
        /// other, each through its own enum.
        /// </summary>
        void SetState_TextHorzAnchor(TTextHorzAnchor arg);

        void SetState_TextVertAnchor(TTextVertAnchor arg);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Autoposition();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsHidden();

        TTextHorzAnchor GetState_TextHorzAnchor();

        TTextVertAnchor GetState_TextVertAnchor();
    }
}
