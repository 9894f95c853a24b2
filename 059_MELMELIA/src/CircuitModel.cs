using System.Collections.Generic;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.NetClasses
{
    /// <summary>A node of a logic block: a device pin or a net joined to the block's truth table.</summary>
    public interface ILogicBlockNode : IHasKey
    {
        string DisplayName { get; }

        /// <summary>The net whose value the node carries in the logic block.</summary>
        NCNetBase LogicBlockRelevantNet { get; }
    }

    /// <summary>Receives the member nets, coupled nets and pins of a net, in output order.</summary>
    public interface INetOutputVisitor
    {
        void StartMemberNet(string name);
        void EndMemberNet();
        void StartCoupledNet(string name);
        void EndCoupledNet();
        void VisitPin(string displayName, PinDescriptor pinDescriptor, string pinName, string typeDescription, string jtagDescription);
    }

    /// <summary>Extra information of a board, whose type depends on the board type.</summary>
    public interface IBoardInformation
    {
    }

    /// <summary>Told when the default driver or default input of a net changes.</summary>
    public interface IDeviceBusObserver
    {
        void CheckDefaultDriver();
        void CheckDefaultInput();
    }

    /// <summary>Runs one check on an element; the pending collection is passed so the check can queue more.</summary>
    public delegate void CheckRunner<T>(T element, ICheckWithState<PendingChecksCollection<T>> check, PendingChecksCollection<T> pending);

    /// <summary>The checks to run on an element.</summary>
    public delegate IEnumerable<ICheckWithState<PendingChecksCollection<T>>> CheckEnumerator<T>(T element);
}

namespace MELMELIA.NetClasses.TestCoverage
{
    /// <summary>
    /// Provides test coverage to the pins it covers (see <see cref="TestCoverProviderBase"/>, the one
    /// implementation): a cover, enabled with its group, valid on a pin as far as the logic allows.
    /// </summary>
    public interface ITestCoverProvider : IHasKey
    {
        string Name { get; }
        string DeviceName { get; }
        string Profile { get; set; }
        bool Enabled { get; set; }
        NcTestCoverage Cover { get; set; }
        CoverageSourceType SourceType { get; set; }
        IReadOnlyCollection<IBusAccessOverride> BusAccessOverrides { get; set; }
        System.Collections.ObjectModel.ReadOnlyCollection<NCPin> PinsCovered { get; }
        Dictionary<NCPin, NcTestCoverage> LogicValidity { get; set; }
        void AddPin(NCPin pin);
        void AddDependentProvider(ITestCoverProvider provider);
        void ClearDependentProviders();
        bool HasDependentProvider(ITestCoverProvider provider);
        void RemoveFromPins(System.Func<NCPin, bool> condition, out bool removedFromAll);
        NcTestCoverage ValidCover(NCPin pin);
        void RequestVerification();
    }

    /// <summary>Where a group's test coverage comes from: the profile (device), the source's ID and type.</summary>
    public interface ITestCoverageSource
    {
        string ProfileName { get; }
        string SourceID { get; }
        CoverageSourceType Type { get; }
        List<IBusAccessOverride> BusAccessOverrides { get; }
    }

    /// <summary>A set of cover providers from one source, enabled and disabled together.</summary>
    public interface ITestCoverGroup
    {
        ITestCoverageSource Source { get; }
        bool Enabled { get; }
        int ProviderCount { get; }
        void SetGroupEnabledState(bool enabled);
        void AddCoverProvider(ITestCoverProvider coverProvider);
        void AddCoverProviders(IEnumerable<ITestCoverProvider> providers);
        void ApplyCoverProvidersToPins(System.Func<NCPin, bool> condition);
        void ClearCoverProviders(System.Func<NCPin, bool> condition);
        void UpdateProfileName(string newProfileName);
        void ResetLogicValidity(System.Func<NCPin, bool> condition);
    }

    /// <summary>The cover group of a device's bus test, keyed by its source.</summary>
    public interface IBusTestCoverGroup : ITestCoverGroup, IHasKey
    {
        ReadOnlyStringKeyCollection<ITestCoverProvider> CoverProviders { get; }
        IBusTestCoverGroup CopyWithNewSource(ITestCoverageSource source);
    }

    /// <summary>The cover group of a connection test, with its DotSix and single-pin-opens sub-groups.</summary>
    public interface IConnectionTestCoverGroup : ITestCoverGroup, IHasKey
    {
        IEnumerable<ITestCoverGroup> SubGroups { get; }
        IEnumerable<ITestCoverProvider> CoverProviders { get; }
        void SetSubGroupEnabledState(CoverageSourceType type, bool enabled);
        void AddToSubGroup(CoverageSourceType groupType, IEnumerable<ITestCoverProvider> providers);
    }

    /// <summary>The reader or writer of an overridden bus bit (a pin or logic).</summary>
    public interface IBusAccessSource
    {
    }

    /// <summary>Names who reads and who drives one bit of a test device bus.</summary>
    public interface IBusAccessOverride
    {
        string BusName { get; }
        int BusIndex { get; }
        IBusAccessSource Reader { get; }
        IBusAccessSource Writer { get; }
    }
}
