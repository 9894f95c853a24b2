using System;
using System.Runtime.CompilerServices;

namespace FPGA.PinMapper.Infrastructure
{
    /// <summary>
    /// Guard helper that throws the given exception type when a condition is false.
    /// </summary>
    public static class Contract
    {
        // Summary:
        //     Simplifies code used by callers, because it allows to use the future tense and
        //     avoids extra level of indentation.
        //
        // Parameters:
        //   condition:
        //     Condition that guards throwing exception.
        //
        // Type parameters:
        //   TException:
        //     Type of exception.
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void Requires<TException>(bool condition) where TException : Exception, new()
        {
            // The exception is built with its parameterless constructor, so it carries no message
            // naming the failed condition.
            if (!condition)
            {
                throw new TException();
            }
        }
    }
}
