using System;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("C18FF179-3690-4370-8E6F-8FA3C733363E")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface ILinkedPropertySource
   {
      /// <summary>
      /// Visibility, value and formatting of a property shown on the drawing.
      /// </summary>
      bool GetVisible();
      void SetVisible(bool visible);

      [return: MarshalAs(UnmanagedType.BStr)]
      string GetValue();
      void SetValue([MarshalAs(UnmanagedType.BStr)] string value);

      FontStyle GetFontStyle();
      void SetFontStyle(FontStyle fontStyle);

      Position GetPosition();
      void SetPosition(Position position);

      bool GetShowPropertyName();
      void SetShowPropertyName(bool show);

      /// <summary>
      /// This flag sits alongside SetValue and is toggled separately from it.
      /// </summary>
      bool GetLockPropertyValue();
      void SetLockPropertyValue(bool lockValue);

      /// <summary>
      /// The font object offers finer control than FontStyle.
      /// </summary>
      IFontDrawingPrimitive GetPrimitiveFont();
   }
}
