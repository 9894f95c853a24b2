/*
 * Tells whether a component's parameter value differs from the one on the component its base
 * belongs to. A lazily built map from top-level components to a top-level component containing
 * their base is discarded by Update, which also raises Changed. The map is rebuilt from the
 * manager's schema on the next query. Values are compared as strings, with missing and null
 * treated as empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.ActiveBOM.Server.Common;
using Melnotro.BOM.Schema;

namespace Melnotro.ActiveBOM.Server.Model
{
    public class BomVariationsSet
    {
        /// <summary>
        /// Quantity is never reported as varied.
        /// </summary>
        private static readonly string[] DoNotCheckParameters = { "Quantity" };

        private readonly ResettableLazy<Dictionary<IBomComponent, IBomComponent>> variedBaseComponents;

        public BomVariationsSet(Func<IActiveBomManager> getManager)
        {
            // getManager is called only when the map is first read after construction or Reset.
            variedBaseComponents = new ResettableLazy<Dictionary<IBomComponent, IBomComponent>>(() => BuildTopLevelBaseComponents(getManager().Schema));
        }

        public bool Any(IBomComponent component, string parameter)
        {
            if (DoNotCheckParameters.Contains(parameter))
                return false;

            // Only top-level components are keys, so nested components and those without a base
            // give false.
            if (!variedBaseComponents.Value.TryGetValue(component, out IBomComponent baseComponent))
                return false;

            return ParameterValuesVisuallyVaried(parameter, component, baseComponent);
        }

        public void Update()
        {
            variedBaseComponents.Reset();

            Changed?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler Changed;

        private static Dictionary<IBomComponent, IBomComponent> BuildTopLevelBaseComponents(IBomSchema schema)
        {
            // Maps every component in each top-level tree to that top-level component; the indexer
            // overwrites, so if a component occurs in two trees, the later tree wins.
            var firstComponentInTopLevelGroup = new Dictionary<IBomComponent, IBomComponent>();
            foreach (var topLevelComponent in schema.Components)
            foreach (var componentOfGroup in topLevelComponent.AsFlatten())
                firstComponentInTopLevelGroup[componentOfGroup] = topLevelComponent;

            var result = new Dictionary<IBomComponent, IBomComponent>();
            foreach (var topLevelComponent in schema.Components)
            foreach (var component in topLevelComponent.AsFlatten())
            {
                // If top-level T contains C, whose base B lies in top-level U's tree, then
                // result[T] = U; when several matches occur, the last one wins.
                if (component.BaseComponent != null && firstComponentInTopLevelGroup.TryGetValue(component.BaseComponent, out IBomComponent firstComponent))
                    result[topLevelComponent] = firstComponent;
            }

            return result;
        }

        private static bool ParameterValuesVisuallyVaried(string parameterName, IBomComponent component1, IBomComponent component2)
        {
            // The default and the null check make absent, null and "" compare equal, so none of
            // them counts as a variation.
            var value1 = component1.Parameters.Get<string>(parameterName, "") ?? "";
            var value2 = component2.Parameters.Get<string>(parameterName, "") ?? "";

            return value1 != value2;
        }
    }
}
