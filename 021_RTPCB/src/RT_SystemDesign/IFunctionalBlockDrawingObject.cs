using System;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("EDFF3096-AA18-40D8-8C37-21056EDB66C4")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IFunctionalBlockDrawingObject : IParametrizedDrawingPrimitive 
   {    
      /// <summary>
      /// Designator and parameter members are inherited from IParametrizedDrawingPrimitive.
      /// </summary>
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetSource();
      void SetSource([MarshalAs(UnmanagedType.BStr)] string value);

      /// <summary>
      /// The title is separate from the source.
      /// </summary>
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetTitle();
      void SetTitle([MarshalAs(UnmanagedType.BStr)] string value);
   }
}
