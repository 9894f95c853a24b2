using System;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{    
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("C1A818AE-515B-44C5-BA53-FA0F22246EEF")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IDrawingObjectPicture : IDrawingPrimitive
   {
      /// <summary>
      /// Slot order is fixed by the IUnknown layout.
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
      /// Rotation is an int, whereas positions and sizes are doubles.
      /// </summary>
      int GetRotation();
      void SetRotation(int value);

      /// <summary>
      /// This flag may link width and height, so set it before resizing.
      /// </summary>
      bool GetMaintainAspectRatio();
      void SetMaintainAspectRatio(bool value);
   }
}
