/*
 * A keyed group exposing its members as untyped objects.
 */
using System.Collections.Generic;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    public interface IGroupObject
    {
        string Key { get; }

        IEnumerable<object> Items { get; }
    }
}
