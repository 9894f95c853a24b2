/*
 * Traceable object that exposes its own id and its sheet's id.
 */
namespace Melnotro.Sch.Core.Design;

public interface ITraceObject
{
    Layer2Id Id { get; }

    Layer2Id GetSchematicId();
}
