using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("15EC2B26-D31B-44F7-BDEB-4C2C20D0C5A4")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IDrawingObjectMatedPinMap
   {
      /// <summary>
      /// Read-only pin name.
      /// </summary>
      string GetPin();

      object GetMatedPin();
      /// <summary>
      /// The value is a VARIANT. Take it from GetAvailablePins.
      /// </summary>
      void SetMatedPin(object item);

      KeyValuePair[] GetAvailablePins();
   }
}
