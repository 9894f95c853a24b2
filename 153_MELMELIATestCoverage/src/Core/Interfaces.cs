using System;
using System.Collections.Generic;
using System.Threading;
using MELMELIA.NetClasses;

namespace MELMELIA.TestCoverage
{
    /// <summary>Which devices a JTAG profile (a named chain set-up of the project) can use.</summary>
    public interface IQueryJtagProfile
    {
        /// <summary>The profile names; empty when the project has no profiles.</summary>
        IEnumerable<string> AllProfiles { get; }

        bool UsesAllExternalHardware(string profileName);

        bool IsExternalDeviceInProfile(NCComponent externalComponent, string profileName);

        bool IsJtagDeviceInProfile(NCComponent component, string profileName);
    }

    /// <summary>The net's preferred driver and input (receiver) pins in a profile.</summary>
    public interface IQueryPreferredDriverAndInput
    {
        bool IsPinPreferredDriverForProfile(NCNetBase net, string profile, out NCPin driverPin);

        bool IsPinPreferredInputForProfile(NCNetBase net, string profile, out NCPin inputPin);

        NCDriver GetPreferredDriver(NCNetBase net, string profile);

        NCDriver GetPreferredInput(NCNetBase net, string profile);
    }

    /// <summary>For each node of one logic block, whether the block or a pin is the node's default driver or reader.</summary>
    public interface IQueryNodeDefaultDriverOrInput
    {
        bool BlockIsReaderForNode(ILogicBlockNode node);

        bool BlockIsDriverForNode(ILogicBlockNode node);

        bool PinIsReaderForNode(ILogicBlockNode node, out NCPin readerPin);

        bool PinIsDriverForNode(ILogicBlockNode node, out NCPin driverPin);
    }

    /// <summary>Works out the test coverage of a circuit and writes it onto its pins and nets.</summary>
    public interface ITestCoverageAnalyser
    {
        void AnalyseTestCoverage();

        void AnalyseTestCoverage(CancellationToken token, IProgress<string> progress, bool totalLogicRecalculationNeeded);
    }

    /// <summary>
    /// Two truth-table rows, differing only on a controlling input, in which the node at
    /// <see cref="ControlledNode"/> (an index into the block's nodes) changes value.
    /// </summary>
    public class PossibleControlRelationship
    {
        public int ControlledNode { get; set; }

        public int Row1 { get; set; }

        public int Row2 { get; set; }
    }
}

namespace MELMELIA.TestCoverage.AccessLayer
{
    /// <summary>Whether nets and pins can be reached directly, from JTAG devices or enabled external hardware of a profile.</summary>
    public interface IDirectAccessFinder
    {
        bool IsNetReadable(NCNetBase net, string profileName);

        bool IsNetWriteable(NCNetBase net, string profileName);

        bool IsJtagOrExternal(NCPin pin, string profileName);

        bool IsValidJtagPinOrExternalHWTestpoint(NCPin pin, string profileName);

        bool IsValidJtagInputPinOrExternalHWTestpoint(NCPin pin, string profileName);

        bool OnExternalHardwareInProfile(NCPin pin, string profileName);

        bool IsExternalHardwareInProfile(NCComponent component, string profileName);

        bool HasExternalHardwareInProfile(NCNetBase net, string profileName);

        bool HasExternalHardware(NCNetBase net);
    }
}
