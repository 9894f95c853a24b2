using System;
using System.Collections.Generic;
using MELMELIA.AppsCommon.Categorisation;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.Library;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.ExternalHardware;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.AppsCommon.QueryProject
{
    /// <summary>
    /// Central queries about the devices in a board project, including categorisation, resistors
    /// and capacitors, and library files.
    /// </summary>
    public interface IQueryDeviceController
    {
        string DisplayName(DeviceDescriptor device);
        string AppendLibraryNameToFile(MelmeliaFile file);
        string GetBasicLibraryNameForFile(MelmeliaFile file);
        Version GetFileVersion(MelmeliaFile file);
        /// <summary>
        /// Optional arguments replace the lookups, and the stored checksum is used for the
        /// comparison.
        /// </summary>
        LibraryFileInfo GetLibraryFileInfo(MelmeliaFile file, IncludedLibraryFile libraryFile = null, string storedChecksum = null);
        /// <summary>
        /// Null means the match could not be decided.
        /// </summary>
        bool? DoesChecksumMatch(MelmeliaFile file, string libraryFileChecksum = null, string storedChecksum = null);
        string DeviceNote(DeviceDescriptor device);
        /// <summary>
        /// Devices on the board itself, kept apart from those on external hardware.
        /// </summary>
        IEnumerable<DeviceDescriptor> GetDevicesInCircuit();
        IEnumerable<DeviceDescriptor> GetDevicesOnExternalHardware();
        IEnumerable<DeviceDescriptor> GetTestDevicesInCircuit();
        IEnumerable<IIdentifier> AllDeviceFileCategorisationRecords { get; }
        IEnumerable<IIdentifier> AllPDDFileCategorisationRecords { get; }
        IEnumerable<LogicIdentifier> AllLogicCategorisationRecords { get; }
        IIdentifier GetCategorisationRecord(DeviceDescriptor descriptor);
        IIdentifier GetCategorisationRecord(Device device);
        IIdentifier GetCategorisationRecord(ConnectPDD connectPDD);
        /// <summary>
        /// Returns the IO context used to resolve the device's board files.
        /// </summary>
        IIoContext GetBoardIoContext(DeviceDescriptor deviceDescriptor);
        Board GetBoard(string boardName);
        bool IsTestDeviceFileParsed(string filename);
        bool IsJTAGDevice(DeviceDescriptor descriptor);
        bool IsJTAGTestDevice(DeviceDescriptor descriptor);
        bool IsLogicDevice(DeviceDescriptor descriptor);
        bool IsMultiCoreDevice(DeviceDescriptor descriptor);
        bool IsConnectDevice(DeviceDescriptor descriptor);
        /// <summary>
        /// Tells whether the selected device's assignment can be removed.
        /// </summary>
        bool CanBeUnassigned(DeviceSettingsDescriptor selectedDevice);
        IEnumerable<DeviceDescriptor> GetJTAGDevicesInProject();

        /// <summary>
        /// Checks that the device is known under the key of the given logic footprint.
        /// </summary>
        bool IsLogicDeviceKeyFound(DeviceDescriptor descriptor, LogicFootPrint footprint);

        /// <summary>
        /// Returns an enumerable containing the local path for all device files included in the project
        /// </summary>
        IEnumerable<DeviceFile> AllDeviceFiles { get; }
        /// <summary>
        /// Returns an enumerable containing all device files included in the project, some might not be used because the
        /// relevant platforms are not assigned to any of the devices in circuit
        /// </summary>
        /// <remarks>
        /// The MelmeliaFile name does not include any local or library paths, a user must be registered to the IoContext
        /// for the file to be retrieved correctly. This function is provided to list files in the correct order for backward
        /// compatibility with legacy and V2 projects, which can cause the Explorer to display actions in the correct order.
        /// Use with caution.
        /// </remarks>
        IEnumerable<MelmeliaFile> AllProjectIncludeFiles { get; }
        /// <summary>
        /// Returns an enumerable containing the local path for device files included in the project that are not associated with
        /// any devices in circuit
        /// </summary>
        IEnumerable<DeviceFile> AllUnusedDeviceFiles { get; }
        /// <summary>
        /// Returns an enumerable of extra PDD information from the device files and the PDD files
        /// </summary>
        IEnumerable<ExtraPddInfo> AllUnusedPDDFiles { get; }
        /// <summary>
        /// Returns an enumerable of all test devices (XJEase or PackGen)
        /// </summary>
        IEnumerable<TestDevice> AllResolvedTestDevices { get;  }

        /// <summary>
        /// Finds a PDD Project file for the NCComponent using heuristics
        /// </summary>
        /// <param name="comp"></param>
        /// <returns></returns>
        ConnectPDD GetPDDConnection(NCComponent comp);

        /// <summary>
        /// The links declared between devices in the project.
        /// </summary>
        IEnumerable<ConnectDevices> DeviceToDeviceConnections { get; }

        /// <summary>
        /// Finds a Test Device for the NCComponent using heuristics
        /// </summary>
        /// <param name="comp"></param>
        /// <returns></returns>
        TestDevice GetTestDevice(NCComponent comp);

        /// <summary>
        /// Finds a Logic Device for the NCComponent using heuristics
        /// </summary>
        /// <param name="comp"></param>
        /// <returns></returns>
        LogicDevice GetLogicDevice(NCComponent comp);

        /// <summary>
        /// Returns an enumerable containing the names of the boards in the project
        /// </summary>
        IEnumerable<string> AllBoardNames { get; }
        /// <summary>
        /// Returns an enumerable containing the names of the on-board PDDs
        /// </summary>
        IEnumerable<string> AllLayoutBoardNames { get; }
        /// <summary>
        /// Returns an enumerable containing all boards in the project
        /// </summary>
        IEnumerable<Board> AllBoards { get; }
        /// <summary>
        /// Returns an enumerable containing the names of the external PDDs
        /// </summary>
        IEnumerable<string> ExternalBoardNames { get; }
        /// <summary>
        /// Returns an enumerable containing all external boards in the project
        /// </summary>
        IEnumerable<ExternalBoard> ExternalBoards { get; }
        /// <summary>
        /// The library that the file came from.
        /// </summary>
        Guid GetLibraryIdForFile(MelmeliaFile file);
        bool DeviceExistsInCircuit(DeviceDescriptor descriptor);
        /// <summary>
        /// Keyed by string, so pins can be looked up by name.
        /// </summary>
        StringKeyCollection<PinDescriptor> GetPinsOnDevice(DeviceDescriptor descriptor);
        int GetDevicePinCount(DeviceDescriptor descriptor);
        bool IsJTAGComponent(DeviceDescriptor descriptor);
        string GetResistanceValue(DeviceDescriptor descriptor);
        /// <summary>
        /// When the flag is true, only categorisations that are required count toward the check.
        /// </summary>
        bool IsDeviceUncategorised(DeviceDescriptor descriptor, bool requiredCategorisationOnly = false);
        bool IsDeviceCategorisedOrRequiresCategorisation(DeviceDescriptor descriptor);
        IEnumerable<NCComponent> GetNCComponentsInCircuit();
        bool IsViewable(DeviceDescriptor desc);
        bool IsManual(DeviceDescriptor desc);
        /// <summary>
        /// An empty regex means no pattern is used for the check.
        /// </summary>
        bool IsDevicePullResistor(DeviceDescriptor descriptor, string resistorRegex = "");
        bool DoesDeviceLookLikePullResistor(DeviceDescriptor descriptor);
        bool IsDeviceSeriesResistor(DeviceDescriptor descriptor);
        bool IsDeviceBiasTermResistor(DeviceDescriptor descriptor);
        bool IsDeviceDiffTermResistor(DeviceDescriptor descriptor);
        /// <summary>
        /// ReasonForIndeterminateResistor gives the text for a true result here.
        /// </summary>
        bool IsDeviceIndeterminateResistor(DeviceDescriptor descriptor, string resistorRegex = "");
        bool IsDevice2PinLink(DeviceDescriptor descriptor);
        bool IsDevicePullResistorPack(DeviceDescriptor descriptor);
        bool IsDeviceBiasTermResistorPack(DeviceDescriptor descriptor);
        bool IsDeviceSeriesResistorPack(DeviceDescriptor descriptor);
        bool IsDeviceIndeterminateResistorPack(DeviceDescriptor descriptor);
        /// <summary>
        /// Explains why IsDeviceIndeterminateResistor returned true, so pass it the same regex.
        /// </summary>
        string ReasonForIndeterminateResistor(DeviceDescriptor descriptor, string resistorRegex);
        string ReasonForIndeterminateResistorPack(DeviceDescriptor descriptor);
        bool IsDeviceLowValueResistor(DeviceDescriptor descriptor);
        bool IsDeviceCouplingCapacitor(DeviceDescriptor descriptor);
        /// <summary>
        /// Tells whether the capacitor looks like one to ignore, judged by its properties.
        /// </summary>
        bool DoesDeviceLookLikeIgnoreCapacitor(DeviceDescriptor descriptor);
        bool IsDeviceIndeterminateCapacitor(DeviceDescriptor device);
        IEnumerable<string> GetProfilesUsingDevice(DeviceDescriptor jtagDevice);
        /// <summary>
        /// The TDI pins of each core in a multi-core device.
        /// </summary>
        IEnumerable<PinDescriptor> GetMcdTdiPinDescriptors(DeviceDescriptor descriptor);
    }
}
