/*
 * Builds a BomParameter whose source is System, which is marked as a system parameter and has no
 * comparer, from either a fixed value or a value factory.
 */
using System;

namespace Melnotro.BOM.Schema
{
    internal sealed class BomSystemParameter<TParamType> : BomParameter<TParamType>
    {
        public BomSystemParameter(string name, TParamType value) : 
            base(name, value, BomParameterSource.System, null, isSystem: true)
        {
        }

        public BomSystemParameter(string name, Func<TParamType> valueFactory) :
            base(name, valueFactory, BomParameterSource.System, null, isSystem: true)
        {
        }
    }
}
