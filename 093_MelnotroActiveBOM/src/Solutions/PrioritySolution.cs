/*
 * Pairs a catalog solution with its prioritized part choices and a flag for use in the BOM.
 * Equality and the hash code depend only on the wrapped solution. As a result, two wrappers of the
 * same solution are equal whatever their part choices.
 */
using System;
using System.Collections.Generic;
using Melnotro.ActiveBOM.Catalog;

namespace Melnotro.ActiveBOM.Solutions
{
    internal sealed class PrioritySolution : IPrioritySolution, IEquatable<IPrioritySolution>
    {
        public PrioritySolution(IActiveBomSolution solution, IEnumerable<IPriorityPartChoice> partChoices)
        {
            Solution = solution;
            PartChoices = partChoices;
        }

        public IActiveBomSolution Solution { get; }
        public IEnumerable<IPriorityPartChoice> PartChoices { get; }

        public bool UseInBom { get; set; }

        public bool Equals(IPrioritySolution other)
        {
            return Solution.Equals(other?.Solution);
        }

        public override bool Equals(object other)
        {
            return Equals(other as IPrioritySolution);
        }

        public override int GetHashCode()
        {
            return Solution.GetHashCode();
        }
    }
}
