using System;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("99213028-ABD3-47CA-84A4-C98A7FE9D081")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IDrawingObjectAddress
   {
      /// <summary>
      /// Read-only. Each name comes back as a BSTR that the caller frees.
      /// </summary>
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetFromName();

      [return: MarshalAs(UnmanagedType.BStr)]
      string GetToName();

      /// <summary>
      /// The net name belongs to the same address record as the from and to names.
      /// </summary>
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetNetName();
   }
}
