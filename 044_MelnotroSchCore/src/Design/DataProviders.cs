/*
 * Gives access to a sheet's objects by Layer2Id: lookup, typed enumeration, add, remove, update
 * and a connectivity tolerance. The masking variant adds the owning project and checks whether an
 * id or an object is masked.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Melnotro.Sch.Core.Design;

public interface IDataProvider
{
    CoreObject GetCoreObject(Layer2Id id);
    SchematicObject GetObject(Layer2Id id);
    T GetObject<T>(Layer2Id id) where T : SchematicObject;
    IEnumerable<T> GetCoreObjectsByType<T>() where T : CoreObject;
    IEnumerable<CoreObject> GetCoreObjects();
    IEnumerable<SchematicObject> GetObjects();
    /// <summary>
    /// Marked NotNull for analysis tools, so callers must not pass null.
    /// </summary>
    void AddObject([NotNull] SchematicObject obj);
    SchematicObject RemoveObject(Layer2Id id);
    void UpdateObject([NotNull] SchematicObject schObject);
    int GetConnectivityTolerance();
}

public interface IMaskingDataProvider : IDataProvider
{
    ProjectData GetProject();
    bool IsMasked(Layer2Id id);
    bool IsMasked(Junction junction);
    bool IsMasked(Segment segment);
    bool IsMasked<T>(T objectT, IMaskingDataProvider dataProvider) where T : CoreObject;
    bool IsMasked(PinBase connectedPin);
    bool IsMasked(DirectiveObject directiveObject);
}
