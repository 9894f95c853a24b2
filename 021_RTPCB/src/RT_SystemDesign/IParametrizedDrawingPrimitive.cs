using System;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("54F30C78-FD6C-4AA7-8B3B-2B1EA84A83BE")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IParametrizedDrawingPrimitive: IDrawingPrimitive, IDesignatorHolder
   {
      /// <summary>
      /// Parameters are added and removed by name, both passed as BSTRs.
      /// </summary>
      void AddParameter([MarshalAs(UnmanagedType.BStr)] string name, [MarshalAs(UnmanagedType.BStr)] string value);

      void RemoveParameter([MarshalAs(UnmanagedType.BStr)] string name);

      /// <summary>
      /// Returns the parameters as a SAFEARRAY of interface pointers.
      /// </summary>
      IDrawingObjectParameter[] GetParameters();
   }
}
