using System.Runtime.InteropServices;
using Basic;
namespace CrossInfoInterfaces;

/// <summary>
/// The setter placeholders below follow the ISetScopeInfo slots. Moving one of them shifts every
/// slot after it.
/// </summary>
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface ISetNestedScopeInfo : ISetScopeInfo
{

   // Don't use: Setter method overloading unsupported in scripting:
   new void DoNotUse_SetName_0();

   // Don't use: Setter method overloading unsupported in scripting:
   void DoNotUse_SetParentScope_0();

   // Don't use: Setter method overloading unsupported in scripting:
   void DoNotUse_SetStartPosition_1();

   // Don't use: Setter method overloading unsupported in scripting:
   void DoNotUse_SetEndPosition_2();

   // Don't use: Setter method overloading unsupported in scripting:
   void DoNotUse_AddScope_3();
}
