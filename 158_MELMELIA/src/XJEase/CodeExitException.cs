/*
 * An XJEase runtime exception that ends execution with an unsigned return code, which is 1 unless
 * a constructor is given another value. GetObjectData writes the code under "ReturnCode" and the
 * serialization constructor reads that same key, so the two names must match.
 */
using System;
using System.Runtime.Serialization;
using MELMELIA.Common;

namespace MELMELIA.XJEase;

[Serializable]
public class CodeExitException : XJEaseRuntimeException
{
    public readonly uint ReturnCode = 1u;

    public CodeExitException(string message, uint returnCode = 1u) : base(message)
    {
        ReturnCode = returnCode;
    }

    /// <summary>
    /// ReturnCode keeps its field default of 1.
    /// </summary>
    public CodeExitException(string message, Exception inner) : base(message, inner)
    {
    }

    public CodeExitException(FileLocation location, string message, Exception inner,
        uint returnCode = 1u) : base(location, message, inner)
    {
        ReturnCode = returnCode;
    }

    protected CodeExitException(SerializationInfo info, StreamingContext context) : base(info,
        context)
    {
        ReturnCode = info.GetUInt32("ReturnCode");
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
        info.AddValue("ReturnCode", ReturnCode);
    }
}
