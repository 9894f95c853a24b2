/*
 * Reserves the COM slots of a nested scope: nine parameterless placeholders in declaration order,
 * since interop uses only members declared on this interface.
 */
using System.Runtime.InteropServices;

namespace CrossInfoInterfaces
{
    [Guid("8FDD7B88-374F-4934-BD58-B0478DD03C24")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface INestedScopeInfo : IScopeInfo
    {
        void DoNotUse_GetName_0();
        void DoNotUse_Equal_1();
        /// <summary>
        /// Numbering restarts at zero here, and the slot still follows from position alone.
        /// </summary>
        void DoNotUse_GetParentScope_0();
        void DoNotUse_GetStartPosition_1();
        void DoNotUse_GetEndPosition_2();
        void DoNotUse_GetScopeCount_3();
        void DoNotUse_GetScope_4();
        void DoNotUse_FindScope_5();
        void DoNotUse_FindScopeByPosition_6();
    }
}
