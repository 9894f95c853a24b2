/*
 * Declares the COM interface for a net label, derived from ISch_Label. Like the other schematic
 * object interfaces, it first repeats the container and graphical-object members in a fixed order,
 * so each has a slot in this interface's own vtable. It then appends the text-label members. Font
 * id, orientation, justification, mirroring and an override display string can all be set, while
 * the displayed text, a formula and two calculated-value strings can only be read.
 */
using System;
using System.Runtime.InteropServices;
using Basic;
using RT_Workspace;
using rt_basic;

namespace Rt_Schematic
{
    /// <summary>
    /// With a fixed IID and an IUnknown layout, a native caller finds each method by position, so
    /// members must keep this order; appending at the end is the only change that leaves existing
    /// slots where they were.
    /// </summary>
    [ComVisible(true)]
    [Guid("878D5807-5BD7-433B-93E4-70F8BF11EE8D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_NetLabel : ISch_Label
    {
        void SetState_Text([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_UniqueId([In][MarshalAs(UnmanagedType.BStr)] string argValue);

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
        /// Because the iterator is passed by ref, the implementation can write back to the caller's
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
        /// argtEnd crosses the boundary as a four-byte BOOL, not the one-byte I1 used by the other
        /// boolean arguments, so both sides must agree on that width.
        /// </summary>
        void AddErrorString([In][MarshalAs(UnmanagedType.BStr)] string argErrorString, [MarshalAs(UnmanagedType.Bool)] bool argtEnd);

        void ResetErrorFields();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();

        /// <summary>
        /// The text-label members start here; the font is referred to by an integer id, not by a
        /// font object.
        /// </summary>
        void SetState_FontId(int argFontId);

        void SetState_Orientation(TRotationBy90 argRotation);

        void SetState_Justification(TTextJustification argValue);

        /// <summary>
        /// This is the only display-string member with a setter; GetState_DisplayString,
        /// GetState_Formula and the two calculated-value getters below are read-only through this
        /// interface.
        /// </summary>
        void SetState_OverrideDisplayString([MarshalAs(UnmanagedType.BStr)] string argS);

        /// <summary>
        /// This flag is separate from Mirror above: Mirror takes an axis location, while this only
        /// records a true or false state.
        /// </summary>
        void SetState_IsMirrored([MarshalAs(UnmanagedType.I1)] bool argValue);

        int GetState_FontId();

        TRotationBy90 GetState_Orientation();

        TTextJustification GetState_Justification();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DisplayString();

        /// <summary>
        /// The formula and the two calculated strings are separate getters taking no arguments, so
        /// a caller decides which form to show by which method it calls.
        /// </summary>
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
    }
}
