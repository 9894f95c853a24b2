/*
 * Extends the edit notification with polygon data: a reversed flag, the original polygon, a
 * phantom polygon and a vertex index.
 */
namespace SCHInterfaces
{
   using System.Runtime.InteropServices;
   using Rt_Schematic;
   
   [ComVisibleAttribute(true)]
   [GuidAttribute("2721294F-1706-4A8D-926B-05877A1DCC37")]
   [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
   public interface IEditPolygonPointNotification : IEditObjectNotification, IAssistantNotification
   {
      /// <summary>
      /// Both base members are redeclared with new, in the base's order, because interop builds
      /// this vtable only from members declared here. That keeps the first two slots matching
      /// IEditObjectNotification.
      /// </summary>
      new int GetState_Code();
      [return: MarshalAs(UnmanagedType.Interface)]
      new IGraphicalObject GetState_GraphicalObject();
      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_IsReversed();
      [return: MarshalAs(UnmanagedType.Interface)]
      IPolygon GetState_OriginalPolygon();
      [return: MarshalAs(UnmanagedType.Interface)]
      IPolygon GetState_PolygonPhantom();
      int GetState_VertexIndex();
   }
}
