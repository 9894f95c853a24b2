/*
 * Container of child objects by id; GetObject may return null.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Melnotro.Sch.Core.Design;

public interface IComplexObject<T> where T : CoreObject
{
    [CanBeNull]
    T GetObject(Layer2Id id);
    IEnumerable<T> GetObjects();
}
