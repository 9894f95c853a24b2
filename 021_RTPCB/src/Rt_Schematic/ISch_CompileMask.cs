/*
 * Declares the COM contract for a compile mask object, which adds no members beyond those
 * ISch_CollapsibleRectangle already declares. An IUnknown-based COM vtable ignores managed
 * inheritance, so this interface's slots come only from its own declarations. Every member is
 * therefore restated here, in the same order as in the base interface. Because the two lists match
 * slot for slot, native code sees the same method layout through either interface, and a change to
 * one list has to be mirrored in the other.
 */
using System;
using System.Runtime.InteropServices;
using rt_basic;
using RT_Workspace;
using Basic;


namespace Rt_Schematic
{
    /// <summary>
    /// A separate Guid lets a caller request this interface by its own identity, even though its
    /// slot layout matches ISch_CollapsibleRectangle.
    /// </summary>
    [ComVisible(true)]
    [Guid("58FAE3C5-87E2-46CA-BDC9-C2B33BC40350")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_CompileMask : ISch_CollapsibleRectangle
    {

      void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] string argValue);

      void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] string argValue);

      TObjectId GetState_ObjectId( );

      [return:MarshalAs(UnmanagedType.Interface)]
      ISch_BasicContainer GetState_SchBasicContainer( );

      [return:MarshalAs(UnmanagedType.Interface)]
      ISch_Document GetState_OwnerSchDocument( );

      [return:MarshalAs(UnmanagedType.BStr)]
      string GetState_Text( );

      [return:MarshalAs(UnmanagedType.BStr)]
      string GetState_Handle( );

      [return:MarshalAs(UnmanagedType.BStr)]
      string GetState_UniqueId( );

      void AddSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

      void AddAndPositionSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

      void RemoveSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
      
      [return:MarshalAs(UnmanagedType.Interface)]
      ISch_Iterator SchIterator_Create( );

      /// <summary>
      /// The iterator is passed by reference, so the implementation can change the caller's
      /// variable during the call.
      /// </summary>
      void SchIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref ISch_Iterator argIterator);

      void DeleteAll( );

      void FreeAllContainedObjects( );
      
      void SetState_Default(TUnitSystem argUnit);

      /// <summary>
      /// The result crosses as a one-byte boolean, as every bool here does except the flag of
      /// AddErrorString.
      /// </summary>
      [return:MarshalAs(UnmanagedType.I1)]
      bool Import_FromUser( );

      void PreProcess_Import_FromUser( );

      void PostProcess_Import_FromUser( );

      [return:MarshalAs(UnmanagedType.BStr)]
      string GetState_IdentifierString( );

      [return:MarshalAs(UnmanagedType.BStr)]
      string GetState_DescriptionString( );

      [return:MarshalAs(UnmanagedType.Interface)]
      ISch_BasicContainer Replicate( );

      [return:MarshalAs(UnmanagedType.BStr)]
      string ExportToParameters( );
      
      TLocation GetState_Location();

      UInt32 GetState_Color();

      UInt32 GetState_AreaColor();

      [return:MarshalAs(UnmanagedType.I1)]
      bool GetState_Selection();

      [return:MarshalAs(UnmanagedType.I1)]
      bool GetState_EnableDraw();

      [return:MarshalAs(UnmanagedType.I1)]
      bool GetState_Disabled();

      [return:MarshalAs(UnmanagedType.I1)]
      bool GetState_Dimmed();

      int GetState_OwnerPartId( );

      byte GetState_OwnerPartDisplayMode( );

      [return:MarshalAs(UnmanagedType.BStr)]
      string GetState_LiveHighlightValue( );

      TErrorKind GetState_ErrorKind( );

      UInt32 GetState_ErrorColor( );

      [return:MarshalAs(UnmanagedType.I1)]
      bool GetState_DisplayError( );

      [return:MarshalAs(UnmanagedType.BStr)]
      string GetState_ErrorString( );

      [return:MarshalAs(UnmanagedType.I1)]
      bool GetState_CompilationMasked( );

      [return:MarshalAs(UnmanagedType.I1)]
      bool GetState_GraphicallyLocked();

      void SetState_Location(TLocation argLocation);

      void SetState_Color(UInt32 argColor);

      void SetState_AreaColor(UInt32 argColor);

      void SetState_Selection([MarshalAs(UnmanagedType.I1)] bool argB);

      void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);

      void SetState_Disabled([MarshalAs(UnmanagedType.I1)] bool argB);

      void SetState_Dimmed([MarshalAs(UnmanagedType.I1)] bool argB);

      void SetState_OwnerPartId(int argValue);

      void SetState_OwnerPartDisplayMode(byte argValue);

      void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] string argValue);

      void SetState_ErrorKind(TErrorKind argValue);

      void SetState_ErrorColor(UInt32 argValue);

      void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);

      void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)] string argValue);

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
      /// argtEnd crosses as a four-byte Win32 BOOL rather than a one-byte flag, so the native side
      /// must read it at that width.
      /// </summary>
      void AddErrorString([In, MarshalAs(UnmanagedType.BStr)] string argErrorString, [MarshalAs(UnmanagedType.Bool)] bool argtEnd);

      void ResetErrorFields( );

      [return:MarshalAs(UnmanagedType.BStr)]
      string GetHash();
      
      /// <summary>
      /// The rectangle-specific accessors follow the shared members in the same positions as in
      /// ISch_CollapsibleRectangle, which keeps the two layouts identical.
      /// </summary>
      void SetState_Corner(TLocation argLocation);

      void SetState_LineWidth(TSize argSize);

      void SetState_IsSolid([MarshalAs(UnmanagedType.I1)] bool argB);

      void SetState_Transparent([MarshalAs(UnmanagedType.I1)] bool argB);

      TLocation GetState_Corner();

      TSize GetState_LineWidth( );

      [return:MarshalAs(UnmanagedType.I1)]
      bool GetState_IsSolid( );

      [return:MarshalAs(UnmanagedType.I1)]
      bool GetState_Transparent( );
      
      /// <summary>
      /// The collapse accessors close the vtable here as in the base interface. Appending new
      /// members after them keeps every existing slot unchanged.
      /// </summary>
      void SetState_Collapsed([MarshalAs(UnmanagedType.I1)] bool argB);

      [return:MarshalAs(UnmanagedType.I1)]
      bool GetState_Collapsed( );

    }
}
