/*
 * A COM notification interface whose first own slot returns an int code. The four slots after it
 * hold their positions only, and their names mark them as not to be called.
 */
namespace SCHInterfaces
{
   using System.Runtime.InteropServices;
   using Rt_Schematic;
   
   [ComVisibleAttribute(true)]
   [GuidAttribute("56292678-439E-49D5-A9C4-38FB997413AB")]
   [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
   public interface IEditObjectListNotification : IAssistantNotification
   {
      int GetState_Code();
      void DoNotUse_GetState_ObjectsCount_0();
      void DoNotUse_GetState_Object_1();
      void DoNotUse_AddObject_2();
      void DoNotUse_Clear_3();
   }
}
