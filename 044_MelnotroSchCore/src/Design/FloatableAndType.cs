/*
 * Three single-method capability interfaces: floating state, graphical sch data and harness type.
 */
using Melnotro.Sch.Core.Model;

namespace Melnotro.Sch.Core.Design;

public interface IFloatableObject
{
    bool IsFloating();
}

public interface IHasSchData
{
    RT_SchDataModel.ISchDataGraphicalObject GetSchData();
}

public interface IHasHarnessType
{
    string GetHarnessType();
}
