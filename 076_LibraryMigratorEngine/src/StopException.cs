/*
 * An exception that carries only a message.
 */
using System;

namespace LibraryMigrator.Engine
{
    public class StopException : Exception
    {
        public StopException(string message)
            : base(message)
        {
        }
    }
}
