using System;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{
   /// <summary>
   ///  ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("3545079E-E975-4E61-B77B-2781B701601F")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IDrawingObjectCircle : IDrawingPrimitive, ILineStyleHolder
   {
      /// <summary>
      /// Has the same centre and radius members as the arc, but in its own vtable. The two
      /// interfaces are not interchangeable.
      /// </summary>
      double GetCenterPointX();
      void SetCenterPointX(double value);

      double GetCenterPointY();
      void SetCenterPointY(double value);

      double GetRadius();
      void SetRadius(double value);

      /// <summary>
      /// Fill applies to the closed shape. Outline styling comes from ILineStyleHolder.
      /// </summary>
      FillStyle GetFillStyle();
      void SetFillStyle(FillStyle fillStyle);
   }
}
