/*
 * Holds a named, ordered group of runner test functions, together with an optional condition name,
 * a profile name and a per-variant profile mapping, all fixed at construction. Changes go through
 * Modify and its helpers, which return either a new group or the same instance when nothing
 * differs. Resolve binds the group to a Project: it clears earlier state through Detach, resolves
 * each function, looks up the condition and profile by name, checks the variant mapping or the
 * plain profile, and collects circuit-test tag warnings. Errors and warnings build up in lists
 * that Detach clears. Identity, ordering and hashing use only Name, while DeepEquals also compares
 * functions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JetBrains.Annotations;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.Preamble;
using MELMELIA.ProjectClasses.Variants;

namespace MELMELIA.ProjectClasses
{
    [Serializable]
    public class RunnerTestGroup : IPreambleItem, IHasKey, IComparable<RunnerTestGroup>, IComparable, IEquatable<RunnerTestGroup>, IEnumerable<RunnerTestFunction>
    {
        /// <summary>
        /// Screen lists are attached to the errors raised for functions, profiles and conditions.
        /// They are shared static arrays, so every error of one kind refers to the same array
        /// instance.
        /// </summary>
        private static readonly ScreenId[] FunctionErrorScreens = { ScreenId.TestTab };
        private static readonly ScreenId[] ProfileErrorScreens = { ScreenId.TestTab, ScreenId.Chain };
        internal static readonly ScreenId[] ConditionErrorScreens = { ScreenId.TestTab };
        private readonly List<Error> m_errors = new List<Error>();
        private readonly List<Warning> m_warnings = new List<Warning>();

        /// <summary>
        /// Keeps the order given at construction, and DeepEquals compares functions position by
        /// position.
        /// </summary>
        private readonly List<RunnerTestFunction> m_functions;
        /// <summary>
        /// Set at the end of Resolve and cleared by Detach; the Resolved property also requires an
        /// empty error list.
        /// </summary>
        private bool m_resolved;

        public RunnerTestGroup ([NotNull] string name)
            : this(name, Enumerable.Empty<RunnerTestFunction>(), "") { }

        public RunnerTestGroup ([NotNull] string name, [NotNull, InstantHandle] params RunnerTestFunction[] functions)
            : this(name, functions.AsEnumerable(), "") { }

        public RunnerTestGroup(
            [NotNull] string name,
            [NotNull] IEnumerable<RunnerTestFunction> functions,
            [NotNull] string condition = "",
            [NotNull] string profile = "",
            bool isCollapsed = false,
            VariantProfileMapping variantProfiles = null)
        {
            Name = Guard.AgainstNullOrEmptyString(name, nameof(name));
            ConditionName = Guard.AgainstNull(condition, nameof(condition));
            ProfileName = Guard.AgainstNull(profile, nameof(profile));
            IsCollapsed = isCollapsed;
            // ToList takes a snapshot, so later changes to the caller's sequence do not reach the
            // group, and a lazy Select passed in by Modify is evaluated here exactly once.
            m_functions = Guard.AgainstNull(functions, nameof(functions)).ToList();
            // Stays None until Resolve finds a named condition, so Condition is never null.
            Condition = RunnerCondition.None;

            // An empty mapping becomes null, so GetDisplayName and
            // HandleVariantProfileMappingErrors only have to test for null.
            if (variantProfiles?.Count == 0)
            {
                variantProfiles = null;
            }

            VariantProfiles = variantProfiles;
        }

        public string Name { get; }
        public string Key => Name;
        /// <summary>
        /// True if at least one function is marked default; a group with no functions is never
        /// default.
        /// </summary>
        public bool IsDefault => m_functions.Any(f => f.IsDefault);
        public string ConditionName { get; }
        public RunnerCondition Condition { get; private set; }
        public string ProfileName { get; }
        public VariantProfileMapping VariantProfiles { get; }
        public Profile Profile { get; private set; }
        /// <summary>
        /// A read-only wrapper over the live list, not a copy.
        /// </summary>
        public IList<RunnerTestFunction> Functions => m_functions.AsReadOnly();
        public bool IsCollapsed { get; }

        public FileLocation Location { get; set; }

        /// <summary>
        /// Each function's compat info is tagged with this group's name.
        /// </summary>
        internal IEnumerable<CompatVersionInfo<ProjectCompatVersion>> EnumerateCompatVersionInfo() =>
            m_functions.SelectMany(f => f.EnumerateCompatVersionInfo(this.Name));

        /// <summary>
        /// A null argument means "keep the current value", so a mapping cannot be removed by
        /// passing null; pass an empty mapping instead, which is turned into null further down.
        /// </summary>
        public RunnerTestGroup Modify(
            [CanBeNull] string name = null,
            [CanBeNull] string condition = null,
            [CanBeNull] string profile = null,
            [CanBeNull] IEnumerable<RunnerTestFunction> functions = null,
            bool? isCollapsed = null,
            bool? isDefault = null,
            VariantProfileMapping variantProfiles = null)
        {
            if (name == null)
            {
                name = Name;
            }

            if (condition == null)
            {
                condition = ConditionName;
            }

            if (profile == null)
            {
                profile = ProfileName;
            }

            if (variantProfiles == null)
            {
                variantProfiles = VariantProfiles;
            }

            // Returns the same instance when nothing would change. Strings are compared by value,
            // but the mapping is compared by reference, so an equal mapping held in a different
            // instance still produces a new group.
            if (name == Name &&
                condition == ConditionName &&
                profile == ProfileName &&
                functions == null &&
                !isDefault.HasValue &&
                !isCollapsed.HasValue &&
                ReferenceEquals(variantProfiles, VariantProfiles))
            {
                return this;
            }

            if (functions == null)
            {
                functions = m_functions;
            }

            // Forces the flag onto every function, replacing each one's own setting; the lazy
            // Select is run by the constructor's ToList.
            if (isDefault.HasValue)
            {
                functions = functions.Select(f => f.Modify(new RunnerTestFunctionProperties { IsDefault = isDefault.Value }));
            }

            if (variantProfiles?.Count == 0)
            {
                variantProfiles = null;
            }

            // The new group starts unresolved, and its Location is not carried over, so it is
            // null.
            return new RunnerTestGroup(name, functions, condition, profile, isCollapsed ?? IsCollapsed, variantProfiles);
        }

        public RunnerTestGroup ModifyReplacingFunction(RunnerTestFunction oldFunction, RunnerTestFunction newFunction)
        {
            // Finds only the first occurrence, using the list's default equality for functions.
            int index = m_functions.IndexOf(oldFunction);
            if (index < 0)
            {
                throw new ArgumentException("Cannot replace a function that does not exist in this test group", nameof(oldFunction));
            }

            // The copy leaves this group's list untouched; only that one index is replaced.
            var functions = new List<RunnerTestFunction>(m_functions) { [index] = newFunction };
            return Modify(functions: functions);
        }

        /// <summary>
        /// The first function with a given name keeps it, and later ones are renamed through
        /// FindUniqueName against the names seen so far. For A, B, A the third function is renamed.
        /// Renamed names join the set, so later functions cannot take them. With no duplicates the
        /// method returns this.
        /// </summary>
        public RunnerTestGroup ReplaceDuplicateNames()
        {
            var seen = new HashSet<string>();
            bool replaced = false;
            var functions = new List<RunnerTestFunction>(m_functions);
            for (int i = 0; i < functions.Count; i++)
            {
                RunnerTestFunction function = functions[i];
                if (seen.Contains(function.Name))
                {
                    function = function.FindUniqueName(seen);
                    functions[i] = function;
                    replaced = true;
                }

                seen.Add(function.Name);
            }

            return replaced ? Modify(functions: functions) : this;
        }

        internal void AssertAllTestFunctionNamesUnique()
        {
            // Uses the first function that Duplicates reports when keyed on Name, and reports only
            // that one.
            RunnerTestFunction duplicate = m_functions.Duplicates(f => f.Name).FirstOrDefault();
            if (duplicate != null)
            {
                throw new ArgumentException($"Duplicate test function name: {duplicate.Name}");
            }
        }

        /// <summary>
        /// Returns a name for display, including the name of the profile used.
        /// If no profile is used - and displayProfile is false - then just the name is returned.
        /// </summary>
        /// <param name="displayProfile">If true, will indicate in the return value which profile is being used, including 'default'.</param>
        public string GetDisplayName(bool displayProfile)
        {
            // An explicit profile name wins over the variant mapping, and displayProfile matters
            // only in the last case. For example, Name "G" with ProfileName "P" gives "G - using
            // profile 'P'".
            if (ProfileName.Length > 0)
            {
                return $"{Name} - using profile '{ProfileName}'";
            }

            if (VariantProfiles != null)
            {
                return GetVariantsDisplayName();
            }

            return displayProfile ? $"{Name} - using default profile" : Name;
        }

        public void Resolve(Project preamble)
        {
            // Detach comes first so that calling Resolve again does not pile up errors or warnings
            // from the previous run.
            Detach();

            // The result selector wraps each function error with the group and function names; the
            // query is lazy and runs inside AddRange.
            IEnumerable<Error> functionErrors = m_functions.SelectMany(
                f => f.Resolve(preamble),
                (f, e) => WrapFunctionError(f, e));
            m_errors.AddRange(functionErrors);

            if (ConditionName.Length > 0)
            {
                // Takes the first condition whose name matches exactly. If none matches, an error
                // is recorded and Condition falls back to None.
                Condition = preamble.TestList.Conditions.FirstOrDefault(c => c.Name == ConditionName);
                if (Condition == null)
                {
                    m_errors.Add(new Error(ErrorCategory.InvalidPreamble, $"XJRunner test group \"{Name}\": Unable to find condition {ConditionName}")
                        { Screens = ConditionErrorScreens });
                    Condition = RunnerCondition.None;
                }
            }
            else
            {
                Condition = RunnerCondition.None;
            }

            if (ProfileName.Length > 0)
            {
                // Profile stays null when no profile matches; that miss is reported only by
                // HandleNonVariantProfileErrors.
                Profile = preamble.Chain.Profiles.FirstOrDefault(p => p.Name == ProfileName);
            }

            // When the project defines variants, only the variant mapping is checked, and an
            // unmatched ProfileName produces no error.
            if (preamble.Variants.Any())
            {
                HandleVariantProfileMappingErrors(preamble);
            }
            else
            {
                HandleNonVariantProfileErrors();
            }

            // These checks add warnings only, so they never affect Resolved.
            HandleCircuitTestDeviceTagsWarnings(preamble);

            // Set even when errors were recorded; Resolved combines this flag with an empty error
            // list.
            m_resolved = true;
        }

        private Error WrapFunctionError(RunnerTestFunction function, Error error)
        {
            // Prefixes the group and function names to the original error, keeping its location as
            // an argument.
            FormattableString message = FormattableMessage.Construct(new FormattableString[]
                {
                    $"XJRunner test function \"{Name}.{function}\": ",
                    ErrorBase.IncludeLocationAsArgument(error)
                });
            var newError = new Error(ErrorCategory.InvalidPreamble, message)
                {
                    Screens = FunctionErrorScreens
                };
            return newError;
        }

        private void HandleCircuitTestDeviceTagsWarnings(Project preamble)
        {
            // Matches the exact type only, so classes derived from CircuitTestFunction are not
            // checked.
            foreach (CircuitTestFunction circuitTestFunction in m_functions.Where(f => f.GetType() == typeof(CircuitTestFunction)))
            {
                var taggedProperties = circuitTestFunction.GetTaggedProperties(preamble);
                // A function named "CheckChain", in any letter case, is skipped.
                if (string.Equals(taggedProperties.Name, "CheckChain", StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }

                // A tagged test function with no tagged devices gets one warning, and its device
                // checks are skipped.
                if (taggedProperties.IsTaggedTestFunction &&
                    !taggedProperties.TaggedDevices.Any())
                {
                    m_warnings.Add(new Warning(
                        WarningId.MissingCircuitTestDeviceTags,
                        circuitTestFunction.FunctionLocation,
                        circuitTestFunction.Name));
                    continue;
                }

                foreach (DeviceRef deviceRef in circuitTestFunction.GetTaggedProperties(preamble).TaggedDevices)
                {
                    // A non-null Error means the device did not resolve; it is reported as a
                    // warning, not added to m_errors.
                    Error error = deviceRef.Resolve(preamble, null);
                    if (error != null)
                    {
                        m_warnings.Add(new Warning(
                            WarningId.UnresolvedDeviceTagsOnCircuitTestFunction,
                            circuitTestFunction.FunctionLocation,
                            deviceRef.DisplayName,
                            circuitTestFunction.Name));
                    }

                    // Detach device again now we have finished resolving.
                    deviceRef.Detach();
                }
            }
        }

        private string GetVariantsDisplayName()
        {
            // Distinct profile names across the variants. For example, V1→"P" and V2→"P" give one
            // name and so "using profile 'P'"; V1→"P" and V2→"Q" give the variant-dependent text;
            // a single empty name gives just Name.
            IReadOnlyList<string> profiles = VariantProfiles.Values.Distinct().ToList();
            if (profiles.Count == 1 && !string.IsNullOrEmpty(profiles[0]))
            {
                return Name + " - using profile '" + profiles[0] + "'";
            }

            if (profiles.Count > 1)
            {
                return Name + " - using variant-dependent profile";
            }

            return Name;
        }

        private void HandleVariantProfileMappingErrors(Project preamble)
        {
            // When the project has variants, a group with no mapping counts as an error.
            if (VariantProfiles == null)
            {
                Error error1 = new Error(
                    ErrorCategory.InvalidPreamble,
                    $"XJRunner test group \"{Name}\": Must be set to run in at least one variant") {
                        Screens = new[] { ScreenId.TestTab }
                    };
                m_errors.Add(error1);
                return;
            }

            // Empty profiles are not allowed here, and each mapping error gets the group name put
            // in front of its message.
            IEnumerable<Error> mappingErrors = VariantProfiles.Resolve(preamble, allowEmptyProfiles: false);
            m_errors.AddRange(mappingErrors.Select(
                e => e.Modify(message: message => $"XJRunner test group \"{Name}\": {message}")));
        }

        private void HandleNonVariantProfileErrors()
        {
            // Nothing to report when no profile is named or when the lookup in Resolve succeeded.
            if (ProfileName.Length <= 0 || Profile != null)
            {
                return;
            }

            Error error = new Error(ErrorCategory.InvalidPreamble, $"XJRunner test group \"{Name}\": Unable to find profile {ProfileName}") {
                    Screens = ProfileErrorScreens
                };
            m_errors.Add(error);
        }

        public IEnumerable<Error> Errors => m_errors;
        public IEnumerable<Warning> Warnings => m_warnings;

        public bool Resolved => m_resolved && m_errors.Count == 0;

        /// <summary>
        /// Undoes everything Resolve set, including detaching each function; Location is left
        /// alone.
        /// </summary>
        public void Detach()
        {
            foreach (RunnerTestFunction function in m_functions)
            {
                function.Detach();
            }

            Condition = RunnerCondition.None;
            Profile = null;
            m_errors.Clear();
            m_warnings.Clear();
            m_resolved = false;
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Compares name, function count, collapse state and each function in order. Condition,
        /// profile names and the variant mapping are not compared.
        /// </summary>
        public bool DeepEquals(RunnerTestGroup other)
        {
            if (other == null)
            {
                return false;
            }

            if (Name != other.Name)
            {
                return false;
            }

            if (m_functions.Count != other.m_functions.Count)
            {
                return false;
            }

            if (IsCollapsed != other.IsCollapsed)
            {
                return false;
            }

            for (int i = 0; i < m_functions.Count; ++i)
            {
                if (!m_functions[i].DeepEquals(other.m_functions[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Equality goes through CompareTo, so two groups are equal exactly when their names
        /// compare as equal, which matches GetHashCode.
        /// </summary>
        public override bool Equals(object obj) => CompareTo(obj) == 0;
        public bool Equals(RunnerTestGroup other) => CompareTo(other) == 0;
        public int CompareTo(object obj) => CompareTo(obj as RunnerTestGroup);
        /// <summary>
        /// Uses string.CompareTo, which is culture-sensitive; a null other gives a positive result,
        /// so a group never equals null.
        /// </summary>
        public int CompareTo(RunnerTestGroup other) => Name.CompareTo(other?.Name);
        public override int GetHashCode() => Name.GetHashCode();

        public IEnumerator<RunnerTestFunction> GetEnumerator() => m_functions.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// A shared sentinel group named "-" with no functions.
        /// </summary>
        public static readonly RunnerTestGroup Null = new RunnerTestGroup("-");
    }
}
