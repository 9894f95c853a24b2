/*
 * An ISchCompilatorExt whose GetException always returns null, so it reports no exception.
 */
using System;
using Melnotro.Sch.Interfaces.Core;

namespace Melnotro.Sch.Compilation.EmptyImplementations
{
    public class EmptySchCompilator : ISchCompilatorExt
    {
        public Exception? GetException()
        {
            return null;
        }
    }
}
