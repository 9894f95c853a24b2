/*
 * An IModelTypesProvider that does nothing: Init is empty, and GetModelTypes gives an empty
 * sequence of string pairs on every call.
 */
using System.Collections.Generic;
using Melnotro.Sch.Core.InterfaceProviders;
using Melnotro.Sch.Interfaces.Verification;

namespace Melnotro.Sch.Compilation.EmptyImplementations
{
    public class EmptyModelTypesProvider : IModelTypesProvider
    {
        public void Init()
        {
        }

        public IEnumerable<(string, string)> GetModelTypes()
        {
            yield break;
        }
    }
}
