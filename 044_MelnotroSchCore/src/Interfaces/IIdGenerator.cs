/*
 * Extends IUniqueIdGenerator with a NewId method that returns a Layer2Id.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.DataModel.Interfaces;

namespace Melnotro.Sch.Core.Interfaces
{
    public interface IIdGenerator : IUniqueIdGenerator
    {
        Layer2Id NewId();
    }
}
