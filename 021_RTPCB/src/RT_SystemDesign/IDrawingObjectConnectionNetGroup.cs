using System;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{    
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("426580B2-591B-40AC-A781-4115C25C7C07")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IDrawingObjectConnectionNetGroup
   {
      /// <summary>
      /// Id, designator and group name are read-only on the group.
      /// </summary>
      int GetId();


      [return: MarshalAs(UnmanagedType.BStr)]
      string GetDesignator();

      [return: MarshalAs(UnmanagedType.BStr)]
      string GetNetGroupName();

      /// <summary>
      /// Endpoints are VARIANTs, picked from GetFromEntries and GetToEntries.
      /// </summary>
      object GetEntryFrom();
      void SetEntryFrom(object item);

      object GetEntryTo();
      void SetEntryTo(object item);

      KeyValuePair[] GetFromEntries();

      KeyValuePair[] GetToEntries();

      /// <summary>
      /// Returns the member nets as a SAFEARRAY of interface pointers.
      /// </summary>
      IDrawingObjectConnectionNet[] GetGroupNets();

      /// <summary>
      /// A view flag that the caller can toggle.
      /// </summary>
      bool GetIsDetailView();
      void SetIsDetailView(bool value);
   }
}
