using System;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{    
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("52B55F2B-3283-4A0C-B1F2-B759625670C8")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IDrawingObjectParameter : ILinkedPropertySource
   {
      /// <summary>
      /// Value, visibility and font come from ILinkedPropertySource. Only the name is added here.
      /// </summary>
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetName();
      void SetName([MarshalAs(UnmanagedType.BStr)] string name);
   }
}
