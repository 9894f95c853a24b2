/*
 * Carries an exception type and a message as event data, both fixed at construction.
 */
using System;

namespace MELMELIA.XJEase.Debugger
{
    internal class ProcessExitedEventArgs : EventArgs
    {
        public readonly Type ExceptionType;
        public readonly string Message;

        public ProcessExitedEventArgs(Type type, string message)
        {
            ExceptionType = type;
            Message = message;
        }
    }
}
