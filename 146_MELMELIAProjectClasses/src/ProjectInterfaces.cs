using System.Collections.Generic;
using System.Collections.ObjectModel;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.PinMap;
using MELMELIA.Preamble;
using MELMELIA.ProjectClasses.Config;

namespace MELMELIA.ProjectClasses
{
    /// <summary>A file of the project (the project itself, boards, device files, netlists ...), visited by kind.</summary>
    public interface IProjectFile
    {
        void Accept(ProjectFileVisitor visitor);
    }

    /// <summary>An item whose files are read and written through its own I/O context (a project, a board).</summary>
    public interface IIoRoot
    {
        IIoContext Io { get; set; }
    }

    /// <summary>A board of the project, internal or external test hardware.</summary>
    public interface IBoard : IHasKey, IErrorAndWarningObservable
    {
        string Name { get; }
        FileLocation Location { get; }
        BoardType Type { get; }
        NCBoard NCBoard { get; set; }
    }

    /// <summary>Visits each kind of runner test function.</summary>
    public interface IRunnerTestFunctionVisitor
    {
        void VisitCircuitFunction(CircuitTestFunction function);
        void VisitDeviceFunction(DeviceTestFunction function);
        void VisitBuiltinTestFunction(BuiltinTestFunction function);
        void VisitPrePostFunction(PrePostFunction function);
    }

    /// <summary>Writes one part of a preamble (board, chain, connection list, test list ...) file.</summary>
    public interface IPreambleWriter
    {
        void Write(WriteContext writer);
    }

    /// <summary>The user's names for the JTAG chains, by chain index.</summary>
    public interface IJtagChainNameCollection
    {
        string this[int chainIndex] { get; }
        void Add(int chainIndex, string chainName);
        void Clear(int chainIndex);
    }

    /// <summary>A value set (weights) that is only usable when flagged valid.</summary>
    public interface ICanBeFlaggedValid
    {
        bool IsValid { get; }
    }

    /// <summary>A bus access source that reads or writes through a logic block.</summary>
    public interface IHasLogicBlock
    {
        LogicBlockSource LogicBlock { get; }
    }

    /// <summary>Which test-device buses each pin belongs to.</summary>
    public interface IPinBusIndex
    {
        int Count { get; }
        ICollection<PinRef> Keys { get; }
        IEnumerable<DeviceBus> this[PinRef pin] { get; }
        void AddBus(DeviceBus bus);
        void RemoveBus(DeviceBus bus);
        void Scavenge();
    }

    /// <summary>The JTAG chain description of a project: pins, pin map, subchains, profiles and its checks.</summary>
    public interface IChainDescription : IErrorAndWarningObservable, IProjectFile
    {
        string Name { get; set; }
        Project Project { get; }
        FileLocation Location { get; set; }
        PinMapping PinMapping { get; set; }
        MelmeliaFile PinmapFilename { get; set; }
        Frequency Frequency { get; set; }
        AutoSkewConfig AutoSkew { get; set; }
        /// <summary>The hardware configuration (frequency, pin map, skews) the chain's XJLink is opened with.</summary>
        Hwif.HardwareConfig HardwareConfig { get; }
        bool IdcodeCheck { get; set; }
        bool IncludeTerminationCheck { get; set; }
        ChainCheck ChainCheck { get; }
        List<Subchain> Subchains { get; set; }
        ReadOnlyCollection<Profile> Profiles { get; set; }
        Profile DefaultProfile { get; }
        IReadOnlyList<ChainDescriptionPin> TdiPins { get; }
        IReadOnlyList<ChainDescriptionPin> TdoPins { get; }
        List<bool> TapsDefined { get; }
        List<CompleteTapGroup> CompleteTapGroups { get; }
        IList<NCComponent> ChainOrder { get; }
        bool IsChainComplete { get; }
        IList<NCComponent> GetChainOrder(int index);
        IEnumerable<NCComponent> ProfileChainOrder(Profile profile);
        CompleteTapGroup GetCompleteTapGroup(TapGroup tapGroup);
        ChainDescriptionPin GetTDIPin(int index);
        ChainDescriptionPin GetTDOPin(int index);
        bool TDIPinDefined(int index);
        bool TDOPinDefined(int index);
        void AddTDIPin(int index, PinRef pin);
        void AddTDOPin(int index, PinRef pin);
        void RemoveTDIPin(int index);
        void RemoveTDOPin(int index);
        bool Resolve();
        void Detach();
    }

    /// <summary>Writes one section of a board file.</summary>
    public delegate void PreambleSectionWriter(WriteContext writer);

    /// <summary>Fields that can be inserted into log file names and headings.</summary>
    public enum FormatFieldType
    {
        [FormatFieldString(FieldName = "Project", Description = "The project description")] Project,
        [FormatFieldString(FieldName = "ProjectName", Label = "Project name", Description = "The project file name")] ProjectName,
        [FormatFieldString(FieldName = "User", Description = "The user running the tests")] User,
        [FormatFieldString(FieldName = "Serial", Label = "Serial number", Description = "The serial number of the board under test")] Serial,
        [FormatFieldString(FieldName = "BoardSerial", Label = "Board serial number", Description = "The serial number of each board")] BoardSerial,
        [FormatFieldString(FieldName = "PassFail", Label = "Pass/Fail", Description = "Whether the tests passed")] PassFail,
        [FormatFieldString(FieldName = "Variant", Description = "The variant under test")] Variant,
        [FormatFieldString(FieldName = "LinkName", Label = "XJLink name", Description = "The name of the XJLink")] LinkName,
        [FormatFieldString(FieldName = "LinkSerial", Label = "XJLink serial number", Description = "The serial number of the XJLink")] LinkSerial,
        [FormatFieldString(FieldName = "ShortDate", Label = "Date", Description = "The date in short form")] ShortDate,
        [FormatFieldString(FieldName = "LongDate", Label = "Long date", Description = "The date in long form")] LongDate,
        [FormatFieldString(FieldName = "Time", Description = "The time of the test")] Time,
    }

    /// <summary>How a test function's result is compared with a condition's values.</summary>
    public enum ConditionType
    {
        [EnumString("is one of")] OneOf,
        [EnumString("is not one of")] NotOneOf,
    }

    /// <summary>Types of test function arguments, written as their XJEase type names.</summary>
    public enum TestFunctionArgumentType
    {
        None,
        [OutputFormat("INT")] Integer,
        [OutputFormat("STRING")] String,
        [OutputFormat("FILE")] File,

        // Names other parts use for the values above
        [OutputFormat("INT")] Int = Integer,
    }

    /// <summary>Where a board's BOM assignments come from.</summary>
    public enum BomSourceType
    {
        None,
        BomFile,
        Netlist,
        Schematic,
    }

    /// <summary>What reads or writes a bus of a test function.</summary>
    public enum BusAccessSourceType
    {
        None,
        JtagPin,
        ExternalPin,
        LogicPin,
        LogicNet,

        // Names 153 uses for the values above
        Jtag = JtagPin,
        External = ExternalPin,

        // The TAP of one core of a multicore JTAG device, and the name the runtime uses for JtagPin
        CoreTap,
        JtagDevice = JtagPin,
    }
}
