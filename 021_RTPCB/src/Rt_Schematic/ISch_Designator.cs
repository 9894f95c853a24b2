/*
 * Declares the COM contract through which managed code reaches a designator object in the
 * schematic. It flattens into one vtable the members of the five interfaces it lists as bases. An
 * IUnknown-based COM interface exposes only the slots it declares itself, so every inherited
 * member is redeclared here, and callers reach each one by its position. Strings travel as BSTRs
 * and booleans mostly as one-byte values, so each marshalling attribute is part of the binary
 * layout and must match the native side.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_Schematic
{
    /// <summary>
    /// ComVisible and the fixed GUID are what QueryInterface matches against, so changing the GUID
    /// makes casts of the native object to this interface fail. Because the type is IUnknown-based,
    /// no IDispatch slots come before the members below, and late-bound calls are not available
    /// through it.
    /// </summary>
    [ComVisible(true)]
    [Guid("EC2EDF82-7240-4CDA-BC3C-852ABC487B33"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_Designator : ISch_Parameter, ISch_ComplexText, ISch_Label, ISch_GraphicalObject, ISch_BasicContainer
    {
        /// <summary>
        /// Member order is the vtable order. Inserting, removing or reordering any line shifts
        /// every later slot, and calls then land on the wrong native method with no compile error.
        /// The [In] attribute marks the BSTR as input only, so nothing is copied back to the
        /// caller.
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
        /// The iterator is passed by ref, so the callee can overwrite or clear the caller's
        /// variable. Any other copy of that reference the caller keeps is not updated by this call.
        /// </summary>
        void SchIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref ISch_Iterator argIterator);
        void DeleteAll();
        void FreeAllContainedObjects();
        void SetState_Default(TUnitSystem argUnit);
        /// <summary>
        /// I1 marshals the return as a single byte, where zero is false and nonzero is true.
        /// Dropping the attribute would switch to the default four-byte BOOL and change how the
        /// native value is read.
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
        /// Locations are returned as TLocation values and colors cross as plain 32-bit unsigned
        /// integers with no conversion applied. The getters here and the setters further down each
        /// take their own slot rather than sitting in pairs.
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
        /// Unlike the other boolean parameters, argtEnd is marshalled as UnmanagedType.Bool, a
        /// four-byte value. This slot therefore expects a 32-bit integer at that argument position,
        /// not a single byte.
        /// </summary>
        void AddErrorString([In, MarshalAs(UnmanagedType.BStr)] string argErrorString, [MarshalAs(UnmanagedType.Bool)] bool argtEnd);
        void ResetErrorFields();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();
        /// <summary>
        /// Font, orientation, justification, mirroring and display-string members follow, still in
        /// fixed slot order. Enum-typed arguments such as TRotationBy90 and TTextJustification pass
        /// as their underlying integer values.
        /// </summary>
        void SetState_FontId(int argFontId);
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
        /// <summary>
        /// Visibility, anchoring, read-only state, synchronization flags and parameter name and
        /// type come next. Each boolean argument and return is again marshalled as one byte,
        /// consistent with the slots above.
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
        void SetState_ReadOnlyState(TParameter_ReadOnlyState argR);
        void SetState_Description([MarshalAs(UnmanagedType.BStr)] string argS);
        void SetState_AllowLibrarySynchronize([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_AllowDatabaseSynchronize([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Name([MarshalAs(UnmanagedType.BStr)] string argS);
        void SetState_ShowName([MarshalAs(UnmanagedType.I1)] bool argN);
        void SetState_ParamType(TParameterType argN);
        TParameter_ReadOnlyState GetState_ReadOnlyState();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Description();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AllowLibrarySynchronize();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AllowDatabaseSynchronize();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Name();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ShowName();
        TParameterType GetState_ParamType();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_NameIsReadOnly();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ValueIsReadOnly();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsRule();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsSystemParameter();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsConfigurable();
        /// <summary>
        /// The variant option is passed and returned as a COM interface pointer, and the interop
        /// layer handles the reference counting for it.
        /// </summary>
        void SetState_VariantOption([MarshalAs(UnmanagedType.Interface)] RT_Workspace.IVariantOption argV);
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_Workspace.IVariantOption GetState_VariantOption();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_PhysicalDesignator();
        void SetState_PhysicalDesignator([MarshalAs(UnmanagedType.BStr)] string argValue);
    }
}
