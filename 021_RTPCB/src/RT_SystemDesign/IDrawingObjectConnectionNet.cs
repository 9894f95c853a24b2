using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{    
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("FD78950E-70E1-4B4B-8C16-C62B385C523D")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IDrawingObjectConnectionNet
   {
      /// <summary>
      /// Identifies the source net. It is read-only.
      /// </summary>
      int GetPhysicalConnectionId(); // source net ID of connection net
      
      
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetDesignator();
      void SetDesignator([MarshalAs(UnmanagedType.BStr)] string designator);

      /// <summary>
      /// The net name is separate from the designator above, and each has its own setter.
      /// </summary>
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetNetName();
      void SetNetName([MarshalAs(UnmanagedType.BStr)] string name);


      /// <summary>
      /// The four name getters are read-only. Endpoints are changed only through SetPinFrom and
      /// SetPinTo.
      /// </summary>
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetPinFromName();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetNetFromName();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetPinToName();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetNetToName();

      /// <summary>
      /// The endpoint is a VARIANT. Choose it from GetFromPins, and likewise the other end from
      /// GetToPins.
      /// </summary>
      object GetPinFrom();
      void SetPinFrom(object item);

      object GetPinTo();
      void SetPinTo(object item);

      /// <summary>
      /// Marshalled as a SAFEARRAY of KeyValuePair.
      /// </summary>
      KeyValuePair[] GetFromPins();

      KeyValuePair[] GetToPins();
   }
}
