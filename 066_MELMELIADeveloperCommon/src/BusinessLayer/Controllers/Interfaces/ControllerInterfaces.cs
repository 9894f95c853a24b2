using System.Collections.Generic;
using MELMELIA.AppsCommon;
using MELMELIA.Controls.GridModel;
using MELMELIA.Errors;
using MELMELIA.Library;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Config;

namespace MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces
{
    /// <summary>Gives the configuration values set on a device.</summary>
    public interface IQueryConfigValue
    {
        IEnumerable<ConfigValue> GetConfigValues(DeviceDescriptor device);
    }

    /// <summary>Decides whether a library device file fits a netlist component, with a match score.</summary>
    public interface IDeviceFileMatcher
    {
        bool MatchFileToComponent(NCComponent component, DeviceFile deviceFile, out int score);
    }

    /// <summary>Translates company part numbers to public ones through a two-column CSV file.</summary>
    public interface ICompanyPartNumbersController
    {
        string FullPath { get; set; }
        Error ValidateCsv();
        IEnumerable<string> TranslatePartNumbers(IEnumerable<string> companyPartNumbers, out Error error);
    }

    /// <summary>Builds the configuration grid of a device file and reads configuration defaults from the BOM.</summary>
    public interface IDeviceConfigurationController
    {
        IQueryConfigValue QueryConfig { get; set; }
        IEnumerable<IEnumerable<IGridCell>> GetGridCells(DeviceFile df, IEnumerable<DeviceDescriptor> devices);
        IEnumerable<IEnumerable<IGridCell>> GetGridCells(DeviceFile df);
        ConfigValueCollection GetDefaultConfigFromBom(ConfigurationCollection configCollection, DeviceDescriptor device);
    }

    /// <summary>
    /// The files offered for configuring and connecting devices (library suggestions, then the project's PDD
    /// files), with what the devices already share: note, warnings, file.
    /// </summary>
    public interface IConfigureConnectDeviceController
    {
        IEnumerable<IEnumerable<IGridCell>> GetSuggestedFiles(IEnumerable<DeviceDescriptor> devicesToConfigure);
        string GetDeviceNote(IEnumerable<DeviceDescriptor> devicesToConfigure);
        bool GetShowWarnings(IEnumerable<ConnectPDDDeviceDescriptor> devicesToConfigure);
        MelmeliaFile GetCommonMelmeliaFile(IEnumerable<ConnectPDDDeviceDescriptor> devicesToConfigure);
        LibraryFile GetCommonLibraryFile(IEnumerable<ConnectPDDDeviceDescriptor> devicesToConfigure);
        IEnumerable<IGridCell> GetExistingFileRow(MelmeliaFile file, string description);
        IEnumerable<IGridCell> GetLibraryFileRow(LibraryFile libraryFile);
        string GetPDDDescription(string path);
    }

    /// <summary>The project's PDD files with the devices that use them, to pick a base PDD device from.</summary>
    public interface ISelectBasePddDeviceDialogController : MELMELIA.Controls.Lists.Model.IListViewModel
    {
        /// <summary>Adds a PDD file to the list (once) and gives it.</summary>
        MelmeliaFile AddFile(string filename);
    }
}
