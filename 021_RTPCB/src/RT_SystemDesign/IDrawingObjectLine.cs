using System;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("5BB2A703-55FC-4978-BB15-DE3DBDD526F0")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IDrawingObjectLine : IDrawingPrimitive, ILineStyleHolder
   {
      /// <summary>
      /// Slot order is fixed by the IUnknown layout. Each endpoint coordinate is set on its own.
      /// </summary>
      double GetStartPointX();
      void SetStartPointX(double value);

      double GetStartPointY();
      void SetStartPointY(double value);

      /// <summary>
      /// Moving an end takes one call per axis.
      /// </summary>
      double GetEndPointX();
      void SetEndPointX(double value);

      double GetEndPointY();
      void SetEndPointY(double value);
   }
}
