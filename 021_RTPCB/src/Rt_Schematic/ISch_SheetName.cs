/*
 * Declares the COM contract for a sheet name text object implemented by native code. Its member
 * list and order match ISch_SheetFileName exactly; only the Guid differs, and that Guid is what
 * decides which interface a cast requests. Strings cross as BSTRs, most flags as one-byte
 * booleans, and object references as COM interface pointers. Base interface members are restated
 * first because an IUnknown-based interface gets vtable slots only for the members it declares
 * itself.
 */
using System;
using System.Runtime.InteropServices;
using RT_Workspace;

namespace Rt_Schematic
{
    /// <summary>
    /// Casting a COM object to this type queries for this Guid. Because of InterfaceIsIUnknown,
    /// slot numbering starts right after QueryInterface, AddRef and Release. Any edit to the member
    /// order below changes the native method each call reaches.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("80BFA79E-CF63-4584-A598-7C68E3D14DA0")]
    public interface ISch_SheetName : ISch_ComplexText, ISch_Label, ISch_GraphicalObject, ISch_BasicContainer
    {
        /// <summary>
        /// These restated members up to GetHash fill the leading slots in the order written.
        /// Removing one that looks duplicated from a base interface would shift every later slot.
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

        /// <summary>
        /// Create hands back an iterator as a COM interface pointer. Destroy takes that iterator by
        /// reference so the native side can rewrite the caller's variable.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_Iterator SchIterator_Create();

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
        /// Location and rectangle values come back by value with default marshaling. Their managed
        /// field layout therefore has to match the native layout.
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

        TErrorKind GetState_ErrorKind();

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

        void SetState_ErrorKind(TErrorKind argValue);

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
        /// Here argtEnd is a four-byte Win32 BOOL, while the flags declared with I1 are one byte.
        /// Each width has to match its native parameter.
        /// </summary>
        void AddErrorString([In, MarshalAs(UnmanagedType.BStr)] string argErrorString, [MarshalAs(UnmanagedType.Bool)] bool argtEnd);

        void ResetErrorFields();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();

        /// <summary>
        /// The text members start here. Font ID, orientation, justification, override string and
        /// mirroring are each exposed as a setter paired with a getter further down.
        /// </summary>
        void SetState_FontId(int argFontId);

        void SetState_Orientation(TRotationBy90 argRotation);

        void SetState_Justification(TTextJustification argValue);

        void SetState_OverrideDisplayString([MarshalAs(UnmanagedType.BStr)] string argS);

        void SetState_IsMirrored([MarshalAs(UnmanagedType.I1)] bool argValue);

        int GetState_FontId();

        TRotationBy90 GetState_Orientation();

        TTextJustification GetState_Justification();

        /// <summary>
        /// The display string and the formula and calculated strings are read-only through this
        /// interface; no setter for them is declared.
        /// </summary>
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

        /// <summary>
        /// The autoposition, hidden and anchor members end the vtable. Anything new belongs after
        /// GetState_TextVertAnchor so earlier slots keep their positions.
        /// </summary>
        void SetState_Autoposition([MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_IsHidden([MarshalAs(UnmanagedType.I1)] bool argB);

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
