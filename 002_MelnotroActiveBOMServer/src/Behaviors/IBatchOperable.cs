/*
 * One method that hands out an IDisposable scope for batched operations.
 */
namespace Melnotro.ActiveBOM.Server.Behaviors
{
    using System;

    public interface IBatchOperable
    {
        IDisposable BeginEndBatch();
    }
}
