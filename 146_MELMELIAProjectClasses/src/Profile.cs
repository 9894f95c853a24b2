using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Hwif;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// A named selection of subchains that are scanned together. A profile read from a file holds
    /// subchain names until <see cref="Resolve"/> finds the subchains they name.
    /// </summary>
    public class Profile
    {
        private readonly List<string> m_subchainNames;

        public Profile(string name, IEnumerable<string> subchainNames, bool isDefault)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
            m_subchainNames = subchainNames?.ToList() ?? new List<string>();
            IsDefault = isDefault;
        }

        public Profile(string name, IEnumerable<Subchain> subchains, bool isDefault)
            : this(name, subchains.Select(s => s.Name), isDefault)
        {
            Subchains = subchains.ToList();
        }

        public string Name { get; }

        public bool IsDefault { get; }

        /// <summary>The subchains found for the names; empty until resolved.</summary>
        public List<Subchain> Subchains { get; private set; } = new List<Subchain>();

        /// <summary>Set by the chain checks when the profile is not usable, so views can hide it.</summary>
        public bool Invalid { get; set; }

        public bool UsesSubchain(string subchainName) => m_subchainNames.Contains(subchainName);

        /// <summary>
        /// Looks every subchain name up again; the subchains found are kept even when some names
        /// are missing, and false is returned then.
        /// </summary>
        public bool Resolve(IReadOnlyDictionary<string, Subchain> subchains)
        {
            var found = new List<Subchain>();
            bool allFound = true;
            foreach (string name in m_subchainNames)
            {
                if (subchains.TryGetValue(name, out Subchain subchain))
                {
                    found.Add(subchain);
                }
                else
                {
                    allFound = false;
                }
            }
            Subchains = found;
            return allFound;
        }

        public override string ToString() => Name;
    }

    /// <summary>A TAP group with the JTAG devices its TDI pins reach, in chain order.</summary>
    public class CompleteTapGroup
    {
        public CompleteTapGroup(TapGroup tapGroup, List<JtagDeviceDescriptor> devices)
        {
            TapGroup = tapGroup;
            Devices = devices;
        }

        public TapGroup TapGroup { get; }

        public List<JtagDeviceDescriptor> Devices { get; }
    }

    /// <summary>The skew to use for a subchain at one TCK frequency instead of measuring it.</summary>
    public sealed class FrequencySkewOverride : IEquatable<FrequencySkewOverride>
    {
        public FrequencySkewOverride(Frequency frequency, SkewValue skewValue)
        {
            Frequency = frequency;
            SkewValue = skewValue;
        }

        public Frequency Frequency { get; }

        public SkewValue SkewValue { get; }

        public bool Equals(FrequencySkewOverride other) =>
            other != null && Frequency.Equals(other.Frequency) && SkewValue == other.SkewValue;

        public override bool Equals(object obj) => Equals(obj as FrequencySkewOverride);

        public override int GetHashCode() => HashCode.Combine(Frequency, SkewValue);

        public override string ToString() => $"{Frequency}: {SkewValue}";
    }
}
