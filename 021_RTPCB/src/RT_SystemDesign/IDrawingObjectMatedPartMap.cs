using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{    
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("ACB51C5A-A45D-4DC3-859D-71D162413030")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IDrawingObjectMatedPartMap
   {
      /// <summary>
      /// Read-only. Returned without a BStr attribute.
      /// </summary>
      string GetPart();

      object GetMatedPart();
      /// <summary>
      /// Check this before calling SetMatedPart.
      /// </summary>
      bool CanEditMatedPart();
      /// <summary>
      /// The item is a VARIANT chosen from GetAvailableParts.
      /// </summary>
      void SetMatedPart(object item);
       
      KeyValuePair[] GetAvailableParts();

      /// <summary>
      /// Returns the pin-level maps for this part.
      /// </summary>
      IDrawingObjectMatedPinMap[] GetMatedPins();

      bool GetIsDetailView();
      void SetIsDetailView(bool value);
   }
}
