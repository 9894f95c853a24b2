/*
 * Declares an initialisable provider of model types as id-name tuples.
 */
using System.Collections.Generic;

namespace Melnotro.Sch.Core.InterfaceProviders
{
    public interface IModelTypesProvider
    {
        void Init();
        IEnumerable<(string typeId, string typeName)> GetModelTypes();
    }
}
