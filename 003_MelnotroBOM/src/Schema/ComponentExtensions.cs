using System.Collections.Generic;
using System.Linq;

namespace Melnotro.BOM.Schema
{
    public static class ComponentExtensions
    {
        /// <summary>The component itself, or for a group all the components in it (at any depth).</summary>
        public static IEnumerable<IBomComponent> AsFlatten(this IBomComponent component)
        {
            return component.IsGroup()
                ? component.AsGroup().Components.SelectMany(AsFlatten)
                : new[] { component };
        }
    }
}
