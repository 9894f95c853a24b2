using System;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("8138F1D6-8B30-4AC5-96F5-F0EFA4B5015E")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IDrawingObjectFunctionalBlock
   {
      /// <summary>
      /// Has three independent BSTR fields, each with its own getter and setter.
      /// </summary>
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetDesignator();
      void SetDesignator([MarshalAs(UnmanagedType.BStr)] string value);

      [return: MarshalAs(UnmanagedType.BStr)]
      string GetSource();
      /// <summary>
      /// The source is set separately from the title, and neither setter changes the other.
      /// </summary>
      void SetSource([MarshalAs(UnmanagedType.BStr)] string value);

      [return: MarshalAs(UnmanagedType.BStr)]
      string GetTitle();
      void SetTitle([MarshalAs(UnmanagedType.BStr)] string value);
   }
}
