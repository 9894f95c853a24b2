/*
 * Compares BOM parameters of one value type in two steps: first their definitions, through
 * BomParameterDefinitionEqualityComparer.Default, then their values, through
 * BomParameterValueComparer<TParamType>.Default. Each closed generic type has its own lazily built
 * Default instance and its own static pair of helper comparers.
 */
using System;
using System.Collections.Generic;

namespace Melnotro.BOM.Schema
{
    internal sealed class BomParameterEqualityComparer<TParamType> : IEqualityComparer<IBomParameter>
    {
        private static readonly Lazy<IEqualityComparer<IBomParameter>> defaultComparer =
            new Lazy<IEqualityComparer<IBomParameter>>(() => new BomParameterEqualityComparer<TParamType>());

        private static readonly IEqualityComparer<IBomParameterDefinition> definitionEqualityComparer =
            BomParameterDefinitionEqualityComparer.Default;

        private static readonly BomParameterValueComparer<TParamType> valueEqualityComparer =
            BomParameterValueComparer<TParamType>.Default;

        public BomParameterEqualityComparer()
        {
        }

        public static IEqualityComparer<IBomParameter> Default => defaultComparer.Value;

        bool IEqualityComparer<IBomParameter>.Equals(IBomParameter x, IBomParameter y)
        {
            if (x == y)
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            // A definition mismatch ends the check early, so the value comparer only ever sees
            // parameters whose definitions match.
            if (!definitionEqualityComparer.Equals(x, y))
            {
                return false;
            }

            return valueEqualityComparer.Equals(x, y);
        }

        int IEqualityComparer<IBomParameter>.GetHashCode(IBomParameter obj)
        {
            if (obj == null)
            {
                return 0;
            }

            // XORs the definition hash with the value hash, since Equals needs both parts to
            // agree.
            return definitionEqualityComparer.GetHashCode(obj) ^
                   valueEqualityComparer.GetHashCode(obj);
        }
    }
}
