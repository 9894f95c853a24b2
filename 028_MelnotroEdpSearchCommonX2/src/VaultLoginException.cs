/*
 * Exception that carries only a message, with no inner exception.
 */
using System;

namespace Melnotro.Edp.Search.Common.X2
{
    public class VaultLoginException : Exception
    {
        public VaultLoginException(string message) : base(message)
        {
        }
    }
}
