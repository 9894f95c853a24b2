using System;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("E58D0B77-7891-4ED4-B343-D60BCDA057A4")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IDrawingObjectNote : IDrawingPrimitive
   {
      /// <summary>
      /// Slot order is fixed by the IUnknown layout. The Elemente spelling and the unpaired getter
      /// names further down are part of the contract.
      /// </summary>
      string GetTitle();
      void SetTitle(string value);

      bool GetTitleVisible();
      void SetTitleVisible(bool value);

      /// <summary>
      /// While the document font is in use, the separate title font style may not apply.
      /// </summary>
      bool GetTitleUseDocumentFont();
      void SetTitleUseDocumentFont(bool value);

      FontStyle GetTitleFontStyle();
      void SetTitleFontStyle(FontStyle fontStyle);


      /// <summary>
      /// The getter is spelt Elemente and the setter Element. Both names are fixed slots.
      /// </summary>
      bool GetElementeUseDocumentFont();
      void SetElementUseDocumentFont(bool value);

      /// <summary>
      /// Named ElementTitle, yet it pairs with SetElementFontStyle.
      /// </summary>
      FontStyle GetElementTitleFontStyle();
      void SetElementFontStyle(FontStyle fontStyle);

      double GetElementHorizontalSpacing();
      void SetElementHorizontalSpacing(double value);

      double GetElementVerticalSpacing();
      void SetElementVerticalSpacing(double value);

      double GetStartPointX();
      void SetStartPointX(double value);

      double GetStartPointY();
      void SetStartPointY(double value);

      double GetWidth();
      void SetWidth(double value);

      /// <summary>
      /// Elements are added by border style and text. The new element's number is read back through
      /// GetNumber.
      /// </summary>
      void AddElement(int borderStyle, string value);
      /// <summary>
      /// Takes an element object returned by GetElements.
      /// </summary>
      void RemoveElement(IDrawingObjectNoteElement element);
      IDrawingObjectNoteElement[] GetElements();

      /// <summary>
      /// Reordering works on element objects, not on indexes.
      /// </summary>
      void MoveUpElement(IDrawingObjectNoteElement element);
      void MoveDownElement(IDrawingObjectNoteElement element);
   }

   [Guid("E58D0B77-7891-4ED4-B343-D60BCDA057A4")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IDrawingObjectNoteElement : IDrawingPrimitive
   {
      /// <summary>
      /// Read-only.
      /// </summary>
      string GetNumber();

      string GetText();
      void SetText(string value);

      /// <summary>
      /// Border style is a plain int. Its values are not named here.
      /// </summary>
      int GetBorderStyle();
      void SetBorderStyle(int value);
   }
}
