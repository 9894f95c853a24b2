using System;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("A9B239B9-DE7D-4B95-BC1E-BE754942838B")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IDrawingObjectRectangle : IDrawingPrimitive, ILineStyleHolder
   {
      /// <summary>
      /// Slot order is fixed by the IUnknown layout. The rectangle is given by a start point plus
      /// width and height.
      /// </summary>
      double GetStartPointX();
      void SetStartPointX(double value);

      double GetStartPointY();
      void SetStartPointY(double value);

      double GetWidth();
      void SetWidth(double value);

      double GetHeight();
      void SetHeight(double value);

      /// <summary>
      /// Fill covers the interior. Outline styling comes from ILineStyleHolder.
      /// </summary>
      FillStyle GetFillStyle();
      void SetFillStyle(FillStyle fillStyle);
   }
}
