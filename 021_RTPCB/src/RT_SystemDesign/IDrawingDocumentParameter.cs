using System;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("96828561-5bc9-4f9c-8097-342483717279")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IDrawingDocumentParameter
   {
      /// <summary>
      /// Slot order is fixed by the IUnknown layout. The three flags are read-only here; no setters
      /// exist for them.
      /// </summary>
      bool GetIsEditable();
      bool GetIsSystem();
      bool GetIsProject();

      [return: MarshalAs(UnmanagedType.BStr)]
      string GetName();
      /// <summary>
      /// Name and value cross the boundary as BSTRs.
      /// </summary>
      void SetName([MarshalAs(UnmanagedType.BStr)] string name);

      [return: MarshalAs(UnmanagedType.BStr)]
      string GetValue();
      /// <summary>
      /// Sets the value. The parameter is called name, but the value string is passed through it.
      /// </summary>
      void SetValue([MarshalAs(UnmanagedType.BStr)] string name);
   }
}
