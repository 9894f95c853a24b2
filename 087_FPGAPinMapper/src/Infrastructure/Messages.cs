/*
 * A central catalog of user-facing texts, with one static method per text that formats any
 * argument into it and shows it in a message box titled Information, Warning or Error. Callers
 * such as Finder, EdpHelper and DataModelHelper report problems through these methods instead of
 * building strings themselves.
 */
using Melnotro.Controls.Wpf;

namespace FPGA.PinMapper.Infrastructure
{
    public static class Messages
    {
        /// <summary>
        /// Verbatim strings: a doubled quote "" becomes one quote mark, and {0} marks where
        /// string.Format inserts the argument.
        /// </summary>
        private const string NothingToUpdateInfoText = @"Nothing to update.";
        private const string RepeatedItemWasFoundWarnText = @"Repeated item was found: {0}";
        private const string NetNameIsEmptyWarnText = @"Net Name is Empty: {0}.";
        private const string FailedToGetProjectErrorText = @"Failed to get project: {0}";
        private const string ProjectMustBeSavedBeforeErrorText = @"The project must be saved before.";
        private const string FailedToGetUnifiedDataModelErrorText = @"Failed to get the UnifiedDataModel: {}";
        private const string FailedToGetISchImplementationErrorText = @"Failed to get the ISch_Implementation.";
        private const string FailedToGetSchComponentErrorText = @"Failed to get the Sch_Component.";
        private const string FailedToGetPinInfoDocumentErrorText = @"Failed to get the PinInfo Document.";
        private const string FailedToGetPinInfoDocumentErrorText2 = @"Failed to get the PinInfo Document: {0}";
        private const string FailedToGetPinInfoServerDocumentErrorText = @"Failed to get the PinInfo Server Document.";
        private const string UnknownPinReportDataFormatErrorText = @"Unknown Pin Report Data format.";
        private const string PinNameFieldNotFoudErrorText = @"Pin Name field ""{0}"" is not foud.";
        private const string FailedToGetSchNetLabelErrorText = @"Failed to get the SchNetLabel: {0}.";
        private const string FailedToGetSchPinErrorText = @"Failed to get the SCH Pin: {0}.";
        private const string FailedToGetSchServerErrorText = @"Failed to get the SCH Server.";
        private const string FailedToGetInterfaceErrorText = @"Failed to get the ""{0}"" interface.";
        private const string PinIsNotInNetErrorText = @"Pin is not in the Net: {0}.";
        private const string ExternalNetNameIsNotDefinedInPinErrorText = @"External Net Name is not defined in pin: {0}.";
        private const string ExternalNetNameIsTheSameAsTheAdNetNameErrorText = @"The external net name is the same as the AD net name: {0}.";
        /// <summary>
        /// The only public text here, so code outside this class can read it; the other texts are
        /// reachable only through the methods below.
        /// </summary>
        public const string SchDocumentMustBePreviouslySavedErrorText = @"The SCH document must be previously saved.";
        private const string FailedToCreateObjectErrorText = @"Failed to create object: {0}.";
        private const string PinsWereExportedToInfoText = @"Pins were exported to ""{0}""";
        private const string FailedToGetComponentInfoErrorText = @"Failed to get the ComponentInfo.";

        /// <summary>
        /// Titles are fixed per level; ShowInfo, ShowWarning and ShowError are the three entry
        /// points that every other method here uses.
        /// </summary>
        public static void ShowInfo(string text)
        {
            MessageBox.ShowInfo(text, "Information");
        }

        public static void ShowWarning(string text)
        {
            MessageBox.ShowWarning(text, "Warning");
        }

        public static void ShowError(string text)
        {
            MessageBox.ShowError(text, "Error");
        }

        public static void NothingToUpdateInfo()
        {
            ShowInfo(NothingToUpdateInfoText);
        }

        /// <summary>
        /// Shown with the error box; Finder calls this once per repeated key, passing the key as
        /// text.
        /// </summary>
        public static void RepeatedItemWasFoundWarn(string itemId)
        {
            ShowError(string.Format(RepeatedItemWasFoundWarnText, itemId));
        }

        /// <summary>
        /// netReferInfo fills the {0} slot, so the text reads Net Name is Empty: followed by that
        /// value and a period.
        /// </summary>
        public static void NetNameIsEmptyWarn(string netReferInfo)
        {
            ShowError(string.Format(NetNameIsEmptyWarnText, netReferInfo));
        }

        /// <summary>
        /// EdpHelper.GetProjectFromPath calls this only when asked to report a missing project,
        /// passing the path it tried.
        /// </summary>
        public static void FailedToGetProjectError(string projectPath)
        {
            ShowError(string.Format(FailedToGetProjectErrorText, projectPath));
        }

        public static void ProjectMustBeSavedBeforeError()
        {
            ShowError(ProjectMustBeSavedBeforeErrorText);
        }

        public static void FailedToGetTheUnifiedDataModelError(string projectPath)
        {
            ShowError(FailedToGetUnifiedDataModelErrorText);
        }

        public static void FailedToGetISchImplementationError()
        {
            ShowError(FailedToGetISchImplementationErrorText);
        }

        public static void FailedToGetSchComponentError()
        {
            ShowError(FailedToGetSchComponentErrorText);
        }

        /// <summary>
        /// Two overloads share this name: this one takes no argument, and the next adds the given
        /// text after a colon.
        /// </summary>
        public static void FailedToGetPinInfoDocumentError()
        {
            ShowError(FailedToGetPinInfoDocumentErrorText);
        }

        /// <summary>
        /// SetDataFile passes the data file name, so a file named pins.csv produces Failed to get
        /// the PinInfo Document: pins.csv.
        /// </summary>
        public static void FailedToGetPinInfoDocumentError(string fieldName)
        {
            ShowError(string.Format(FailedToGetPinInfoDocumentErrorText2, fieldName));
        }

        /// <summary>
        /// Shown by SetDataFile when the PinInfo document yields no component info.
        /// </summary>
        public static void FailedToGetComponentInfoError()
        {
            ShowError(FailedToGetComponentInfoErrorText);
        }

        public static void FailedToGetPinInfoServerDocumentError()
        {
            ShowError(FailedToGetPinInfoServerDocumentErrorText);
        }

        public static void UnknownPinReportDataFormatError()
        {
            ShowError(UnknownPinReportDataFormatErrorText);
        }

        /// <summary>
        /// The field name appears inside double quotes, from the doubled quotes in the verbatim
        /// text.
        /// </summary>
        public static void PinNameFieldNotFoudError(string fieldName)
        {
            ShowError(string.Format(PinNameFieldNotFoudErrorText, fieldName));
        }

        public static void FailedToGetSchNetLabelError(string netLabelName)
        {
            ShowError(string.Format(FailedToGetSchNetLabelErrorText, netLabelName));
        }

        public static void FailedToGetSchPinError(string pinName)
        {
            ShowError(string.Format(FailedToGetSchPinErrorText, pinName));
        }

        public static void FailedToGetSchServerError()
        {
            ShowError(FailedToGetSchServerErrorText);
        }

        /// <summary>
        /// The interface name is shown in double quotes, as with the pin name field text.
        /// </summary>
        public static void FailedToGetInterfaceError(string interfaceName)
        {
            ShowError(string.Format(FailedToGetInterfaceErrorText, interfaceName));
        }

        public static void PinIsNotInNetError(string pinName)
        {
            ShowError(string.Format(PinIsNotInNetErrorText, pinName));
        }

        public static void ExternalNetNameIsNotDefinedInPinError(string pinName)
        {
            ShowError(string.Format(ExternalNetNameIsNotDefinedInPinErrorText, pinName));
        }

        public static void ExternalNetNameIsTheSameAsTheAdNetNameError(string netName)
        {
            ShowError(string.Format(ExternalNetNameIsTheSameAsTheAdNetNameErrorText, netName));
        }

        /// <summary>
        /// Shown by SetDataFile when the schematic document path has no directory part.
        /// </summary>
        public static void SchDocumentMustBePreviouslySavedError()
        {
            ShowError(SchDocumentMustBePreviouslySavedErrorText);
        }

        public static void FailedToCreateObjectError(string objectType)
        {
            ShowError(string.Format(FailedToCreateObjectErrorText, objectType));
        }

        /// <summary>
        /// One of the two information messages here; the file name is shown in double quotes.
        /// </summary>
        public static void PinsWereExportedToInfo(string fileName)
        {
            ShowInfo(string.Format(PinsWereExportedToInfoText, fileName));
        }
    }
}
