using System.Windows.Forms;
using MELMELIA.AppsCommon;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Controls.MsgBox;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.Library;
using MELMELIA.ProjectClasses;

namespace MELMELIA.DeveloperCommon.BusinessLayer.Controllers
{
    /// <summary>
    /// The tests that categorising a test device adds to the project's automatic test list: the test functions of the
    /// device's library file, grouped as the library groups the file, once the user agrees.
    /// </summary>
    [Lifetime(Lifetime.FactoryScoped)]
    public class AutoTestListController : IAutoTestListController
    {
        private readonly ILibraryFileParser m_libraryFileParser;
        private readonly ILibraryQueryService m_libraryQueryService;
        private readonly IMessageBoxManager m_messageBoxManager;

        /// <summary>The files whose read errors the user has been shown, so that each is shown once.</summary>
        private readonly HashSet<string> m_reportedFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public AutoTestListController(ILibraryFileParser libraryFileParser, ILibraryQueryService libraryQueryService,
            IMessageBoxManager messageBoxManager)
        {
            m_libraryFileParser = libraryFileParser;
            m_libraryQueryService = libraryQueryService;
            m_messageBoxManager = messageBoxManager;
        }

        /// <summary>
        /// The library file read with its code, which holds the test functions. A file that cannot be read gives the
        /// device file with its errors and no test functions; the user is shown the errors.
        /// </summary>
        public DeviceFile GetDeviceFileTestFunctions(LibraryFile libraryFile)
        {
            DeviceFile deviceFile = m_libraryFileParser.ParseDeviceFile(libraryFile, true);
            if (deviceFile.ParseFailed && m_reportedFiles.Add(libraryFile.FileName))
            {
                DialogBoxHelper.ShowMessageBox(null, string.Join(Environment.NewLine, deviceFile.PreambleErrors),
                    $"Cannot read the test functions of {libraryFile.FileName}", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return deviceFile;
        }

        /// <summary>
        /// Test functions that name no group of their own go in the group the library gives the file's tests, where it
        /// gives one.
        /// </summary>
        public void FillInLibraryGroupNames(DeviceFile deviceFile)
        {
            string groupName = m_libraryQueryService.GetDefaultTestGroupName(deviceFile.FileName.FileName);
            if (groupName == null)
            {
                return;
            }

            deviceFile.TestFunctions = deviceFile.TestFunctions
                .Select(f => string.IsNullOrEmpty(f.TaggedGroupName)
                    ? new XJEaseFunctionProperties(f.Name, f.IsTaggedTestFunction, f.IsDefault, groupName, f.TaggedDescription, f.TaggedDevices, f.FileName)
                    : f)
                .ToList();
        }

        public DialogResult ConfirmAddingTests(bool fromCategorisation, bool replaceExisting, IWin32Window owner)
        {
            string message = (fromCategorisation
                    ? "The library files of the devices being categorised hold tests for them."
                    : "The device's library file holds tests for it.")
                + (replaceExisting
                    ? " Do you want to add them to the test list in place of the device's existing tests?"
                    : " Do you want to add them to the test list?");

            return DialogBoxHelper.Show(() => CheckedMessageBox.Show(owner, message, "Add Tests", MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, 0, null, null,
                    m_messageBoxManager.GetSimpleStateProvider(MessageBoxId.AutoTestList, PopupWindowType.Application)),
                PopupWindowType.Application);
        }
    }
}
