/*
 * Declares the COM interface for a schematic line object, derived from ISch_GraphicalObject. It
 * repeats the container members (text, unique id, child add and remove, iterators, import,
 * replication, parameter export) and the graphical-object members (location, colors, selection and
 * drawing flags, owner part, error fields, transforms, bounding rectangles), then adds its own
 * corner, width and style accessors. The repeated members give this interface its own complete
 * vtable, so a native caller holding an ISch_Line pointer reaches every method by slot number in
 * the order written here.
 */
using System;
using System.Runtime.InteropServices;
using Basic;
using RT_Workspace;
using rt_basic;
using System.Runtime.InteropServices.ComTypes;

namespace Rt_Schematic
{
    /// <summary>
    /// Slot numbers follow declaration order, so a member added anywhere but the end moves the slot
    /// of every member after it.
    /// </summary>
    [ComVisible(true)]
    [Guid("4DA46779-5161-40FE-9C4F-79B393FD362D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_Line : ISch_GraphicalObject
    {
        /// <summary>
        /// [In] makes the BSTR flow from caller to callee only; changes the implementation makes to
        /// it are not copied back.
        /// </summary>
        void SetState_Text([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_UniqueId([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        TObjectId GetState_ObjectId();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_BasicContainer GetState_SchBasicContainer();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_Document GetState_OwnerSchDocument();

        /// <summary>
        /// Under COM rules ownership of a returned BSTR passes to the caller, which is responsible
        /// for freeing it.
        /// </summary>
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
        /// The iterator is passed by ref, so the implementation can overwrite the caller's variable
        /// rather than only receiving a copy of the reference.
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

        TLocation GetState_Location();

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

        void SetState_Location(TLocation argLocation);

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

        void SetState_ErrorString([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);

        void RotateBy90(TLocation argCenter, TRotationBy90 arg);

        void MoveByXY(int argx, int argy);

        void MoveToXY(int argx, int argy);

        void Mirror(TLocation argxis);

        void SetState_xSizeySize();

        void GraphicallyInvalidate();

        TCoordRect BoundingRectangle();

        TCoordRect BoundingRectangle_Full();

        /// <summary>
        /// Unlike every other boolean here, argtEnd is marshaled as UnmanagedType.Bool, a four-byte
        /// Win32 BOOL, so the native side must read a 32-bit value for it and not one byte.
        /// </summary>
        void AddErrorString([In][MarshalAs(UnmanagedType.BStr)] string argErrorString, [MarshalAs(UnmanagedType.Bool)] bool argtEnd);

        void ResetErrorFields();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();

        /// <summary>
        /// These last six members are the only ones not repeated from the base interfaces; they
        /// read and write a corner location, a line width and a line style.
        /// </summary>
        TLocation GetState_Corner();

        TSize GetState_LineWidth();

        TLineStyle GetState_LineStyle();

        void SetState_Corner(TLocation argLocation);

        void SetState_LineWidth(TSize argSize);

        void SetState_LineStyle(TLineStyle argStyle);
    }
}
