using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("DCF060E3-4965-4018-807F-B29A30CA06E2")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IDrawingObjectConnectionEntry
   {
      /// <summary>
      /// The designator crosses as a BSTR in both directions.
      /// </summary>
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetDesignator();
      void SetDesignator([MarshalAs(UnmanagedType.BStr)]string value);

      EntryType GetEntryType();
      void SetEntryType(EntryType entryType);

      /// <summary>
      /// Read-only. No setter exists for the part.
      /// </summary>
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetPart();

      /// <summary>
      /// The mated item is a VARIANT. Pass a value taken from GetAvailableModuleEntries.
      /// </summary>
      object GetMated();
      void SetMated(object item);

      KeyValuePair[] GetAvailableModuleEntries();

      bool GetDesignatorVisible();
      void SetDesignatorVisible(bool visible);

      /// <summary>
      /// Identifies the source entry behind this connection entry, not the connection itself.
      /// </summary>
      int GetEntryId(); // source entry ID of connection entry
   }
}
