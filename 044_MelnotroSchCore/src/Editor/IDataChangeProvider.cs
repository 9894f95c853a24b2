/*
 * Gives an object's original and current state by id, so the two can be compared.
 */
using Melnotro.Sch.Core.Design;

namespace Melnotro.Sch.Core.Editor
{
    public interface IDataChangeProvider
    {
        CoreObject GetObjectOriginal(Layer2Id id);
        CoreObject GetObjectCurrent(Layer2Id id);
    }
}
