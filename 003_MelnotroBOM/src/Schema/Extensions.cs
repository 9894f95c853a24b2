/*
 * Extension helpers for the schema layer. They map both ways between CLR types and
 * BomParameterType, merge parameter definitions and parameters by source priority, and set one
 * value across variants. They also look up definitions by name ignoring case, check whether a
 * component is alternate or fitted, compute production quantity, and cast the manager and
 * component interfaces to their concrete classes. AddDefinition and SetParameter both use
 * BomParameterDefinitionComparer.Source to decide whether a newcomer replaces the stored entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melnotro.BOM.Catalog;

namespace Melnotro.BOM.Schema
{
    public static class Extensions
    {
        /// <summary>
        /// The two maps must stay inverses of each other. Any type outside these four, such as long
        /// or float, makes ToBomParameterType throw BomException.
        /// </summary>
        private static Dictionary<Type, BomParameterType> typeToBomParameterType = new Dictionary<Type, BomParameterType>
        {
            [typeof(string)] = BomParameterType.String,
            [typeof(bool)] = BomParameterType.Boolean,
            [typeof(int)] = BomParameterType.Number,
            [typeof(double)] = BomParameterType.Double
        };

        private static Dictionary<BomParameterType, Type> bomParameterTypeToType = new Dictionary<BomParameterType, Type>
        {
            [BomParameterType.String] = typeof(string),
            [BomParameterType.Boolean] = typeof(bool),
            [BomParameterType.Number] = typeof(int),
            [BomParameterType.Double] = typeof(double)
        };

        public static BomParameterType ToBomParameterType(this Type type)
        {
            BomParameterType paramType;

            if (!typeToBomParameterType.TryGetValue(type, out paramType))
            {
                throw new BomException($"BomParameterType mapping not found for type {type}");
            }

            return paramType;
        }

        public static Type ToType(this BomParameterType bomType)
        {
            Type type;

            if (!bomParameterTypeToType.TryGetValue(bomType, out type))
            {
                throw new BomException($"BomParameterType mapping not found for type {bomType}");
            }

            return type;
        }

        public static void SetForVariants<T>(
            this IBomParameterDictionary parameters,
            IEnumerable<string> variantNames,
            string parameterName,
            T parameterValue,
            BomParameterSource source)
        {
            // Sets the same value and source under each name that ForVariants produces from the
            // parameter name and the variant list.
            foreach (string variantName in parameterName.ForVariants(variantNames))
            {
                parameters.Set(variantName, parameterValue, source);
            }
        }

        public static bool TryFind(
            this IEnumerable<IBomParameterDefinition> source,
            string name,
            out IBomParameterDefinition definition)
        {
            // Returns the first match, ignoring case, so "qty" finds a definition named "Qty".
            // When nothing matches, definition is null and the method returns false.
            definition = source.FirstOrDefault(
                pd => pd.Name.Equals(name, StringComparison.OrdinalIgnoreCase));

            return definition != null;
        }

        /// <summary>
        /// A component counts as alternate whenever it has a Parent.
        /// </summary>
        public static bool IsAlternate(this IBomComponent component) => component.Parent != null;

        public static bool? IsFitted(this IBomComponent component)
        {
            // Returns null when the Fitted value read here is null, true when it equals "Fitted"
            // ignoring case, and false for any other text.
            string fitted = component.Parameters.Get<string>("Fitted", null);

            return fitted == null ? (bool?)null : string.Equals(fitted, "Fitted", StringComparison.OrdinalIgnoreCase);
        }

        public static void AddDefinition(
            this Dictionary<string, IBomParameterDefinition> definitions,
            IBomParameterDefinition definition)
        {
            string key = definition.Name;

            // An existing entry with the same type and source is kept. Otherwise the source
            // comparer decides: a result of 0 or less keeps the old definition, so a newcomer
            // replaces it only when the old one compares greater.
            if (definitions.TryGetValue(key, out IBomParameterDefinition oldDefinition))
            {
                if (oldDefinition.Type == definition.Type && oldDefinition.Source == definition.Source)
                {
                    return;
                }

                if (BomParameterDefinitionComparer.Source.Compare(oldDefinition, definition) <= 0)
                {
                    return;
                }
            }

            definitions[key] = definition;
        }

        public static void AddDefinition(
            this Dictionary<string, IBomParameterDefinition> definitions,
            string name,
            BomParameterType type,
            BomParameterSource? source = null,
            IComparer<IBomParameter> comparer = null)
        {
            // Records that the caller gave no source and the old source was reused. In that case
            // the new definition replaces the old one without the priority check, which is how a
            // type change keeps the earlier source.
            bool inheritedSource = false;

            if (definitions.TryGetValue(name, out IBomParameterDefinition oldDefinition))
            {
                // When no source is given and the type matches, the existing definition stays
                // whatever its source is.
                if (oldDefinition.Type == type && (source == null || oldDefinition.Source == source))
                {
                    return;
                }

                if (source == null)
                {
                    source = oldDefinition.Source;
                    inheritedSource = true;
                }
            }

            IBomParameterDefinition newDefinition =
                BomSchema.Factory.CreateParameterDefinition(name, type, source ?? BomParameterSource.System, false, comparer);

            if (!inheritedSource && oldDefinition != null && BomParameterDefinitionComparer.Source.Compare(oldDefinition, newDefinition) <= 0)
            {
                return;
            }

            definitions[name] = newDefinition;
        }

        public static void SetParameter(
            this IBomParameterDictionary parameters,
            IBomParameter parameter)
        {
            // An existing parameter that compares lower by source is kept, and an equal or higher
            // one is replaced. Ties therefore replace here, unlike AddDefinition, where ties keep
            // the old definition.
            if (parameters.TryGet(parameter.Name, out IBomParameter existing) &&
                BomParameterDefinitionComparer.Source.Compare(existing, parameter) < 0)
            {
                return;
            }

            parameters.Set(parameter);
        }

        public static void SetParameter<T>(
            this IBomParameterDictionary parameters,
            string name,
            T value,
            BomParameterSource source = BomParameterSource.System,
            IComparer<IBomParameter> comparer = null) => parameters.SetParameter(
                BomSchema.Factory.CreateParameter(name, value, source, comparer));

        /// <summary>
        /// Multiplies the per-unit quantity by the manager's ProductionQuantity option. For
        /// example, 4 per unit times 25 units gives 100.
        /// </summary>
        public static int GetProductionQuantity(this IBomComponent component) =>
            component.Quantity * component.Schema.Manager.Options.ProductionQuantity;

        /// <summary>
        /// These casts throw InvalidCastException when the interface is not backed by the concrete
        /// class.
        /// </summary>
        internal static BomManager AsObject(this IBomManager manager) => (BomManager)manager;

        internal static BomComponent AsObject(this IBomComponent component) => (BomComponent)component;
    }
}
