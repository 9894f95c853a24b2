using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("D9D74A49-F64A-4A39-B7A0-DB73C4F0F830")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IDrawingObjectEntry
   {
      /// <summary>
      /// Slot order is fixed by the IUnknown layout.
      /// </summary>
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetDesignator();
      void SetDesignator([MarshalAs(UnmanagedType.BStr)] string value);

      bool GetDesignatorVisible();
      void SetDesignatorVisible(bool value);


      EntryType GetEntryType();
      void SetEntryType(EntryType entryType);

      [return: MarshalAs(UnmanagedType.BStr)]
      string GetPart();

      /// <summary>
      /// The mated item is a VARIANT taken from GetAvailableMatedEntries.
      /// </summary>
      object GetMated();
      void SetMated(object item);

      /// <summary>
      /// A predicate that has no Get prefix, unlike the other flags.
      /// </summary>
      bool IsComplex();

      /// <summary>
      /// Gives per-part mapping objects for the entry.
      /// </summary>
      IDrawingObjectMatedPartMap[] GetPartsMap();

      KeyValuePair[] GetAvailableMatedEntries();
   }
}
