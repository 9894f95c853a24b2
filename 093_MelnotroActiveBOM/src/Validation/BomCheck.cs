using System.Collections.Generic;
using Melnotro.BOM.Schema;
using Melnotro.BOM.Validation;

namespace Melnotro.ActiveBOM.Validation
{
    /// <summary>
    /// A BOM check: its id, group, display name and the level its issues have unless the settings say otherwise.
    /// </summary>
    public abstract class BomCheck : IBomCheck
    {
        protected BomCheck(string id, BomChecks.Group group, string displayName, IssueLevel defaultLevel)
        {
            Id = id;
            Group = group;
            DisplayName = displayName;
            DefaultLevel = defaultLevel;
        }

        public string Id { get; }

        public BomChecks.Group Group { get; }

        public string DisplayName { get; }

        public IssueLevel DefaultLevel { get; }

        /// <summary>The settings of this check in <paramref name="settingsSource"/>, or its default level when it has none.</summary>
        public IBomCheckSettings GetSettings(IBomValidationSettings settingsSource)
        {
            if (settingsSource != null && settingsSource.TryGetSettingsFor(this, out var settings) && settings != null)
                return settings;
            return new BomCheckSettings(DefaultLevel);
        }

        public override string ToString() => Id;
    }

    /// <summary>The level of a check; no level means the check is off.</summary>
    public sealed class BomCheckSettings : IBomCheckSettings
    {
        public BomCheckSettings(IssueLevel? level)
        {
            Level = level;
        }

        public IssueLevel? Level { get; }

        /// <summary>Settings that turn the check off.</summary>
        public static BomCheckSettings Ignore() => new BomCheckSettings(null);

        public static BomCheckSettings With(IssueLevel level) => new BomCheckSettings(level);
    }

    public static class BomCheckSettingsExtensions
    {
        public static bool IgnoreCheck(this IBomCheckSettings settings) => settings == null || !settings.Level.HasValue;

        /// <summary>
        /// Whether the check is one of the BOM's domain rules, whose level the user sets; a custom
        /// check is raised by the application itself.
        /// </summary>
        public static bool IsAppliedDomainCheck(this BomCheck check) => !(check is CustomCheck);
    }

    /// <summary>An issue found by a check on a BOM line.</summary>
    public sealed class ComponentIssue : IBomComponentIssue
    {
        public ComponentIssue(IBomCheck check, IBomComponent component, IssueLevel level, string description)
        {
            Check = check;
            Component = component;
            Level = level;
            Description = description;
        }

        public IBomCheck Check { get; }

        public IssueLevel Level { get; }

        public string Description { get; }

        public IBomComponent Component { get; }
    }
}
