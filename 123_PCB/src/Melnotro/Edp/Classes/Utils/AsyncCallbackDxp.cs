/*
 * Adapts a delegate to the IEDM_AsyncCallback interface: whatever IEDM_AsyncResult arrives in
 * HandleResult is passed unchanged to the action given at construction.
 */
using System;
using System.Runtime.InteropServices;
using Rt_EDMS;

namespace Melnotro.Edp.Classes.Utils
{
    /// <summary>
    /// Helper class for calling methods async.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class AsyncCallbackDxp : IEDM_AsyncCallback
    {
        private readonly Action<object> setResult;

        public AsyncCallbackDxp(Action<object> setResult)
        {
            this.setResult = setResult;
        }

        public void HandleResult(IEDM_AsyncResult argResult)
        {
            setResult(argResult);
        }
    }
}
