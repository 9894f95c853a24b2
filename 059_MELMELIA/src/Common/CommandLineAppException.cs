/*
 * Exception for command-line application failures, carrying a message and, optionally, the
 * exception that caused it.
 */
using System;

namespace MELMELIA.Common
{
    [Serializable]
    public class CommandLineAppException : Exception
    {
        public CommandLineAppException(string message) : base(message)
        {
        }

        public CommandLineAppException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
