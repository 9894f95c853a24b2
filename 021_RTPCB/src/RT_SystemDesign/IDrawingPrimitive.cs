using System;
using System.Runtime.InteropServices;

namespace Rt_SystemDesign
{
   /// <summary>
   /// ComVisible attribute explicitly specifies whether a type, or a member, or all the types in the assembly can be accessed from COM.
   /// To ensure a correct COM registration each publicly exposed measurement must be attributed with [ComVisible(true)]
   /// </summary>
   [Guid("46D5E7B7-9BA2-436B-85C1-6B986F1849F4")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [ComVisible(true)]
   public interface IDrawingPrimitive
   {
      /// <summary>
      /// The base for drawn items, carrying identity, type, owner document and selection.
      /// </summary>
      int GetIdentity();
      ObjectType GetPrimitiveType();          
      IDrawingDocument GetGraphicalDocument();
      /// <summary>
      /// Read-only. Selection cannot be changed through this interface.
      /// </summary>
      bool GetSelectedState();
   }
}
