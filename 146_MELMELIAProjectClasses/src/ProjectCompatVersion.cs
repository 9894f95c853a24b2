using System;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Describes the GUI version(s) of XJEase that a given XJP is compatible with.
    /// </summary>
    public sealed class ProjectCompatVersion : CompatVersion<ProjectCompatVersion>
    {
        /// <summary>
        /// The constructor is private, so the static properties below are the only instances. The
        /// numbers rise by one per entry and, from Base on, the versions increase too, which keeps
        /// later features ordered after earlier ones.
        /// </summary>
        private ProjectCompatVersion(uint value, Version version, string name, string description) : base(value, version, name, description)
        {
        }

        /// <summary>
        /// None has no version and stands for a project that needs no particular release.
        /// </summary>
        public static ProjectCompatVersion None { get; } = new ProjectCompatVersion(0, null, "None", "");

        /// <summary>
        /// Features added in XJEase 1.4
        /// </summary>
        public static ProjectCompatVersion Base { get; } = new ProjectCompatVersion(1, new Version(1, 4, 0, 0), "Base", "");

        /// <summary>
        /// Features added in XJEase 2.0
        /// </summary>
        public static ProjectCompatVersion Dot6 { get; } = new ProjectCompatVersion(2, new Version(2, 0, 102, 0), "Dot6", "The project contains 1149.6 devices");

        /// <summary>
        /// Features added in XJEase 2.1.
        /// </summary>
        public static ProjectCompatVersion AutomaticNetlistIdentification { get; } = new ProjectCompatVersion(3, new Version(2, 1, 10, 0), "AutomaticNetlistIdentification", "The project contains one or more netlists that are automatically identified");

        /// <summary>
        /// Features added in XJEase 2.2.
        /// </summary>
        public static ProjectCompatVersion XJLink2Mapping { get; } = new ProjectCompatVersion(4, new Version(2, 2, 103, 0), "XJLink2Mapping", "The project uses a pin mapping with XJLink2 features");

        /// <summary>
        /// Features added in XJEase 2.3.
        /// </summary>
        public static ProjectCompatVersion Logic { get; } = new ProjectCompatVersion(5, new Version(2, 3, 102, 0), "Logic", "The project contains logic devices");

        /// <summary>
        /// Features added in XJEase 2.5.
        /// </summary>
        public static ProjectCompatVersion Configuration { get; } = new ProjectCompatVersion(6, new Version(2, 5, 3, 0), "Configuration", "One or more devices have configuration variables defined");

        /// <summary>
        /// Features added in XJEase 2.5.
        /// </summary>
        public static ProjectCompatVersion LibraryList { get; } = new ProjectCompatVersion(7, new Version(2, 5, 5, 0), "LibraryList", "One or more boards contain files assigned from the MELMELIA XJEase library");

        /// <summary>
        /// Features added in XJEase 2.6.
        /// </summary>
        public static ProjectCompatVersion ConnTestTckDelay { get; } = new ProjectCompatVersion(8, new Version(2, 6, 101, 0), "ConnTestTckDelay", "The Connection Test option to insert a delay between JTAG scans is set");

        /// <summary>
        /// Features added in XJEase 3.0.
        /// </summary>
        public static ProjectCompatVersion TerminationRefNet { get; } = new ProjectCompatVersion(9, new Version(3, 0, 100, 0), "TerminationRefNet", "The project contains Termination Ref. nets");

        /// <summary>
        /// Features added in XJEase 3.2.
        /// </summary>
        public static ProjectCompatVersion BoardInit_ProjectLibrary { get; } = new ProjectCompatVersion(10, new Version(3, 1, 2, 0), "BoardInit_ProjectLibrary", "3.2 features");

        /// <summary>
        /// Features added in XJEase 3.2.
        /// </summary>
        public static ProjectCompatVersion NoNetList { get; } = new ProjectCompatVersion(11, new Version(3, 1, 101, 0), "NoNetList", "3.2 \"No Netlist\" features");

        /// <summary>
        /// Features added in XJEase 3.2.
        /// </summary>
        public static ProjectCompatVersion AutoSkew { get; } = new ProjectCompatVersion(12, new Version(3, 1, 103, 0), "AutoSkew", "Autoskew has been disabled");

        /// <summary>
        /// Features added in XJEase 3.3.
        /// </summary>
        public static ProjectCompatVersion XJLinkConnections { get; } = new ProjectCompatVersion(13, new Version(3, 2, 4, 0), "XJLinkConnections", "3.3 connection features");

        /// <summary>
        /// Represents a project containing dynamic chains
        /// </summary>
        public static ProjectCompatVersion Profiles { get; } = new ProjectCompatVersion(14, new Version(3, 2, 100, 0), "Profiles", "The project contains dynamic chains");

        /// <summary>
        /// Features added in XJEase 3.3.
        /// </summary>
        public static ProjectCompatVersion IctLogic { get; } = new ProjectCompatVersion(15, new Version(3, 3, 9, 0), "IctLogic", "Use external hardware to control logic in the Connection Test");

        /// <summary>
        /// Features added in XJEase 3.3.
        /// </summary>
        public static ProjectCompatVersion ReduceTestBoards { get; } = new ProjectCompatVersion(16, new Version(3, 3, 100, 0), "ReduceTestBoards", "The project contains a test fixture board");

        /// <summary>
        /// Feature added in XJEase 3.3.
        /// </summary>
        public static ProjectCompatVersion MulticoreDevices { get; } = new ProjectCompatVersion(17, new Version(3, 3, 100, 0), "MulticoreDevices", "The project contains one or more multi-core JTAG devices");

        /// <summary>
        /// Feature added in XJEase 3.4.
        /// </summary>
        public static ProjectCompatVersion ExternalXJEase { get; } = new ProjectCompatVersion(18, new Version(3, 4, 100, 0), "ExternalXJEase", "External hardware is used to access pins from XJEase");

        /// <summary>
        /// Feature added in XJEase 3.4.
        /// </summary>
        public static ProjectCompatVersion NewTestList { get; } = new ProjectCompatVersion(19, new Version(3, 4, 101, 0), "NewTestList", "One or more test functions have additional properties set");

        /// <summary>
        /// Feature added in XJEase 3.4.
        /// </summary>
        public static ProjectCompatVersion IgnoreDot6Stuck { get; } = new ProjectCompatVersion(20, new Version(3, 4, 102, 0), "IgnoreDot6Stuck", "One or more JTAG devices are configured to ignore 1149.6 stuck-at errors");

        /// <summary>
        /// Feature added in XJEase 3.5.
        /// </summary>
        public static ProjectCompatVersion NewTestListBuiltins { get; } = new ProjectCompatVersion(21, new Version(3, 5, 100, 0), "NewTestListBuiltins", "One or more test groups contain new built-in functions");

        /// <summary>
        /// Features added in XJEase 3.7.
        /// </summary>
        public static ProjectCompatVersion ConnTestDiffComCtrls { get; } = new ProjectCompatVersion(22, new Version(3, 7, 3, 0), "ConnTestDiffComCtrls", "The Connection Test option to force differential driving of differential signal nets is set");

        /// <summary>
        /// Features added in XJEase 3.7.
        /// </summary>
        public static ProjectCompatVersion PcolaSoq { get; } = new ProjectCompatVersion(23, new Version(3, 7, 102, 0), "PcolaSoq", "The project contains PCOLA/SOQ test coverage data");

        /// <summary>
        /// Features added in XJEase 3.7.
        /// </summary>
        public static ProjectCompatVersion AutoSkewOverrides { get; } = new ProjectCompatVersion(24, new Version(3, 7, 103, 0), "AutoSkewOverrides", "Manual autoskew values have been specified");

        /// <summary>
        /// Features added in XJEase 3.8.
        /// </summary>
        public static ProjectCompatVersion ExternalInSubchains { get; } = new ProjectCompatVersion(25, new Version(3, 8, 100, 0), "ExternalInSubchains", "Profiles contain external hardware");

        /// <summary>
        /// Features added in XJEase 3.9.
        /// </summary>
        public static ProjectCompatVersion ExternalShowDebug { get; } = new ProjectCompatVersion(26, new Version(3, 9, 4, 0), "ExternalShowDebug", "Debug output enabled for external hardware");

        /// <summary>
        /// Features added in XJEase 3.10.
        /// </summary>
        public static ProjectCompatVersion FullBoardFile { get; } = new ProjectCompatVersion(27, new Version(3, 10, 100, 0), "FullBoardFile", "Board files are fully self-contained");

        /// <summary>
        /// Features added in XJEase 3.10.
        /// </summary>
        public static ProjectCompatVersion UserDefinedLibraries { get; } = new ProjectCompatVersion(28, new Version(3, 10, 101, 0), "UserDefinedLibraries", "The project references files assigned from a user-defined XJEase library");

        /// <summary>
        /// Features added in XJEase 3.11.
        /// </summary>
        public static ProjectCompatVersion ExcludedDevices { get; } = new ProjectCompatVersion(29, new Version(3, 11, 100, 0), "ExcludedDevices", "The project contains devices that have been categorised as excluded");

        /// <summary>
        /// Features added in XJEase 3.11.
        /// </summary>
        public static ProjectCompatVersion RunnerPrivileges { get; } = new ProjectCompatVersion(30, new Version(3, 11, 102, 0), "RunnerPrivileges", "The project contains restrictions on what the end user can do in XJRunner");

        /// <summary>
        /// Features added in XJEase 3.11.
        /// </summary>
        public static ProjectCompatVersion IgnoreSinglePinNetShorts { get; } = new ProjectCompatVersion(31, new Version(3, 11, 103, 0), "IgnoreSinglePinNetShorts", "The project sets the Ignore Shorts on Unconnected Pins option in Connection Test");

        /// <summary>
        /// Features added in XJEase 3.12.
        /// </summary>
        public static ProjectCompatVersion FullBoardFile_ValueFromDescription { get; } = new ProjectCompatVersion(32, new Version(3, 12, 3, 0), "FullBoardFile_ValueFromDescription", "Board files are fully self-contained and a BOM source has the option to extract values from the description field disabled");

        /// <summary>
        /// Features added in XJEase 3.12.
        /// </summary>
        public static ProjectCompatVersion Variants { get; } = new ProjectCompatVersion(33, new Version(3, 12, 100, 0), "Variants", "The project uses variants");
    }
}
