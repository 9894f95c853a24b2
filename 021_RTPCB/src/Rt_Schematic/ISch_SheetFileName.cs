/*
 * Declares the COM contract for a sheet file name text object implemented by native code. Strings
 * cross as BSTRs, flags mostly as one-byte booleans, and related objects as COM interface
 * pointers. The interface restates the members of all four of its base interfaces in one flat
 * sequence. The CLR gives an IUnknown-based interface vtable slots only for its own declared
 * members, so the restated methods fill the slots in the order written.
 */
using System;
using System.Runtime.InteropServices;
using RT_Workspace;

namespace Rt_Schematic
{
    /// <summary>
    /// The Guid is the interface ID requested when a COM object is cast to this type. With
    /// InterfaceIsIUnknown the methods follow IUnknown directly in the vtable. Altering the Guid,
    /// or reordering any member below, sends calls to the wrong native method or fails the cast.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("BEB45AB4-2A15-4853-AB16-01A4D5321EBE")]
    public interface ISch_SheetFileName : ISch_ComplexText, ISch_Label, ISch_GraphicalObject, ISch_BasicContainer
    {
        /// <summary>
        /// The block from here through GetHash mirrors the graphical-object and container members.
        /// It must stay in this exact order because slots are assigned by position.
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
        /// The iterator argument is by reference, so the native side can change the caller's
        /// variable. That only reaches the variable actually passed, not any other copy of the
        /// reference.
        /// </summary>
        void SchIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref ISch_Iterator argIterator);

        void DeleteAll();

        void FreeAllContainedObjects();

        void SetState_Default(TUnitSystem argUnit);

        /// <summary>
        /// The I1 attribute fixes this result at one byte; a nonzero byte reads as true.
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
        /// argtEnd alone uses a four-byte Win32 BOOL, while the other flags use one byte. Changing
        /// either width breaks the match with the native parameter.
        /// </summary>
        void AddErrorString([In, MarshalAs(UnmanagedType.BStr)] string argErrorString, [MarshalAs(UnmanagedType.Bool)] bool argtEnd);

        void ResetErrorFields();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();

        /// <summary>
        /// Text members follow the restated graphical block: font, orientation, justification,
        /// mirroring and override string.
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
        /// DisplayString, Formula, CalculatedValueString and SimpleCalculatedString have getters
        /// but no setters in this interface. Only the override string can be written through it.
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
        /// The anchor and visibility members close the interface. Any new member should go after
        /// GetState_TextVertAnchor so earlier slot numbers stay fixed.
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
