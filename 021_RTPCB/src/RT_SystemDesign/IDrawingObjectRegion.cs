using System;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("C66BEA62-DCB0-4209-B54A-202D1DAFB8A4")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IDrawingObjectRegion : IDrawingPrimitive, ILineStyleHolder
   {
      /// <summary>
      /// The outline is built from segment objects rather than coordinates.
      /// </summary>
      FillStyle GetFillStyle();
      void SetFillStyle(FillStyle fillStyle);

      IDrawingObjectRegionSegment[] GetRegionSegments();
      /// <summary>
      /// Segments are added and removed as objects.
      /// </summary>
      void AddRegionSegment(IDrawingObjectRegionSegment segment);
      void RemoveRegionSegment(IDrawingObjectRegionSegment segment);
   }

   [Guid("00BA8C49-2979-47CB-9484-CB7DD7328E82")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IDrawingObjectRegionSegment
   {
      /// <summary>
      /// A read-only position in the region's segment list.
      /// </summary>
      int GetIndex();

      /// <summary>
      /// Coordinates are exchanged as BSTR text, not doubles.
      /// </summary>
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetPointX();
      void SetPointX([MarshalAs(UnmanagedType.BStr)] string value);

      [return: MarshalAs(UnmanagedType.BStr)]
      string GetPointY();
      void SetPointY([MarshalAs(UnmanagedType.BStr)] string value);

      /// <summary>
      /// The angle is also a string, but it carries no BStr attribute.
      /// </summary>
      string GetAngle();
      void SetAngle(string value);
   }
}
