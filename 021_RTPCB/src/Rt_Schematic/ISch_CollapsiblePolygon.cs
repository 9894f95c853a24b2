/*
 * Declares the COM contract through which native code drives a polygon-shaped schematic object
 * that can be collapsed, adding a collapsed flag to the polygon members. The interface derives
 * from ISch_Polygon. With an IUnknown-based layout, though, the COM vtable holds only the members
 * declared in this interface, in declaration order. So the shared container, state, geometry and
 * error members are all restated here, ahead of the vertex and collapse members. The Guid gives
 * COM the identity it uses to hand out this vtable.
 */
using System;
using System.Runtime.InteropServices;
using rt_basic;
using RT_Workspace;
using Basic;


namespace Rt_Schematic
{
    /// <summary>
    /// The Guid is the interface identity that native callers query for, and InterfaceIsIUnknown
    /// gives a plain vtable without IDispatch, so calls bind only by slot position. Moving, adding
    /// or removing a method shifts every slot after it and breaks callers built against this order.
    /// </summary>
    [ComVisible(true)]
    [Guid("69D0EB69-BF32-450C-BE16-B820D8A43109")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_CollapsiblePolygon : ISch_Polygon
    {

      /// <summary>
      /// BStr marshals each string argument and result as a COM length-prefixed string, and [In]
      /// passes it only into the call.
      /// </summary>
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
      /// variable as well as use the iterator.
      /// </summary>
      void SchIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref ISch_Iterator argIterator);

      void DeleteAll( );

      void FreeAllContainedObjects( );
      
      void SetState_Default(TUnitSystem argUnit);

      /// <summary>
      /// I1 marshals the result as a one-byte boolean, the width used for every bool flag in this
      /// interface except the flag of AddErrorString.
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
      /// argtEnd is marshalled as a four-byte Win32 BOOL rather than the one-byte flag used
      /// elsewhere, so the native side must read it at that width.
      /// </summary>
      void AddErrorString([In, MarshalAs(UnmanagedType.BStr)] string argErrorString, [MarshalAs(UnmanagedType.Bool)] bool argtEnd);

      void ResetErrorFields( );

      [return:MarshalAs(UnmanagedType.BStr)]
      string GetHash();
      
      void SetState_LineWidth(TSize argValue);

      void SetState_IsSolid([MarshalAs(UnmanagedType.I1)] bool argValue);

      void SetState_Vertex(int argI, TLocation argLocation);

      void SetState_VerticesCount(int argValue);

      void SetState_Transparent([MarshalAs(UnmanagedType.I1)] bool argB);

      TSize GetState_LineWidth( );

      [return:MarshalAs(UnmanagedType.I1)]
      bool GetState_IsSolid( );

      TLocation GetState_Vertex(int argI);

      int GetState_VerticesCount( );

      [return:MarshalAs(UnmanagedType.I1)]
      bool GetState_Transparent( );

      [return:MarshalAs(UnmanagedType.I1)]
      bool InsertVertex(int argIndex);

      /// <summary>
      /// The index travels by reference, so the implementation can write a changed index back into
      /// the caller's variable alongside the one-byte bool result.
      /// </summary>
      [return:MarshalAs(UnmanagedType.I1)]
      bool RemoveVertex(ref int argIndex);

      void ClearAllVertices( );
      
      /// <summary>
      /// The collapse accessors occupy the last two slots. Members added below them leave every
      /// existing slot where it is, while members inserted anywhere above would shift these two.
      /// </summary>
      void SetState_Collapsed([MarshalAs(UnmanagedType.I1)] bool argB);

      [return:MarshalAs(UnmanagedType.I1)]
      bool GetState_Collapsed( );

    }
}
