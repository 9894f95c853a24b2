/*
 * Produces a name the supplied isUnique predicate accepts, by appending increasing number
 * suffixes. An instance stores one predicate so callers can reuse it through Ensure and
 * IsSatisfiedFor.
 */
using System;

namespace Melnotro.ActiveBOM.Server.Common
{
    public class NameUniqueness
    {
        public NameUniqueness(Func<string, bool> isUnique)
        {
            this.isUnique = isUnique;
        }

        public static string Ensure(string desiredName, Func<string, bool> isUnique, int? desiredSuffix = null)
        {
            string name = desiredName;

            // Try desired name with suffix
            if (desiredSuffix != null)
            {
                name = string.Format("{0} {1}", name, desiredSuffix);
            }

            // Get the hint of what suffix number to use
            int newSuffixNumber = desiredSuffix != null ? desiredSuffix.Value : 0;

            // Find first unique name
            while (!isUnique(name))
            {
                newSuffixNumber++;
                name = string.Format("{0} {1}", desiredName, newSuffixNumber);
            }

            return name;
        }

        public string Ensure(string desiredName, int? desiredSuffix = null)
        {
            return Ensure(desiredName, isUnique, desiredSuffix);
        }

        public bool IsSatisfiedFor(string name)
        {
            return isUnique(name);
        }

        readonly Func<string, bool> isUnique;
    }
}
