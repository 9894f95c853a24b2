/*
 * An IUnhandledExceptionConsumer whose Process rethrows each exception it is given, so the
 * exception reaches the caller.
 */
using System;
using Melnotro.Sch.Interfaces.Core;

namespace Melnotro.Sch.Compilation.EmptyImplementations
{
    public class EmptyUnhandledExceptionConsumer : IUnhandledExceptionConsumer
    {
        public void Process(Exception ex)
        {
            throw ex;
        }
    }
}
