/*
 * Defines the vocabulary of the version-control command parameter strings: the key names, the
 * special action and compare-mode values, and the OperationTarget kinds. ParameterParser reads an
 * Action value, puts CommandPrefix in front of it and parses it into a TVcsCommand. It parses the
 * ObjectKind value into OperationTarget to decide where the files to act on come from.
 */
using System;

namespace Melnotro.VersionControl.Commands
{
	/// <summary>
	/// Parsed by name, ignoring case, from the ObjectKind parameter. Enum.TryParse also accepts
	/// numbers, so "4" gives Document, while an undefined number such as "9" parses but hits the
	/// parser's default case and fails. Unspecified is the fallback when the key is missing.
	/// </summary>
	public enum OperationTarget
	{
		Unspecified = 0,
		Project = 1,
		FocusedProject = 2,
		FocusedDocument = 3,
		Document = 4,
		PanelDocument = 5,
		Folder = 6
	}
    
    public static class CommandsDefinitions
    {
        public const String VersionControl = "VersionControl";
        public const String CheckOut = "CheckOut";
        public const String Open = "Open";
        public const String Delete = "Delete";
        public const String Rename = "Rename";
        public const String Copy = "Copy";
        public const String Paste = "Paste";
        public const String DeleteFolder = "DeleteFolder";
        public const String RenameFolder = "RenameFolder";
        public const String CompareHistory = "CompareHistory";
        public const String ShowExplorer = "ShowExplorer";
        public const String ShowHistory = "ShowHistory";
        public const String Refresh = "Refresh";
        public const String NewFolder = "NewFolder";
        public const String LocalRevert = "LocalRevert";
        public const String ShowAutobackups = "ShowAutobackups";
        public const String ToggleExplorerView = "ToggleExplorerView";
        public const String LabelVersion = "LabelVersion";
        public const String DeleteVersion = "DeleteVersion";
        public const String OpenVersion = "OpenVersion";
        public const String CompareRevisions = "CompareRevisions";
        public const String OpenRevision = "OpenRevision";
        public const String DeleteHistory = "DeleteHistory";
        public const String HideNotInProject = "HideNotInProject";
        public const String CompareFiles = "CompareFiles";
        public const String RevertToRevisionUrl = "RevertToRevision_URL";

        /// <summary>
        /// Checked only when the Action value did not parse into a command.
        /// </summary>
        public static class Actions
        {
            public const String CheckoutSVNDBLIBWorkingFolders = "CheckoutSVNDBLIBWorkingFolders";
        }

		/// <summary>
		/// Compared, ignoring case, with the Mode value, and only for the cmdCompareHistory
		/// command.
		/// </summary>
		public static class CompareMode
		{
			public const String PCBCopper = "PCBCopper";
		}

        public static class Parameters
        {
            public const String ObjectKind = "ObjectKind";
            public const String Action = "Action";
            public const String Mode = "Mode";
            public const String DocumentPath = "DocumentPath";
            /// <summary>
            /// Put in front of the Action value before it is parsed, so "Action=CompareHistory"
            /// becomes "cmdCompareHistory" and then TVcsCommand.cmdCompareHistory.
            /// </summary>
            public const String CommandPrefix = "cmd";
        }
    }
}
