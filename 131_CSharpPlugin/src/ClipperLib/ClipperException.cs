/*
 * Exception type raised by the ClipperLib code, carrying only a message.
 */
using System;

namespace ClipperLib
{
    internal class ClipperException : Exception
    {
        public ClipperException(string description) : base(description) { }
    }
}
