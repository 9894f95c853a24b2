/*
 * Groups several BOM components into one component whose parameters summarize the members. The
 * members live in an observable collection kept in designator order when sorting is on, and any
 * change to it re-sorts the members and rebuilds the group parameters. Rebuilding takes the union
 * of all member parameter definitions and derives one group value per name: quantity parameters
 * are summed, and the others are merged from the members' string values. Setting the group's
 * schema passes it on to every member.
 */
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Schema.Factory;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Melnotro.BOM.Schema
{
    internal sealed class BomGroup : BomComponent, IBomGroup
    {
        /// <summary>
        /// Markers that stand for a member lacking the parameter or having an empty value; they can
        /// appear inside a joined group value.
        /// </summary>
        private const string NoParameterValue = "[NoParam]";
        private const string EmptyParameterValue = "[NoValue]";
        private static readonly IEnumerable<string> NoValueSet = new[] { NoParameterValue, EmptyParameterValue };
        private readonly bool sorted;
        private readonly bool noDuplicateParameterValues;

        private readonly ObservableCollection<IBomComponent> components = new ObservableCollection<IBomComponent>();
        public BomGroup(IBomSchema schema, params IBomComponent[] components) : this(schema, components.AsEnumerable())
        {
        }
        public BomGroup(IBomSchema schema, IEnumerable<IBomComponent> components, bool sorted = true) : this(schema, components, null, sorted)
        {
        }
        public BomGroup(IBomSchema schema, IEnumerable<IBomComponent> components, IBomComponent parent, bool sorted = true) : base(schema, null)
        {
            Parent = parent;
            // Read once at construction, so later option changes do not affect this group.
            noDuplicateParameterValues = schema.Manager.Options.NoDuplicateParameterValuesInGroup;
            this.sorted = sorted;
            // The handler is subscribed only after the initial fill, so filling raises no refresh;
            // parameters are built once explicitly below.
            this.components.AddRange(sorted ? SortComponents(components) : components);
            this.components.CollectionChanged += Components_CollectionChanged;
            RefreshParameters();
        }
        public override IBomSchema Schema
        {
            set
            {
                base.Schema = value;
                foreach (var component in components)
                {
                    component.AsObject().Schema = value;
                }
            }
        }
        /// <summary>
        /// Taken from the first member, which is the first in designator order when sorting is on;
        /// null for an empty group.
        /// </summary>
        public override IBomCatalogItem CatalogItem => components.FirstOrDefault()?.CatalogItem;
        public IList<IBomComponent> Components => components;

        private void Components_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (sorted)
            {
                // Member order is replaced with a freshly sorted list before the parameters are
                // rebuilt.
                components.Assign(SortComponents(components).ToList());
            }
            RefreshParameters();
        }
        private IEnumerable<IBomComponent> SortComponents(IEnumerable<IBomComponent> components) =>
            components.OrderBy(component => component, BomComponentComparer.Designator);

        /// <remarks>BEWARE of concurrency issues.  It's a group wide operation.  This could be very slow with
        /// a lot of a lot of components or Catalog properties.  Only call when needed.</remarks>
        private void RefreshParameters()
        {
            // Parameters are cleared and rebuilt from scratch, so a name that no member has any
            // more disappears from the group.
            Parameters.Clear();
            foreach (var parameterDef in GetParameterDefinitions())
            {
                var groupParameter = GetGroupParameter(parameterDef);
                if (groupParameter is not null)
                {
                    Parameters.Add(groupParameter);
                }
            }
        }
        private IEnumerable<IBomParameterDefinition> GetParameterDefinitions()
        {
            // Definitions from different members are deduplicated by this comparer, so each shared
            // name yields one group parameter.
            var parameterDefinitionSet = new HashSet<IBomParameterDefinition>(
                new BomParameterDefinitionEqualityComparer(true));
            foreach (var component in components)
            {
                parameterDefinitionSet.UnionWith(component.Parameters);
            }
            return parameterDefinitionSet;
        }
        private IBomParameter GetGroupParameter(IBomParameterDefinition parameterDef)
        {
            var parameterName = parameterDef.Name;
            if (parameterName.StartsWith("Quantity", StringComparison.OrdinalIgnoreCase)
                && IsQuantityParameter(parameterDef))
            {
                // Example: members with Quantity 2, 3 and 1 give a group Quantity of 6.
                return new BomParameter<int>(parameterName, components.Sum(cmp => cmp.Parameters.IntValue[parameterName]), BomParameterSource.Generated);
            }
            var valueList = new List<string>();
            foreach (var component in components)
            {
                if (!component.Parameters.TryGet(parameterName, out var parameter))
                {
                    valueList.Add(NoParameterValue);
                    continue;
                }
                var strValue = parameter.StrValue;
                if (string.IsNullOrEmpty(strValue))
                {
                    strValue = EmptyParameterValue;
                }
                valueList.Add(strValue);
            }
            // Uniqueness ignores case, so "10k" and "10K" count as one value.
            var uniqueValues = new HashSet<string>(valueList, StringComparer.OrdinalIgnoreCase);
            string paramValue;
            // If every member lacks the parameter, the group gets none; if at least one member has
            // it empty and none has a real value, the group value is an empty string.
            if (uniqueValues.IsSubsetOf(NoValueSet))
            {
                // no group parameters if no values, except for an empty string
                if (!uniqueValues.Contains(EmptyParameterValue))
                {
                    return null;
                }
                paramValue = string.Empty;
            }
            else
            {
                // For members 10k, 10k, 4k7: with duplicates suppressed, the distinct values are
                // joined, listing 10k and 4k7 once each; otherwise all values are joined in member
                // order as "10k, 10k, 4k7". When all members agree, the first member's value is
                // used as it is.
                paramValue = noDuplicateParameterValues ? string.Join(", ", uniqueValues) :
                    uniqueValues.Count > 1 ? string.Join(", ", valueList) : valueList[0];
            }
            try
            {
                return Schema.Factory.CreateParameter(parameterDef, paramValue);
            }
            catch
            {
                // If building a parameter of the definition's type throws, a String parameter with
                // the same name, source and comparer and a null value is returned instead, so the
                // group still lists the name.
                return Schema.Factory.CreateParameter(parameterName, null, BomParameterType.String, parameterDef.Source, parameterDef.Comparer);
            }
        }
        private bool IsQuantityParameter(IBomParameterDefinition parameterDef)
        {
            if (parameterDef.Name.Equals("Quantity", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            // Other names beginning with Quantity are summed only when they match the quantity
            // name of one of the repository's variants; otherwise they are merged like strings.
            foreach (var variantName in Schema.Manager.Repository.Variants)
            {
                if (parameterDef.Name.Equals(ParameterName.QuantityForVariant(variantName), StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
