using System;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{
   /// <summary>
   ///  ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("5CE7B5D3-CE19-441B-AD2A-0FA8DFF3582D")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IDrawingObjectArc : IDrawingPrimitive, ILineStyleHolder
   {
      /// <summary>
      /// Slot order is fixed by the IUnknown layout. Line style comes from ILineStyleHolder, and
      /// identity comes from IDrawingPrimitive.
      /// </summary>
      double GetCenterPointX();
      void SetCenterPointX(double value);

      double GetCenterPointY();
      void SetCenterPointY(double value);

      /// <summary>
      /// Radius and angles are plain doubles. This contract does not fix the angle unit or
      /// direction.
      /// </summary>
      double GetRadius();
      void SetRadius(double value);

      double GetStartAngle();
      void SetStartAngle(double value);

      /// <summary>
      /// The end angle is set separately from the start angle, so a caller updating both makes two
      /// calls.
      /// </summary>
      double GetEndAngle();
      void SetEndAngle(double value);
   }
}
