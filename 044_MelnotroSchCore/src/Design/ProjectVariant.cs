using Melnotro.Sch.Data.Project.Project;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Sch.Core.Design
{
    /// <summary>
    /// Represent immutable list of variants available in the project. 
    /// </summary>
    public class ProjectVariant
    {
        /// <summary>
        /// Holds variations in the order they were added, including duplicates. The lookup maps
        /// keep only the last variation for each unique id and each designator.
        /// </summary>
        private readonly List<Variation> variations = new List<Variation>();
        private readonly Dictionary<string, Variation> uniqueIdToVariation = new Dictionary<string, Variation>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Maps the tail of a unique id, from the last backslash onward, to every full unique id
        /// that ends with it. Example: "A\B\C" is stored under "\C", and the backslash is kept.
        /// </summary>
        private readonly Dictionary<string, HashSet<string>> logicalUniqueIdToUniqueIds = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Variation> designatorToVariation = new Dictionary<string, Variation>(StringComparer.OrdinalIgnoreCase);

        private readonly Dictionary<string, string> parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Gets a serialized unique identifier that identifies a project variant. 
        /// </summary>
        public string UniqueId { get;  }

        /// <summary>
        /// Gets the description of variant.
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// Gets index of variant.
        /// </summary>
        public int Index { get;  }

        /// <summary>
        /// Creates new ProjectVariant with set parameters.
        /// </summary>
        public ProjectVariant(string uniqueId, string description, int index)
        {
            // Null or blank text becomes string.Empty.
            UniqueId = string.IsNullOrWhiteSpace(uniqueId) ? string.Empty : uniqueId;
            Description = string.IsNullOrWhiteSpace(description) ? string.Empty : description;
            Index = index;
        }

        /// <summary>
        /// Constructor that creates immutable project variant copy based on ProjectVariantData. 
        /// </summary>
        public ProjectVariant(ProjectVariantData projectVariant) : this(projectVariant.UniqueId, projectVariant.Description, projectVariant.Index)
        {
            // The caller's parameters are copied into this variant's own dictionary, which
            // compares keys ignoring case.
            foreach (var parameter in projectVariant.Parameters)
            {
                parameters[parameter.Key] = parameter.Value;
            }
            foreach (var variation in projectVariant.Variations)
            {
                AddVariation(new Variation(variation));
            }
        }

        /// <summary>
        /// Copy constructor that creates copy of project variant. 
        /// </summary>
        public ProjectVariant(ProjectVariant projectVariant) : this(projectVariant, projectVariant.variations)
        {
        }

        /// <summary>
        /// Constructor that creates copy of project variant with filtered variations (e.g. nonmanufacturing vs manufacturing version). 
        /// </summary>
        public ProjectVariant(ProjectVariant projectVariant, IEnumerable<Variation> variations)
        {
            UniqueId = projectVariant.UniqueId;
            Description = projectVariant.Description;
            Index = projectVariant.Index;
            foreach (var variation in variations)
            {
                AddVariation(new Variation(variation));
            }
            foreach(var parameter in projectVariant.parameters)
            {
                parameters.Add(parameter.Key, parameter.Value);
            }
        }
        

        /// <summary>
        /// Gets a list of all variations owned by this project variant.
        /// </summary>
        public IReadOnlyList<Variation> GetVariations()
        {
            return variations;
        }

        /// <summary>
        /// Tries to find variation with the specified unique id.
        /// </summary>
        public bool TryGetVariationByUniqueId(string variationUniqueId, out Variation variation)
        {
            return uniqueIdToVariation.TryGetValue(variationUniqueId, out variation);
        }

        /// <summary>
        /// Gets a variations with specified logical unique id. 
        /// </summary>
        public IEnumerable<Variation> GetVariationsByLogicalUniqueId(string variationLogicalUniqueId)
        {
            if (logicalUniqueIdToUniqueIds.TryGetValue(variationLogicalUniqueId, out var uniqueIds))
            {
                foreach (var uniqueId in uniqueIds)
                {
                    if (uniqueIdToVariation.TryGetValue(uniqueId, out var variation))
                    {
                        yield return variation;
                    }
                }
            }
        }

        /// <summary>
        /// Tries to find variation with the specified designator.
        /// </summary>
        public bool TryGetVariationByDesignator(string variationDesignator, out Variation variation)
        {
            return designatorToVariation.TryGetValue(variationDesignator, out variation);
        }

        /// <summary>
        /// Gets variations of specified type (variant kind)
        /// </summary>
        public IEnumerable<Variation> GetVariationsByKind(RT_Workspace.TVariationKind variationKind)
        {
            // This reads uniqueIdToVariation, so a variation replaced under the same unique id is
            // not returned, even though it stays in GetVariations.
            return uniqueIdToVariation.Values.Where(variation => variation.Kind == variationKind);
        }

        /// <summary>
        /// Adds variation. Internal use only.
        /// </summary>
        public void AddVariation(Variation variation)
        {
            variations.Add(variation);
            var uniqueId = variation.UniqueId;
            uniqueIdToVariation[uniqueId] = variation;

            // A unique id with no backslash is not indexed by logical id.
            var indexOfLastBackslash = uniqueId.LastIndexOf('\\');
            if (indexOfLastBackslash != -1)
            {
                var logicalUniqueId = uniqueId.Substring(indexOfLastBackslash);
                if (!logicalUniqueIdToUniqueIds.TryGetValue(logicalUniqueId, out var uniqueIds))
                {
                    logicalUniqueIdToUniqueIds.Add(logicalUniqueId, uniqueIds = new HashSet<string>(StringComparer.OrdinalIgnoreCase));
                }
                uniqueIds.Add(uniqueId);
            }

            designatorToVariation[variation.Designator] = variation;
        }

        /// <summary>
        /// Adds variation parameter. Internal use only.
        /// </summary>
        public void AddParameter(string parameterName, string parameter)
        {
            // A null name is stored under string.Empty. A blank value becomes string.Empty. A name
            // already present is overwritten.
            parameters[parameterName ?? string.Empty] = string.IsNullOrWhiteSpace(parameter) ? string.Empty : parameter;
        }
    }
}
