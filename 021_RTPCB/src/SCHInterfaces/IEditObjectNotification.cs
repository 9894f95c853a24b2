/*
 * A COM notification interface with two slots after IUnknown: an int code and the graphical object
 * the notification carries.
 */
namespace SCHInterfaces
{
   using System.Runtime.InteropServices;
   using Rt_Schematic;
   
   [ComVisibleAttribute(true)]
   [GuidAttribute("E47D4B60-6170-4F0F-8819-E22419321274")]
   [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
   public interface IEditObjectNotification : IAssistantNotification
   {
      int GetState_Code();
      [return: MarshalAs(UnmanagedType.Interface)]
      IGraphicalObject GetState_GraphicalObject();
   }
}
