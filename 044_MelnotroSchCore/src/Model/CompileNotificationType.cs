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
        // Names the callers use for these members.
        None = eNone,
        Pre = ePreCompile,
        Post = ePostCompile,
        DoPreCompile = ePreCompile,
        DoPostCompile = ePostCompile,
        // Sent once the compilation is done.
        ProjectStructureChanged = ePostCompile,
    }
}
