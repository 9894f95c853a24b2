/*
 * VariantProfileMapping wraps a dictionary from variant name to profile name and exposes it as a
 * read-only dictionary; entries come only from the constructor or the init-only indexer. Resolve
 * checks each pair against a Project and lazily yields errors tagged with the screens they belong
 * to. A variant must exist unless it is the root variant. A profile must exist unless the name is
 * empty and either the chain has no profiles or empty profiles are allowed. The profile must also
 * be among those available to the variant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses.Variants
{

  /// <summary>
  /// Maps variant names to <see cref="Profile"/> names.
  /// </summary>
  public class VariantProfileMapping : IReadOnlyDictionary<string, string>, IEquatable<VariantProfileMapping>
  {
    private readonly Dictionary<string, string> m_dictionary = new Dictionary<string, string>();
    /// <summary>
    /// Screens attached to errors about variants and profile availability.
    /// </summary>
    private static readonly ScreenId[] VariantErrorScreens = new[] { ScreenId.VariationProperties, ScreenId.VariationsList };
    /// <summary>
    /// Screens attached to errors about missing or unspecified profiles.
    /// </summary>
    private static readonly ScreenId[] ProfileErrorScreens = new[] { ScreenId.VariationsList, ScreenId.WorkspaceSettings };

    public VariantProfileMapping() { }

    public VariantProfileMapping(IEnumerable<KeyValuePair<string, string>> variantProfiles)
    {
      // A null source leaves the mapping empty.
      if (variantProfiles != null)
      {
        m_dictionary.AddRange(variantProfiles);
      }
    }

    public string this[string key]
    {
      get => m_dictionary[key];
      // The init accessor lets object initializers add entries; setting a key twice keeps the last
      // value.
      init => m_dictionary[key] = value;
    }

    public IEnumerable<string> Keys => m_dictionary.Keys;

    public IEnumerable<string> Values => m_dictionary.Values;

    public int Count => m_dictionary.Count;

    public bool ContainsKey(string key)
    {
      return m_dictionary.ContainsKey(key);
    }

    public bool TryGetValue(string key, out string value)
    {
      return m_dictionary.TryGetValue(key, out value);
    }

    public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
    {
      return m_dictionary.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    #region Overrides

    public override bool Equals(object obj)
    {
      return Equals(obj as VariantProfileMapping);
    }

    public bool Equals(VariantProfileMapping other)
    {
      // Pairs compare by both key and value; with equal counts and keys unique, no pair of other
      // missing here means the two hold the same pairs.
      return other != null && other.Count == Count && !other.Except(this).Any();
    }

    public override int GetHashCode()
    {
      var hashCode = new HashCode();
      // Entries are sorted by key so the hash does not depend on dictionary order, which matches
      // the order-insensitive Equals.
      foreach (var kvp in m_dictionary.OrderBy(kvp => kvp.Key))
      {
        hashCode.Add(kvp);
      }
      return hashCode.ToHashCode();
    }

    #endregion

    /// <summary>
    /// Resolves variant/profile names with their corresponding instances.
    /// </summary>
    /// <param name="preamble">The preamble to resolve against</param>
    /// <param name="allowEmptyProfiles">If set to true, allow errors where profiles can't be resolved.</param>
    /// <returns>An enumeration of any generated errors.</returns>
    public IEnumerable<Error> Resolve(Project preamble, bool allowEmptyProfiles = false)
    {
      // An empty mapping yields exactly one error and nothing else.
      if (Count == 0)
      {
        yield return new Error(ErrorCategory.ProjectStructure, $"Must be set to run in at least one variant")
        {
          Screens = new[] { ScreenId.VariationsList }
        };
        yield break;
      }

      // Decides whether an empty profile name counts as an error: a chain with no profiles makes
      // an empty name acceptable.
      bool anyProfiles = preamble.Chain.Profiles.Count > 0;

      foreach (var (variantName, profileName) in this)
      {
        // The root variant is matched by exact name and needs no entry in preamble.Variants.
        bool isRoot = variantName == Variant.RootVariantName;
        var profile = preamble.Chain.Profiles.FirstOrDefault(p => p.Name == profileName);
        var variant = preamble.Variants.FirstOrDefault(v => v.Name == variantName);

        // For the root, the available profiles are all chain profiles minus
        // DeselectedRootProfiles; any other variant uses its own selected list, or none if it was
        // not found.
        var selectedProfiles = isRoot
          ? preamble.Chain.Profiles.Select(p => p.Name).Except(preamble.DeselectedRootProfiles)
          : variant?.Profiles ?? Enumerable.Empty<string>();

        // Early exits for invalid combinations:
        if (!isRoot && variant == null)
        {
          yield return new Error(ErrorCategory.ProjectStructure, $"Unable to find variant \"{variantName}\"")
          {
            Screens = VariantErrorScreens
          };
          continue;
        }

        if (profile == null)
        {
          // Example: profileName "" with chain profiles present and allowEmptyProfiles false gives
          // "Must specify a profile"; a non-empty unknown name gives "Unable to find profile".
          // Either way the check below is skipped.
          if (!string.IsNullOrEmpty(profileName))
          {
            yield return new Error(ErrorCategory.ProjectStructure, $"Unable to find profile \"{profileName}\"")
            {
              Screens = ProfileErrorScreens
            };
          }
          else if (anyProfiles && !allowEmptyProfiles)
          {
            // variant cannot be null here for a non-root entry, because that case was reported and
            // skipped above.
            string variantLabel = isRoot ? $"the {Variant.RootVariantName.ToLowerInvariant()}" : $"variant \"{variant.Name}\"";
            yield return new Error(ErrorCategory.ProjectStructure, $"Must specify a profile for use with {variantLabel}")
            {
              Screens = ProfileErrorScreens
            };
          }

          continue;
        }

        // A profile that exists in the chain but is not selected for this variant is reported.
        if (!selectedProfiles.Contains(profile.Name, StringComparer.InvariantCulture))
        {
          string variantLabel = isRoot ? $"the {Variant.RootVariantName.ToLowerInvariant()}" : $"variant \"{variant.Name}\"";
          yield return new Error(ErrorCategory.ProjectStructure, $"Profile \"{profile.Name}\" not available for use in {variantLabel}")
          {
            Screens = VariantErrorScreens
          };
        }
      }
    }
  }
}
