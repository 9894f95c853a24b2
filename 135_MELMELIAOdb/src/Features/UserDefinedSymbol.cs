/*
 * Pairs a user-defined symbol's name with the features parsed from its file, exposing the given
 * list read-only without copying it.
 */
using System.Collections.Generic;

namespace MELMELIA.Odb.Features
{
    public class UserDefinedSymbol : ISymbol
    {
        public string Name { get; }
        public IReadOnlyList<Feature> Features { get; }

        public UserDefinedSymbol(string name, List<Feature> features)
        {
            Name = name;
            Features = features;
        }

        public override string ToString() => $"{Name}: {Features.Count} features";
    }
}
