using System;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("A251D92F-C3F6-4835-9B2B-E4897CA1A1E5")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IFontDrawingPrimitive
   {
      /// <summary>
      /// Slot order is fixed by the IUnknown layout. The font name is a BSTR.
      /// </summary>
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetFontName();
      void SetFontName([MarshalAs(UnmanagedType.BStr)] string value);

      double GetFontSize();
      void SetFontSize(double value);

      /// <summary>
      /// The colour is a packed uint. This contract does not define its channel layout.
      /// </summary>
      uint GetFontColor();
      void SetFontColor(uint value);

      /// <summary>
      /// Each style flag is set separately.
      /// </summary>
      bool GetFontBold();
      void SetFontBold(bool value);

      bool GetFontItalic();
      void SetFontItalic(bool value);

      bool GetFontStrikeOut();
      void SetFontStrikeOut(bool value);

      bool GetFontUnderline();
      void SetFontUnderline(bool value);
   }
}
