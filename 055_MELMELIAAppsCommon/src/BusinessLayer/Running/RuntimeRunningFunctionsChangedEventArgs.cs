/*
 * Event arguments carrying a single flag, fixed at construction, that reports whether a runtime
 * function is running.
 */
using System;


namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
    public class RuntimeRunningFunctionsChangedEventArgs : EventArgs
    {
        public readonly bool FunctionRunning;

        public RuntimeRunningFunctionsChangedEventArgs(bool functionRunning)
        {
            FunctionRunning = functionRunning;
        }
    }
}
