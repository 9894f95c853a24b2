using System;

namespace Melnotro.Sch.Core.Model
{
    /// <summary>
    /// Flags, so a notification may cover both pre and post compile.
    /// </summary>
    [Flags]
    public enum CompileNotificationType
    {
        eNone = 0,
        ePreCompile = 1,
        ePostCompile = 2,
    }
}
