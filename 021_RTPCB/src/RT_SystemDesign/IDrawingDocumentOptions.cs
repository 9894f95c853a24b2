/*
 * Declares the COM-visible contract for a drawing document's sheet settings: zones, margins, sheet
 * size and sheet templates. Each setting is exposed as explicit Get and Set method pairs rather
 * than as properties. The interface is IUnknown-based, so COM clients bind to methods by vtable
 * slot. Members must therefore keep their declared order, and new ones belong at the end.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("FF7D5309-E97A-4FF6-B74B-18F78865EAD7")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IDrawingDocumentOptions
   {
      /// <summary>
      /// Typed as object, so COM passes a VARIANT; GetAvailableZoneOrigin returns key/value pairs
      /// next to it.
      /// </summary>
      object GetZoneOrigin();
      void SetZoneOrigin(object value);
      KeyValuePair[] GetAvailableZoneOrigin();

      object GetLetterPosition();
      void SetLetterPosition(object value);
      KeyValuePair[] GetAvailableLetterPosition();

      bool GetIterateZones();
      void SetIterateZones(bool value);

      bool GetShowZones();
      void SetShowZones(bool value);

      int GetHorizontalZoneCount();
      void SetHorizontalZoneCount(int count);

      int GetVerticalZoneCount();
      void SetVerticalZoneCount(int count);

      double GetTopMargin();
      void SetTopMargin(double value);

      double GetLeftMargin();
      void SetLeftMargin(double value);

      double GetRightMargin();
      void SetRightMargin(double value);

      double GetBottomMargin();
      void SetBottomMargin(double value);

      SheetSizingMode GetSheetSizingMode();
      void SetSheetSizingMode(SheetSizingMode mode);

      double GetSheetWidth();
      void SetSheetWidth(double length);

      double GetSheetHeight();
      void SetSheetHeight(double length);

      object GetStandartSheetTemplate();
      void SetStandartSheetTemplate(object value);
      KeyValuePair[] GetAvailableStandartSheetTemplates();

      /// <summary>
      /// The return value crosses COM as a BSTR, which the caller owns and frees.
      /// </summary>
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetTemplatesFolder();
      void RefreshTemplates();

      [return: MarshalAs(UnmanagedType.BStr)]
      string GetAvailableSheetTemplatesFilter();

      [return: MarshalAs(UnmanagedType.BStr)]
      string GetTemplateFileName();
      void SetTemplateFileName([MarshalAs(UnmanagedType.BStr)] string value);

      /// <summary>
      /// Without MarshalAs, the string array crosses COM by default as a SAFEARRAY of BSTRs.
      /// </summary>
      string[] GetTemplates();

      [return: MarshalAs(UnmanagedType.BStr)]
      string GetSelectedTemplate();
      void SetSelectedTemplate([MarshalAs(UnmanagedType.BStr)] string value);
   }
}
