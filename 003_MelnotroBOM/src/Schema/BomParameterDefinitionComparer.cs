/*
 * Supplies two shared orderings of parameter definitions. One orders by name, comparing ordinally
 * and ignoring case; the other orders by data source, using a fixed priority table that ranks
 * calculated fields first and project-file values last. Each comparer is built lazily on first
 * access and then reused. Both place a null definition before any non-null one.
 */
namespace Melnotro.BOM.Schema
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Defines comparers for parameter's definition objects.
    /// </summary>
    internal static class BomParameterDefinitionComparer
    {
        private static readonly Lazy<IComparer<IBomParameterDefinition>> NameComparer =
            new Lazy<IComparer<IBomParameterDefinition>>(
                () => Comparer<IBomParameterDefinition>.Create(CompareByNames));

        private static readonly Lazy<IComparer<IBomParameterDefinition>> SourceComparer =
            new Lazy<IComparer<IBomParameterDefinition>>(
                () => Comparer<IBomParameterDefinition>.Create(CompareBySource));

        /// <summary>
        /// A lower number sorts first. For example, PcbData against ProjectData gives 2 - 7 = -5,
        /// so the PCB definition comes first. The values stay small, so the subtraction cannot
        /// overflow.
        /// </summary>
        private static readonly Dictionary<BomParameterSource, int> SourcePriorities =
            new Dictionary<BomParameterSource, int>
                {
                    { BomParameterSource.CalculatedField, 1 },
                    { BomParameterSource.PcbData, 2 },
                    { BomParameterSource.VaultData, 3 },
                    { BomParameterSource.SchematicData, 4 },
                    { BomParameterSource.LibrarySymbol, 5 },
                    { BomParameterSource.LibraryModel, 6 },
                    { BomParameterSource.ProjectData, 7 },
                    { BomParameterSource.ProjectFile, 8 }
                };

        /// <summary>
        /// Gets the recommended default comparer of the BOM parameter definition.
        /// </summary>
        /// <value>The default BOM parameter definition comparer.</value>
        public static IComparer<IBomParameterDefinition> Default
        {
            get
            {
                return NameComparer.Value;
            }
        }

        /// <summary>
        /// Gets the BOM parameter definition comparer with data source preferences.
        /// The source with smallest priority will be preferred to use for comparison.
        /// </summary>
        /// <value>The BOM parameter definition comparer with data source preferences.</value>
        public static IComparer<IBomParameterDefinition> Source
        {
            get
            {
                return SourceComparer.Value;
            }
        }

        private static int CompareByNames(IBomParameterDefinition x, IBomParameterDefinition y)
        {
            if (ReferenceEquals(x, y))
            {
                return 0;
            }

            if (x == null)
            {
                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            // "pins" and "PINS" compare as 0, so definitions that differ only in case tie under
            // Default.
            return StringComparer.OrdinalIgnoreCase.Compare(x.Name, y.Name);
        }

        private static int CompareBySource(IBomParameterDefinition x, IBomParameterDefinition y)
        {
            if (ReferenceEquals(x, y))
            {
                return 0;
            }

            if (x == null)
            {
                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            var sourceX = x.Source;
            var sourceY = y.Source;

            // Equal sources return before any table lookup, so two definitions with the same
            // unlisted source compare as equal instead of throwing.
            if (sourceX == sourceY)
            {
                return 0;
            }

            return GetSourcePriority(sourceX) - GetSourcePriority(sourceY);
        }

        private static int GetSourcePriority(BomParameterSource source)
        {
            int priority;

            // A source missing from the table makes the whole comparison throw BomException, which
            // also aborts any sort that uses the Source comparer.
            if (!SourcePriorities.TryGetValue(source, out priority))
            {
                throw new BomException(string.Format("Unknown parameter source: {0}", source));
            }

            return priority;
        }
    }
}
