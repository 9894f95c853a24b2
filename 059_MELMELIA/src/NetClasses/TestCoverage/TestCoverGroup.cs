using System;
using System.Collections.Generic;
using MELMELIA.Collections;
using MELMELIA.Common;

namespace MELMELIA.NetClasses.TestCoverage
{
    /// <summary>
    /// Manages a set of TestCoverProviders. Each group is connected to a coverage source,
    /// in that its providers are the result of parsing that source, and all its providers
    /// share the same profile (device). For example, a group might be made from all one
    /// device's boundary scan cells. The providers all share the same boundary scan chain
    /// and profile, so they are grouped together. The group provides a way of controlling
    /// the enable state of all these providers together. For example, a group might be
    /// disabled because the chain the cells are associated with is not enabled.
    /// <para/>
    /// The group keeps track of which profile its providers are associated with, so that
    /// if a device's profile is changed, we can update all the coverage groups. Since
    /// there may be more than one coverage source (i.e. boundary scan chain), we cannot
    /// look up a coverage group by profile. Instead, a device can have its profile name
    /// changed by directly owning and updating the relevant coverage groups.
    /// <para/>
    /// To identify a coverage group, we use a key.
    /// </summary>
    public abstract class TestCoverGroup<T> : ITestCoverGroup, IHasKey
        where T : ICollection<ITestCoverProvider>, new()
    {
        /// <summary>
        /// Created by T's parameterless constructor, so every group starts with an empty provider
        /// collection of the concrete type.
        /// </summary>
        protected readonly T m_providers = new T();

        /// <summary>
        /// The number of providers in this group.
        /// </summary>
        public int ProviderCount { get { return m_providers.Count; } }

        /// <summary>
        /// The group's source of test coverage. The source is the same for all of a group's providers.
        /// </summary>
        public ITestCoverageSource Source { get; private set; }

        /// <summary>
        /// The current enable state of the group.
        /// </summary>
        public bool Enabled { get; private set; } = true;

        /// <summary>
        /// Construct a coverage group.
        /// </summary>
        /// <param name="key">String used to identify the group.</param>
        /// <param name="source">The source of the group's content. Needed to seed the coverage providers with chain identity and profile.</param>
        protected TestCoverGroup(string key, ITestCoverageSource source)
        {
            // Key is fixed here and never changes afterwards, even when the profile name is
            // updated.
            Key = key;
            Source = source;
        }

        /// <summary>
        /// Change the Enabled state of the group. Groups may be disabled based on some Core state,
        /// e.g. they are inactive chains. By setting a group's Enabled state, the individual
        /// providers are updated.
        /// </summary>
        /// <param name="enabled">The new enable state of the group.</param>
        public virtual void SetGroupEnabledState(bool enabled)
        {
            // The group flag is stored first, so providers added later through AddCoverProvider
            // pick up the new state.
            Enabled = enabled;
            foreach (ITestCoverProvider provider in m_providers)
                provider.Enabled = enabled;
        }

        /// <summary>
        /// Add a new provider to the group. Its Enabled state is set to
        /// match the group's state, the provider is associated with the group's
        /// coverage source (and thus profile, too).
        /// </summary>
        /// <param name="coverProvider">New provider to add to coverage group.</param>
        public void AddCoverProvider(ITestCoverProvider coverProvider)
        {
            // The group overwrites whatever enable, profile, source type and bus overrides the
            // provider arrived with; the group's values always win.
            coverProvider.Enabled = Enabled;
            coverProvider.Profile = Source.ProfileName;
            coverProvider.SourceType = Source.Type;
            // The provider gets the source's own collection instance, not a copy made here.
            coverProvider.BusAccessOverrides = Source.BusAccessOverrides;
            // The provider is not attached to any pins here; that happens only in
            // ApplyCoverProvidersToPins.
            m_providers.Add(coverProvider);
        }

        /// <summary>
        /// Add all the providers from the given enumerable, by calling AddCoverProvider
        /// on each one.
        /// </summary>
        /// <param name="providers">Initial set of providers for the group.</param>
        public void AddCoverProviders(IEnumerable<ITestCoverProvider> providers)
        {
            // Goes through AddCoverProvider one by one so each provider gets the group's state. An
            // empty sequence adds nothing.
            foreach (ITestCoverProvider provider in providers)
                AddCoverProvider(provider);
        }

        /// <summary>
        /// Iterate over all pins on all providers owned by this group, and, if the given
        /// condition is true, attach the provider to the pin for future coverage evaluation.
        /// </summary>
        /// <param name="condition">Condition to test with each pin. Attach providers if true.</param>
        public virtual void ApplyCoverProvidersToPins(Func<NCPin, bool> condition)
        {
            foreach (ITestCoverProvider provider in m_providers)
            {
                // Pins that fail the condition are skipped, not detached; providers already
                // attached to them stay attached.
                foreach (NCPin pin in provider.PinsCovered)
                    if (condition(pin))
                        pin.AddTestCoverage(provider);
            }
        }

        /// <summary>
        /// Remove providers from the group based on a condition.
        /// </summary>
        /// <param name="condition">Condition to test with each pin. If true for all pins of the provider, the provider is removed from the group.</param>
        public virtual void ClearCoverProviders(Func<NCPin, bool> condition)
        {
            // Removals are collected in a second collection, because removing from m_providers
            // while enumerating it would invalidate the enumerator.
            var providersConsidered = new T();
            foreach (ITestCoverProvider provider in m_providers)
            {
                // Each provider is detached from the matching pins whatever happens; it leaves the
                // group only when every one of its pins matched. A provider with no pins counts as
                // removed from all and is dropped.
                provider.RemoveFromPins(condition, out bool removedFromAllSpecified);
                if (removedFromAllSpecified)
                    providersConsidered.Add(provider);
            }

            foreach (ITestCoverProvider provider in providersConsidered)
                m_providers.Remove(provider);
        }

        /// <summary>
        /// Update the profile name of the owning device, to prepare for renaming.
        /// </summary>
        /// <param name="newProfileName">New name of the device (aka profile) that owns this group.</param>
        public virtual void UpdateProfileName(string newProfileName)
        {
            // Equal names return early, so no new source is built and providers are left alone.
            if (Source.ProfileName != newProfileName)
            {
                // A new source object is built with the same ID, type and overrides, so any other
                // holder of the old source still sees the old profile name.
                Source = new TestCoverageSource(newProfileName, Source.SourceID, Source.Type, Source.BusAccessOverrides);
                foreach (ITestCoverProvider provider in m_providers)
                    provider.Profile = newProfileName;
            }
        }

        /// <summary>
        /// Reset the logic validity for each provider on each pin. If the pin's net has logic
        /// blocks and the given condition passes, the validity is set to none. If the net has no
        /// logic blocks, the validity information for the pin is removed.
        /// </summary>
        /// <param name="condition">Testing logic state of net the pin is on.</param>
        public void ResetLogicValidity(Func<NCPin, bool> condition)
        {
            // Pins on nets with logic blocks that fail the condition keep their current validity
            // entry unchanged.
            foreach (ITestCoverProvider provider in m_providers)
                foreach (NCPin pin in provider.PinsCovered)
                    if (pin.Net.SuperNet.LogicBlockCount > 0 && condition(pin))
                        provider.LogicValidity[pin] = NcTestCoverage.None;
                    else if (pin.Net.SuperNet.LogicBlockCount == 0)
                        provider.LogicValidity?.Remove(pin);
        }

        /// <summary>
        /// Summary of the group in the form "Key, Profile, number of providers"
        /// </summary>
        public override string ToString()
        {
            // The provider count shown is the live collection count, so it changes as providers
            // are added or cleared.
            return $"{Key}, {Source.ProfileName}, providers: {m_providers.Count}";
        }

        /// <summary>
        /// Used as the IHasKey identity. Because the profile can change, the key is what identifies
        /// the group.
        /// </summary>
        public string Key { get; }
    }
}
