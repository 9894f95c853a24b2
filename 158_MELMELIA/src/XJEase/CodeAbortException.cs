/*
 * Signals interrupted XJEase execution. Every constructor except the serialization one leaves
 * ReturnCode at 1: the explicit-code constructors pass 1, and the message-and-inner constructor
 * relies on the field default.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using MELMELIA.Common;

namespace MELMELIA.XJEase;

[Serializable]
public class CodeAbortException : CodeExitException
{
    public const string DefaultMessage = "XJEase execution was interrupted.";

    public CodeAbortException() : this(DefaultMessage)
    {
    }

    public CodeAbortException(string message) : base(message, 1u)
    {
    }

    public CodeAbortException(string message, Exception inner) : base(message, inner)
    {
    }

    public CodeAbortException(FileLocation location, string message, Exception inner)
        : base(location, message, inner, 1u)
    {
    }

    protected CodeAbortException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}
