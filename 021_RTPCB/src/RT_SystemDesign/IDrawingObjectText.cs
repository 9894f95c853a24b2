using System;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{    
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("F6802199-3EA1-4693-8463-839E0FBC01BC")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IDrawingObjectText : IDrawingPrimitive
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

      int GetRotation();
      void SetRotation(int value);

      /// <summary>
      /// When the document font is in use, the own font style may not apply.
      /// </summary>
      bool GetUseDocumentFont();
      void SetUseDocumentFont(bool value);

      FontStyle GetFontStyle();
      void SetFontStyle(FontStyle fontStyle);

      string GetText();
      void SetText(string value);

      bool GetClipTextToBounds();
      void SetClipTextToBounds(bool value);

      /// <summary>
      /// In these pairs the setter comes before the getter. Keep that slot order.
      /// </summary>
      void SetHorizontalAlignment(int value);
      int GetHorizontalAlignment();

      /// <summary>
      /// Alignment codes are plain ints with no named values.
      /// </summary>
      void SetVerticalAlignment(int value);
      int GetVerticalAlignment();

      /// <summary>
      /// Gives the font object for reading and setting font details.
      /// </summary>
      IFontDrawingPrimitive GetPrimitiveFont();
   }
}
