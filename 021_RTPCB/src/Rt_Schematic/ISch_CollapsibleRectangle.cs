/*
 * Declares the COM contract for a rectangle-shaped schematic object that can be collapsed,
 * extending the rectangle members with a collapsed flag. A managed base interface adds nothing to
 * an IUnknown-based COM vtable. For that reason the members shared with ISch_Rectangle and the
 * wider object hierarchy are listed again here, and their order becomes the slot order that native
 * callers bind to. Geometry is exposed through Location and Corner accessors along with line
 * width, solid and transparent flags, and the collapse accessors come last.
 */
using System;
using System.Runtime.InteropServices;
using rt_basic;
using RT_Workspace;
using Basic;


namespace Rt_Schematic
{
    /// <summary>
    /// This Guid differs from the polygon variant's and identifies the interface to COM. Without
    /// IDispatch, calls bind only by vtable position, so the member order below has to stay fixed
    /// for native clients built against it.
    /// </summary>
    [ComVisible(true)]
    [Guid("EE271AF5-B762-49F2-9B48-7AE25DE5FD88")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_CollapsibleRectangle : ISch_Rectangle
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

      /// <summary>
      /// Contained objects cross the boundary as COM interface pointers typed as
      /// ISch_BasicContainer, so any object passed must be exposed through that interface.
      /// </summary>
      void AddSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

      void AddAndPositionSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

      void RemoveSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
      
      [return:MarshalAs(UnmanagedType.Interface)]
      ISch_Iterator SchIterator_Create( );

      /// <summary>
      /// The iterator variable is passed by reference, so the implementation can change what the
      /// caller holds after the call.
      /// </summary>
      void SchIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref ISch_Iterator argIterator);

      void DeleteAll( );

      void FreeAllContainedObjects( );
      
      void SetState_Default(TUnitSystem argUnit);

      /// <summary>
      /// The result is marshalled as a one-byte boolean, the same width as every other bool here
      /// except the flag of AddErrorString.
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
      /// argtEnd is marshalled as a four-byte Win32 BOOL, unlike the one-byte flags elsewhere, so
      /// the native implementation must read it at that width.
      /// </summary>
      void AddErrorString([In, MarshalAs(UnmanagedType.BStr)] string argErrorString, [MarshalAs(UnmanagedType.Bool)] bool argtEnd);

      void ResetErrorFields( );

      [return:MarshalAs(UnmanagedType.BStr)]
      string GetHash();
      
      /// <summary>
      /// The Corner, LineWidth, IsSolid and Transparent accessors follow the members shared with
      /// other schematic objects, so their slots come after all of those.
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
      /// The collapse accessors take the final two slots. New members added after them keep every
      /// earlier slot in place.
      /// </summary>
      void SetState_Collapsed([MarshalAs(UnmanagedType.I1)] bool argB);

      [return:MarshalAs(UnmanagedType.I1)]
      bool GetState_Collapsed( );

    }
}
