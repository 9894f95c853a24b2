using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls.GridModel;
using MELMELIA.Library;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Config;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces
{
    /// <summary>Builds the rows of the categorisation-suggestion grid; each inner list holds the cells of one row.</summary>
    public interface ISuggestCategorisationControlController
    {
        Task<List<List<IGridCell>>> CreateSuggestionsAsync(IEnumerable<DeviceDescriptor> devices, SuggestedDeviceType deviceType, string libraryName, CancellationToken cancel, IProgress<int> progress);
        IEnumerable<IGridCell> CreateDeviceSuggestions(DeviceDescriptor device, SuggestedDeviceType suggestion);
        IEnumerable<LogicFootPrint> GetFootprints(DeviceDescriptor device, LogicDeviceType ldt);
        (DeviceFile device, ConfigValueCollection config) GetDeviceFileAndDefaultConfig(LibraryFile libFile, DeviceDescriptor device);
    }

    /// <summary>Finds library definitions (XJEase test files, passive files, logic types) that suit a device.</summary>
    public interface IDefinitionFromLibraryController
    {
        IEnumerable<LibraryFile> SuggestXJEase(DeviceDescriptor device);
        IEnumerable<LibraryFile> SuggestPassive(DeviceDescriptor device, bool appendSeriesResistor = false);
        IEnumerable<LogicDeviceType> SuggestFromLogicLibrary(DeviceDescriptor device);
        /// <summary>Null when the checksums cannot be compared.</summary>
        bool? CompareCheckSumToLibrary(MelmeliaFile file);
    }

    /// <summary>Gives the project's logic library.</summary>
    public interface ILogicLibraryController
    {
        /// <summary>Null when there is no logic library.</summary>
        LDDFile GetLogicLibrary();
    }

    /// <summary>Library browser as the dialogs use it.</summary>
    public interface ILibraryBrowserDialogController
    {
        IEnumerable<IEnumerable<IGridCell>> GetFileDetails(LibraryFile fileDetails, string currentSearchText = "");
    }

    /// <summary>Test functions of library device files, added to the project's automatic test list.</summary>
    public interface IAutoTestListController
    {
        DeviceFile GetDeviceFileTestFunctions(LibraryFile libraryFile);
        void FillInLibraryGroupNames(DeviceFile deviceFile);
        /// <summary>Asks whether tests are to be added: Yes adds them, No skips them, Cancel stops the caller.</summary>
        DialogResult ConfirmAddingTests(bool fromCategorisation, bool replaceExisting, IWin32Window owner);
    }
}
