using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MELMELIA.Collections;
using MELMELIA.Common;

namespace MELMELIA.NetClasses.TestCoverage
{
    /// <summary>
    /// Base for coverage providers. Enabled and Cover are checked lazily: a change marks dependents
    /// as needing verification, and they recalculate on the next read.
    /// </summary>
    public abstract class TestCoverProviderBase : ITestCoverProvider, IHasKey
    {
        /// <summary>
        /// Starts as an empty collection rather than null, so readers need no null check before a
        /// group assigns it.
        /// </summary>
        public IReadOnlyCollection<IBusAccessOverride> BusAccessOverrides { get; set; } = Array.Empty<IBusAccessOverride>();

        public string Name { get; }
        public string DeviceName { get; }
        /// <summary>
        /// Each call wraps the live pin list in a read-only view. Pins added later show up in it,
        /// and it cannot be used to add pins.
        /// </summary>
        public ReadOnlyCollection<NCPin> PinsCovered { get { return m_pins.AsReadOnly(); } }
        public string Profile { get; set; }

        /// <summary>
        /// Pins covered by this provider.
        /// </summary>
        protected readonly List<NCPin> m_pins = new List<NCPin>(0);

        /// <summary>
        /// Have the properties been calculated but are now out of sync because a
        /// dependent property has been changed.
        /// </summary>
        protected bool m_verifyRequired;

        /// <summary>
        /// Enable flag. If true, provider is enabled (it might be considered by the net list, or
        /// a different flag might be set where it is given a status of, say 'DidNotConsider').
        /// Also, a client can ignore the flag by considering the provider explicitly.
        /// We use an extended version of the property which checks if verification is required before returning
        /// the field value.
        /// </summary>
        protected bool m_enabled = true;
        
        /// <summary>
        /// Basic (unobstructed) ability of this provider to cover the pins it owns.
        /// </summary>
        protected NcTestCoverage m_cover;

        /// <summary>
        /// Basic coverage of the provider. The getter checks if verification is required before
        /// returning the field value; the setter notifies dependent providers of changes.
        /// </summary>
        public virtual NcTestCoverage Cover
        {
            // A pending verification runs before the value is read, so derived providers see
            // recalculated coverage.
            get
            {
                if (m_verifyRequired)
                    Verify();
                return m_cover;
            }
            set
            {
                // Setting the same value does nothing, which stops pointless notification chains
                // through the dependents.
                if (value != m_cover)
                {
                    m_cover = value;
                    NotifyDependentProvidersOfChanges();
                }
            }
        }

        /// <summary>
        /// Optional extra coverage per pin for pins on nets that have logic blocks. The value
        /// of the dictionary must be ANDed with the Cover value to get the value to write to the
        /// hook.
        /// </summary>
        public Dictionary<NCPin, NcTestCoverage> LogicValidity { get; set; } = new Dictionary<NCPin, NcTestCoverage>(0);

        /// <summary>
        /// List of cover providers that depend on this provider. For example, a single provider
        /// that covers a whole chip, and another that covers just a chain. When the chain
        /// provider is turned off, all its dependents must go off (web cover, for example).
        /// </summary>
        protected readonly List<ITestCoverProvider> m_dependents = new List<ITestCoverProvider>(0);

        /// <summary>
        /// How was the data we are using to cover the pin created. From a tested
        /// chain or external data source.
        /// </summary>
        public CoverageSourceType SourceType { get; set; }

        /// <summary>
        /// Enable state of the provider. The getter checks if verification is required before
        /// returning the field value; the setter notifies dependent providers of changes.
        /// </summary>
        public virtual bool Enabled
        {
            // Verification runs before the read, the same as for Cover.
            get
            {
                if (m_verifyRequired)
                    Verify();
                return m_enabled;
            }
            set
            {
                if (m_enabled != value)
                {
                    m_enabled = value;
                    NotifyDependentProvidersOfChanges();
                }
            }
        }

        /// <summary>
        /// Construct a test coverage provider.
        /// </summary>
        /// <param name="deviceName">Name of device that owns this provider.</param>
        /// <param name="name">Name of this provider.</param>
        /// <param name="cover">Basic coverage of the provider expressed in test coverage flags.</param>
        protected TestCoverProviderBase(string deviceName, string name, NcTestCoverage cover)
        {
            Name = name;
            DeviceName = deviceName;
            // Goes through the Cover setter. m_dependents is still empty at this point, so nothing
            // is notified. If cover equals the default value, the field is simply left as it is.
            Cover = cover;
        }

        /// <summary>
        /// Register a pin that is covered by this provider.
        /// </summary>
        /// <param name="pin">Covered pin.</param>
        public void AddPin(NCPin pin)
        {
            // Duplicates are not checked here; adding a pin twice lists it twice.
            m_pins.Add(pin);
        }

        /// <summary>
        /// Some providers can depend on the state of other providers, for example chain KGPs depend on
        /// boundary cell KGPs because if a cell is disabled, the chain is automatically disabled. When
        /// a parent provider calculates its values (Enabled or Cover) it must call RequestVerification
        /// on all its dependents. This ensures the coverage is kept up to date.
        /// </summary>
        /// <param name="provider">Provider that depends on this provider.</param>
        public void AddDependentProvider(ITestCoverProvider provider)
        {
            // Duplicates are not filtered, so a dependent added twice gets RequestVerification
            // twice per change.
            m_dependents.Add(provider);
        }

        /// <summary>
        /// Removes all dependent providers from m_dependents.
        /// </summary>
        public void ClearDependentProviders()
        {
            m_dependents.Clear();
        }

        /// <summary>
        /// Check if provider is in dependent providers.
        /// </summary>
        /// <param name="provider">Provider to look for.</param>
        public bool HasDependentProvider(ITestCoverProvider provider)
        {
            return m_dependents.Contains(provider);
        }

        /// <summary>
        /// Remove the provider from the pins that satisfy the condition. Out parameter is set true if
        /// the provider has been removed from all its pins. If false, the provider is
        /// still connected to at least some of its pins. This allows removal of unused providers.
        /// </summary>
        /// <param name="removedFromAll">True if provider has been removed from all pins.</param>
        /// <param name="condition">Condition a pin must satisfy for the provider to be removed from it.</param>
        public void RemoveFromPins(Func<NCPin, bool> condition, out bool removedFromAll)
        {
            // Starts true, so a provider with no pins reports that it was removed from all of
            // them.
            removedFromAll = true;
            foreach (NCPin pin in m_pins)
            {
                // This loop enumerates m_pins, so RemoveTestCoverProvider must not change this
                // provider's pin list while it runs.
                if (condition(pin))
                    pin.RemoveTestCoverProvider(this);
                else
                    removedFromAll = false;
            }
        }

        /// <summary>
        /// Get the covering ability of a provider on a pin. The LogicValidity property is
        /// checked first to see if there is additional validity information. If so,
        /// the returned value is the AND of basic cover and logic validity. If there is
        /// no validity information for a pin, basic cover is returned.
        /// </summary>
        /// <param name="pin">Pin to check validity of cover.</param>
        public NcTestCoverage ValidCover(NCPin pin)
        {
            // A pin with no entry, or a null dictionary, leaves the basic Cover untouched, because
            // ANDing with All has no effect.
            NcTestCoverage logicValidity = NcTestCoverage.All;
            if (LogicValidity != null &&
                !LogicValidity.TryGetValue(pin, out logicValidity))
                logicValidity = NcTestCoverage.All;
 
            // Reads Cover through the property, so a pending verification runs first.
            return Cover & logicValidity;
        }

        /// <summary>
        /// Mark the provider as requiring its coverage data to be recalculated the next
        /// time it is accessed. Typically this is because some dependent variable has changed.
        /// </summary>
        public virtual void RequestVerification()
        {
            // Only the first request in a batch spreads to the dependents. That stops repeated
            // notification and ends cycles among providers that are already flagged.
            if (!m_verifyRequired)
            {
                m_verifyRequired = true;
                NotifyDependentProvidersOfChanges();
            }
        }

        /// <summary>
        /// Override to implement validity testing and recalculation of values if necessary.
        /// </summary>
        protected virtual void Verify()
        {
            // Overrides that recalculate should clear the flag too (for example by calling base),
            // or every later read of Cover or Enabled runs Verify again.
            m_verifyRequired = false;
        }

        /// <summary>
        /// Call RequestVerification on dependent providers when a property has been changed which one
        /// or more providers depends on. Called by properties when they are set with new values.
        /// </summary>
        protected void NotifyDependentProvidersOfChanges()
        {
            // Dependents are only flagged here; they recalculate when their own Cover or Enabled
            // is read.
            foreach (ITestCoverProvider dependentProvider in m_dependents)
                dependentProvider.RequestVerification();
        }

        /// <summary>
        /// Summary of provider shown to users. Overridden on derived objects to give information
        /// about extra properties.
        /// </summary>
        /// <returns>String summary of provider (property values)</returns>
        public override string ToString()
        {
            return string.Format("{0}, {1}, profile: {2}, type: {3}", Name, Cover, Profile, SourceType);
        }

        /// <summary>
        /// Key of the provider; returns the value of the Name property.
        /// </summary>
        public string Key { get { return Name; } }
    }
}
