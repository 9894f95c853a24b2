/*
 * Marks objects that expose a read-only Layer2Id identifier through Id.
 */
namespace Melnotro.Sch.Core.Interfaces
{
    public interface IIdentifiable
    {
        Melnotro.Sch.Core.Design.Layer2Id Id { get; }
    }
}
