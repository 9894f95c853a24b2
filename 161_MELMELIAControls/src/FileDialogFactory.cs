/*
 * Builds Windows Forms open and save dialogs for a fixed set of dialog types and remembers which
 * folder each type was last used in. A private table maps each FileDialogType to a FileType that
 * holds its filters, an optional group and its last folder. GetOpenDialog and GetSaveDialog look
 * up that entry, choose a starting folder through InitialiseDirectory, and build the filter string
 * from the entry's Filter values. Each dialog's FileOk handler writes the chosen folder back to
 * the entry and, for grouped types, to the shared group table. Project save dialogs add the
 * project extension and call CheckForExistingProjectFiles, which can cancel the save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls.MsgBox;
using MELMELIA.IO;

namespace MELMELIA.Controls
{
    /// <remarks>
    /// Will remember same location for similar file types. 
    /// </remarks>
    [Lifetime(Lifetime.Singleton)]
    public class FileDialogFactory : IFileDialogFactory
    {
        /// <summary>
        /// Passed to CheckedMessageBox.Show in both confirmation prompts of
        /// CheckForExistingProjectFiles; the public constructor supplies a
        /// NullMessageBoxCheckStateProvider.
        /// </summary>
        private readonly IMessageBoxCheckStateProvider m_messageBoxCheckStateProvider;
        /// <summary>
        /// Used as the whole filter string by both project save dialogs. It is written out directly
        /// rather than built through Filter, so it is never pluralised.
        /// </summary>
        private const string DefaultMelmeliaProjectFilter = "MELMELIA project files (*.xjd)|*.xjd";

        /// <summary>
        /// Constructor
        /// </summary>
        public FileDialogFactory()
            : this(new NullMessageBoxCheckStateProvider())
        {
        }

        /// <summary>
        /// Protected constructor 
        /// </summary>
        protected FileDialogFactory(IMessageBoxCheckStateProvider messageBoxCheckStateProvider)
        {
            m_messageBoxCheckStateProvider = messageBoxCheckStateProvider;
        }

        /// <summary>
        /// One entry per supported dialog type; looking up a type missing here throws
        /// KeyNotFoundException in GetOpenDialog and GetSaveDialog. The first bool is
        /// InProjectScope, and only entries with true lose their folder in ClearLocations. A group
        /// shares its folder with the other types in that group. The first extension of the first
        /// filter becomes the dialog's DefaultExt, e.g. ".xjlog" for Log.
        /// </summary>
        private readonly Dictionary<FileDialogType, FileType> m_fileTypes = new Dictionary<FileDialogType, FileType>
            {
                {FileDialogType.AllFiles, new FileType(false, new Filter("All files", ".*"))},
                {FileDialogType.AnalyserProject, new FileType(false, new Filter("XJAnalyser Project file", ".xjap"))},
                {FileDialogType.BsdlLibrary, new FileType(false,
                    new Filter("MELMELIA BSDL Library file", ".bsdllib"),
                    new Filter("Old MELMELIA BSDL library File", ".xjb"))},
                {FileDialogType.CircuitPreamble, new FileType(false, new Filter("XJEase file", MelmeliaFileType.XJEasePreamble))},
                {FileDialogType.DeveloperProject, new FileType(false, new Filter("MELMELIA Project file",".xjd"))},
                {FileDialogType.Log, new FileType(false,
                        new Filter("Log file", ".xjlog", ".txt"),
                        new Filter("Formatted log file", ".xjlog"),
                        new Filter("Plain text log file", ".txt"))},
                {FileDialogType.ODB, new FileType(false, new Filter("ODB file", ".zip", "tgz", "tar", "tar.gz"))},
                {FileDialogType.Recording, new FileType(false, new Filter("Recording file", ".log"))},
                {FileDialogType.RunnerProjectOld, new FileType(false, new Filter("Old XJRunner Project file", ".xjrp"))},
                {FileDialogType.UserDb, new FileType(false,
                    new Filter("User Database file", ".users"),
                    new Filter("Old User database file", ".mdb"))},
                {FileDialogType.UserLibraryProject, new FileType(false, new Filter("User XJEase Library Project file", ".libraryproj"))},
                {FileDialogType.XJPackProject, new FileType(false, new Filter("XJPack file", ".xjp"))},
                {FileDialogType.MelmeliaProject, new FileType(false, new Filter("MELMELIA Project file", MelmeliaFileType.MelmeliaProject))},
                {FileDialogType.XJEaseLibrary, new FileType(false, new Filter("MELMELIA XJEase Library file", ".xjeaselib"))},

                {FileDialogType.Board, new FileType(true, new Filter("XJE file", MelmeliaFileType.XJE))},
                {FileDialogType.Bom, new FileType(true, FileDialogGroup.BoardData, new Filter("BOM file", MelmeliaFileType.Bom))},
                {FileDialogType.BSDL, new FileType(true, FileDialogGroup.BoardData, new Filter("BSDL file", MelmeliaFileType.Bsdl))},
                {FileDialogType.BST, new FileType(true, FileDialogGroup.BoardData, new Filter("Takaya testpoint file", ".bst", ".bstx"))},
                {FileDialogType.CSV, new FileType(true, new Filter("Comma Separated Values file", ".csv"))},
                {FileDialogType.CircuitInclude, new FileType(true, FileDialogGroup.XJEase, new Filter("XJDeveloper Additional Code file", MelmeliaFileType.XJEaseInclude))},
                {FileDialogType.Device, new FileType(true, FileDialogGroup.XJEase, new Filter("XJE file", MelmeliaFileType.ICT))},
                {FileDialogType.DFTAnalysisResults, new FileType(true, FileDialogGroup.Output, new Filter("Comma Separated Values file", ".csv"), new Filter("Tab Separated Values file", ".tsv"), new Filter("Text document", ".txt"))},
                {FileDialogType.ExportedTestOutput, new FileType(true, FileDialogGroup.Output, new Filter("Log file", ".xjlog"))},
                {FileDialogType.HTML, new FileType(true, FileDialogGroup.Output, new Filter("HTML document", ".htm"))},
                {FileDialogType.Image, new FileType(true, FileDialogGroup.Output, new Filter("All image files", MelmeliaFileType.ImageFile), new Filter("Bitmap", "bmp"), new Filter("EMF", ".emf"), new Filter("GIF", ".gif"), new Filter("JPEG", ".jpg", ".jpeg"), new Filter("PNG", ".png"), new Filter("TIFF", ".tif", ".tiff"))},
                {FileDialogType.Ini, new FileType(true, new Filter("Ini file", ".ini"))},
                {FileDialogType.LDD, new FileType(true, FileDialogGroup.XJEase, new Filter("LDD file", MelmeliaFileType.LDD))},
                {FileDialogType.Maintenance, new FileType(false, new Filter("Maintenance File", "*.mlic"))},
                {FileDialogType.MCD, new FileType(true, new Filter("Multicore device definition file", MelmeliaFileType.Mcd))},
                {FileDialogType.Module, new FileType(true, FileDialogGroup.XJEase, new Filter("XJEase Code file", MelmeliaFileType.Code))},
                {FileDialogType.NetList, new FileType(true, FileDialogGroup.BoardData, new Filter("Netlist file", MelmeliaFileType.NetList))},
                {FileDialogType.PDD, new FileType(true, FileDialogGroup.XJEase, new Filter("PDD file", MelmeliaFileType.XJEaseTest))},
                {FileDialogType.PDF, new FileType(true, FileDialogGroup.BoardData, new Filter("PDF file", MelmeliaFileType.Pdf))},
                {FileDialogType.Pinmap, new FileType(true, new Filter("MELMELIA Pin Mapping file", MelmeliaFileType.Pinmap))},
                {FileDialogType.SvfStapl, new FileType(true, new Filter("SVF or STAPL/Jam Files", ".stapl", ".svf", ".jam", ".spl", ".stp"))},
                {FileDialogType.TextFile, new FileType(true, new Filter("Text file", ".txt"))},
                {FileDialogType.Waveform, new FileType(true, FileDialogGroup.Output, new Filter("Value change dump file", ".vcd"))},
                {FileDialogType.XJEaseCode, new FileType(true, FileDialogGroup.XJEase, new Filter("XJEase Code file", ".xje", ".xjmodule"))},
                {FileDialogType.XJPack, new FileType(true, FileDialogGroup.Output, new Filter("XJPack file", ".xjp"))},
                {FileDialogType.Xml, new FileType(true, new Filter("XML document", ".xml"))},
                {FileDialogType.Zip, new FileType(true, FileDialogGroup.Output, new Filter("Zip file", ".zip"))}
            };

        /// <summary>
        /// As there are groups of FileDialogType with basically the same usage, eg circuit file which can include
        /// ict, jtag, spi, mixed signal, etc, file dialogs should remember the last folder.
        /// This holds the last folder used for each group, or null if not yet used.
        /// </summary>
        /// <remarks>
        /// This does not depend on the actual value of FileDialogType, for the simple reason that
        /// that value gets serialized and we'd need to make sure that they don't get changed.
        /// </remarks>
        private readonly Dictionary<FileDialogGroup, string> m_fileTypeGroups = new Dictionary<FileDialogGroup, string>
            {
                {FileDialogGroup.BoardData, null},
                {FileDialogGroup.Output, null},
                {FileDialogGroup.XJEase, null}
            };

        /// <summary>
        /// Default directory to use for dialogs
        /// </summary>
        private string m_defaultDirectory = "";

        /// <summary>
        /// Sets the last fallback folder used by InitialiseDirectory. Entries that already have a
        /// LastLocation keep it.
        /// </summary>
        protected void SetDefaultDirectory(string directory)
        {
            m_defaultDirectory = directory;
        }

        /// <summary>
        /// Resets the default folder to empty, every group folder to null and the folder of each
        /// in-project-scope entry. Entries built with false keep their folders.
        /// </summary>
        public void ClearLocations()
        {
            m_defaultDirectory = "";
            // Copies the keys first so the dictionary is not being enumerated while its values are
            // assigned.
            var groups = new List<FileDialogGroup>(m_fileTypeGroups.Keys);
            foreach (var key in groups)
            {
                m_fileTypeGroups[key] = null;
            }

            // Entries cleared here fall back, on their next dialog, to a group folder or to the
            // now empty default directory.
            foreach (var fileTypeObj in m_fileTypes.Values)
            {
                if (fileTypeObj.InProjectScope)
                {
                    fileTypeObj.LastLocation = null;
                }
            }
        }

        /// <summary>
        /// Builds the "Save Project As" dialog. It sets no initial directory and does not use the
        /// remembered-folder table.
        /// </summary>
        public SaveFileDialog GetSaveMelmeliaProjectAsDialog()
        {
            var fileDialog = new SaveFileDialog
                             {
                                 Title = "Save Project As",
                                 RestoreDirectory = true,
                                 AddExtension = true,
                                 CheckPathExists = true,
                                 OverwritePrompt = true,
                                 DefaultExt = "xjd",
                                 DereferenceLinks = true,
                                 SupportMultiDottedExtensions = true,
                                 Filter = DefaultMelmeliaProjectFilter
                             };

            // The extension is added before the check so CheckForExistingProjectFiles compares the
            // final .xjd name. Setting e.Cancel to true keeps the dialog open for another choice.
            fileDialog.FileOk += (s, e) =>
                                 {
                                     EnforceCorrectExtension(fileDialog);
                                     e.Cancel = CheckForExistingProjectFiles(fileDialog.FileName, "Save As");
                                 };
            return fileDialog;
        }

        /// <summary>
        /// Builds an open dialog for one dialog type, starting in that type's remembered folder.
        /// The folder is updated only when the user confirms a file.
        /// </summary>
        public OpenFileDialog GetOpenDialog(string title, FileDialogType fileDialogType, string? initialDirectory = null, 
            string? initialFilename = null, bool multiSelect = false, bool allFilesFilter = false)
        {
            var fileTypeObj = m_fileTypes[fileDialogType];
            // This must run before the dialog is built, because InitialDirectory is read from
            // LastLocation in the initializer below.
            InitialiseDirectory(fileDialogType, initialDirectory, fileTypeObj);

            // Plural descriptions are used here. For Log, for example, the first entry is "Log
            // files (*.xjlog;*.txt)".
            string filter = fileTypeObj.GetFilter(fileDialogType, allFilesFilter, pluralise: true);

            // FilterIndex 1 preselects the type's first filter, and CheckFileExists rejects names
            // that do not exist.
            var fileDialog = new OpenFileDialog
            {
                Title = title,
                RestoreDirectory = true,
                InitialDirectory = fileTypeObj.LastLocation,
                FileName = initialFilename, 
                AddExtension = true,
                CheckPathExists = true,
                CheckFileExists = true,
                DefaultExt = fileTypeObj.Extensions.FirstOrDefault(),
                DereferenceLinks = true,
                SupportMultiDottedExtensions = true,
                Filter = filter,
                FilterIndex = 1,
                Multiselect = multiSelect,
            };

            // Runs only when the user confirms. With Multiselect, FileName is the first selected
            // file, so its folder is the one remembered for both the type and its group.
            fileDialog.FileOk += (s, e) =>
                                 {
                                     fileTypeObj.LastLocation = Path.GetDirectoryName(fileDialog.FileName);
                                     if (fileTypeObj.Group != FileDialogGroup.None)
                                     {
                                         m_fileTypeGroups[fileTypeObj.Group] = Path.GetDirectoryName(fileDialog.FileName);
                                     }
                                 };
            return fileDialog;
        }

        /// <summary>
        /// Unpacks DefaultSaveLocation into the folder and file name arguments of the main
        /// overload.
        /// </summary>
        public SaveFileDialog GetSaveDialog(string title, FileDialogType fileType, DefaultSaveLocation defaultLocation, 
            bool overwritePrompt = true, bool allFilesFilter = false, bool enforceExtension = false)
        {
            return GetSaveDialog(title, fileType, defaultLocation.InitialDirectory, defaultLocation.SuggestedFilename, 
                overwritePrompt, allFilesFilter, enforceExtension);
        }


        /// <summary>
        /// Builds a save dialog for one dialog type. The folder handling and filter building match
        /// GetOpenDialog, but descriptions are singular and the file need not exist.
        /// </summary>
        public SaveFileDialog GetSaveDialog(string title, FileDialogType fileDialogType, string? initialDirectory = null,
            string? suggestedFileName = "", bool overwritePrompt = true, bool allFilesFilter = false, bool enforceExtension = false)
        {
            var fileTypeObj = m_fileTypes[fileDialogType];
            InitialiseDirectory(fileDialogType, initialDirectory, fileTypeObj);

            // Singular descriptions are used here, e.g. "Log file (*.xjlog;*.txt)".
            string filter = fileTypeObj.GetFilter(fileDialogType, allFilesFilter, pluralise: false);

            // A null suggestion becomes an empty name, so the dialog opens with a blank file name.
            if (suggestedFileName == null)
            {
                suggestedFileName = "";
            }

            var fileDialog = new SaveFileDialog
            {
                Title = title,
                RestoreDirectory = true,
                InitialDirectory = fileTypeObj.LastLocation,
                AddExtension = true,
                CheckPathExists = true,
                CheckFileExists = false,
                OverwritePrompt = overwritePrompt,
                DefaultExt = fileTypeObj.Extensions.FirstOrDefault(),
                DereferenceLinks = true,
                SupportMultiDottedExtensions = true,
                Filter = filter,
                FilterIndex = 1,
                FileName = suggestedFileName
            };

            // When enforceExtension is set, the default extension is added before the folder is
            // read. The folder is then recorded for the type and, if it has one, its group.
            fileDialog.FileOk += (s, e) =>
                             {
                                 if (enforceExtension)
                                 {
                                     EnforceCorrectExtension(fileDialog);
                                 }

                                 fileTypeObj.LastLocation = Path.GetDirectoryName(fileDialog.FileName);

                                 if (fileTypeObj.Group != FileDialogGroup.None)
                                 {
                                     m_fileTypeGroups[fileTypeObj.Group] = Path.GetDirectoryName(fileDialog.FileName);
                                 }
                             };
            return fileDialog;
        }

        /// <summary>
        /// Unpacks DefaultSaveLocation; note that the wrapped overload takes the file name before
        /// the directory.
        /// </summary>
        public SaveFileDialog GetSaveProjectDialog(string title, DefaultSaveLocation defaultLocation)
        {
            return GetSaveProjectDialog(title, defaultLocation.SuggestedFilename, defaultLocation.InitialDirectory);
        }

        /// <summary>
        /// Builds a project save dialog that does not use the remembered-folder table; only
        /// non-null arguments override the dialog's own defaults.
        /// </summary>
        public SaveFileDialog GetSaveProjectDialog(string title, string? suggestedFileName, string? initialDirectory = null)
        {
            var fileDialog = new SaveFileDialog
                             {
                                 Title = title,
                                 RestoreDirectory = true,
                                 AddExtension = true,
                                 CheckPathExists = true,
                                 OverwritePrompt = true,
                                 DefaultExt = "xjd",
                                 DereferenceLinks = true,
                                 SupportMultiDottedExtensions = true,
                                 Filter = DefaultMelmeliaProjectFilter,
                             };

            if (initialDirectory != null)
            {
                fileDialog.InitialDirectory = initialDirectory;
            }

            if (suggestedFileName != null)
            {
                fileDialog.FileName = suggestedFileName;
            }
            // Same sequence as the Save As dialog, with "Save" as the caption passed to any error
            // message.
            fileDialog.FileOk += (s, e) =>
                                     {
                                         EnforceCorrectExtension(fileDialog);
                                         e.Cancel = CheckForExistingProjectFiles(fileDialog.FileName, "Save");
                                     };

            return fileDialog;
        }

        /// <summary>
        /// Returns true to cancel the save and false to let it go ahead. It first looks for other
        /// .xjd files in the target folder, then for an .xje file with the same base name, and asks
        /// the user to confirm each case.
        /// </summary>
        public bool CheckForExistingProjectFiles(string filename, string operationDescription)
        {
            FileInfo? fInfo = null;
            var existProjFiles = new List<string>();
            try
            {
                // An IOException raised while reading the folder is caught below, shown to the
                // user, and treated as no conflict.
                MELMELIA.IO.IoHelpers.WrapIoExceptions(() =>
                {
                    fInfo = new FileInfo(filename);
                    existProjFiles.AddRange(fInfo.Directory.SearchByExtensions(".xjd").Select(file => file.Name));
                });
            }
            catch (IOException ioe)
            {
                DialogBoxHelper.Show(() => MessageBox.Show("Error occurred checking for existing project files:\n" + ioe.Message,
                        operationDescription, MessageBoxButtons.OK, MessageBoxIcon.Error));
                // Returning false here lets the save continue even though the folder could not be
                // checked.
                return false;
            }

            // Only the first .xjd file found is compared. If it has the chosen name, e.g.
            // "Board.xjd" when saving "C:\p\Board.xjd", the method returns at once and skips the
            // .xje check.
            if (existProjFiles.Count > 0)
            {
                if (PathUtils.PathsEqual(fInfo.Name, existProjFiles[0]))
                {
                    // Not changing project file, so allow overwrite
                    return false;
                }

                // Shown when the folder already holds a project file with a different name. Any
                // result other than Cancel goes on to the .xje check.
                var result = DialogBoxHelper.Show(() => CheckedMessageBox.Show(
                    "A project file already exists in this directory. It is recommended that each Project be stored in a"
                    + " separate directory.\nPress \"OK\" to save the project in this directory.",
                    "Multiple Projects", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, m_messageBoxCheckStateProvider));

                if (result == DialogResult.Cancel)
                {
                    return true;
                }
            }
            // Second scan of the same folder, used to detect an .xje file that the new project
            // would overwrite.
            bool overwriteFile = false;
            var existingXJEFiles = new List<string>();
            try
            {
                MELMELIA.IO.IoHelpers.WrapIoExceptions(() =>
                {
                    existingXJEFiles.AddRange(fInfo.Directory.SearchByExtensions(".xje").Select(f => f.Name));
                });
            }
            catch (IOException ioe)
            {
                DialogBoxHelper.Show(() => MessageBox.Show("Error occurred checking for existing project files:\n" + ioe.Message,
                        operationDescription, MessageBoxButtons.OK, MessageBoxIcon.Error));
                // As in the first scan, a read error is reported and the save is allowed.
                return false;
            }
            foreach (string projName in existingXJEFiles)
            {
                // Matches when the .xje and .xjd names differ only in extension, e.g. "Board.xje"
                // and "Board.xjd" both reduce to "Board". The comparison ignores case, and only
                // the trailing extension is removed.
                if (string.Equals(Path.GetFileNameWithoutExtension(projName),
                        Path.GetFileNameWithoutExtension(fInfo.Name), StringComparison.OrdinalIgnoreCase))
                {
                    overwriteFile = true;
                    break;
                }
            }

            if (overwriteFile)
            {
                // The message derives the .xje path by text replacement, e.g. "C:\p\Board.xjd" is
                // shown as "C:\p\Board.xje".
                var result = DialogBoxHelper.Show(() => CheckedMessageBox.Show(
                    $"Warning : Creating this project will overwrite existing file {filename.Replace(".xjd", ".xje")}\nPress \"OK\" to create new project and overwrite this file",
                    "New Project", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, m_messageBoxCheckStateProvider));
                if (result == DialogResult.Cancel)
                {
                    return true;
                }
            }

            // No conflict was found or the user confirmed every prompt, so the dialog may close.
            return false;
        }

        /// <summary>
        /// Force chosen filename to have the correct extension.
        /// </summary>
        private static void EnforceCorrectExtension(SaveFileDialog fileDialog)
        {
            // Appends the default extension if the chosen filename doesn't already have it
            if (!string.IsNullOrEmpty(fileDialog.DefaultExt))
            {
                // Example: DefaultExt "xjd" and FileName "C:\p\Board" give "C:\p\Board.xjd". A
                // name that already ends in .xjd is left unchanged.
                string extension = "." + fileDialog.DefaultExt;
                if (!PathUtils.HasExtension(fileDialog.FileName, extension))
                {
                    fileDialog.FileName = fileDialog.FileName + extension;
                }
            }
        }

        /// <summary>
        /// Decides the initial directory this dialog should show based on options
        /// </summary>
        /// <param name="fileDialogType"></param>
        /// <param name="initialDirectory"></param>
        /// <param name="fileTypeObj"></param>
        private void InitialiseDirectory(FileDialogType fileDialogType, string? initialDirectory, FileType fileTypeObj)
        {
            // An explicit folder always wins. It is stored as the type's LastLocation, so later
            // dialogs of this type also start there, even if this one is cancelled.
            if (!string.IsNullOrEmpty(initialDirectory))
            {
                fileTypeObj.LastLocation = initialDirectory;
                return;
            }

            // AllFiles ignores its own remembered folder. Because it has no group, it always
            // starts in the default directory unless a folder is passed in.
            if ((string.IsNullOrEmpty(fileTypeObj.LastLocation) || fileDialogType == FileDialogType.AllFiles))
            {
                if (fileTypeObj.Group != FileDialogGroup.None)
                {
                    // Try to use group location first
                    string? groupLoc = m_fileTypeGroups[fileTypeObj.Group];
                    // Example: Bom has no folder yet, and an earlier Netlist dialog stored
                    // "C:\boards" for BoardData, so Bom starts in "C:\boards". A group never used
                    // yet falls through to the default directory.
                    if (groupLoc != null)
                    {
                        fileTypeObj.LastLocation = groupLoc;
                        return;
                    }
                }
                fileTypeObj.LastLocation = m_defaultDirectory;
            }
        }

        /// <summary>
        /// An immutable format independent String, Extension(s) tuple that can be used to populate an Open/Save dialog
        /// </summary>
        /// <remarks>
        /// Extensions and Description should be non empty.
        /// Extensions is a list of "." + extension names.
        /// </remarks>
        private struct Filter
        {
            /// <summary>
            /// Text shown in the dialog's filter list; GetFilter may add an "s".
            /// </summary>
            public string Description { get; }
            /// <summary>
            /// Each element is prefixed with "*" to form a wildcard pattern.
            /// </summary>
            public IEnumerable<string> Extensions { get; }

            public Filter(string description, MelmeliaFileType fileType)
                : this(description, fileType.GetFileExtensions())
            { }

            /// <summary>
            /// Chains to the parameterless constructor so the struct's fields are initialised
            /// before the properties are assigned.
            /// </summary>
            public Filter(string description, params string[] extensions) : this()
            {
                Description = description;
                Extensions = extensions;
            }

            /// <summary>
            /// Example: "Log file" with ".xjlog" and ".txt" and pluralise true returns "Log files
            /// (*.xjlog;*.txt)|*.xjlog;*.txt", giving the label and pattern pair that the dialog
            /// Filter property expects.
            /// </summary>
            public string GetFilter(bool pluralise)
            {
                // Without extensions, the pattern would be empty and the entry could match
                // nothing.
                Trace.Assert(Extensions.Any());

                string extensionString = Extensions
                    .Select(x => "*" + x).StringJoin(";");

                string desc = Description;
                // With no space, LastIndexOf gives -1, so the whole description is the last word,
                // e.g. "Bitmap".
                string lastWord = desc.Substring(desc.LastIndexOf(' ') + 1);

                if (pluralise)
                {
                    // Only a last word of "file" or "document" gets an "s", e.g. "HTML documents";
                    // "All image files" and "Bitmap" are left as they are.
                    if (lastWord.Equals("file", StringComparison.InvariantCultureIgnoreCase) ||
                        lastWord.Equals("document", StringComparison.InvariantCultureIgnoreCase))
                    {
                        desc += "s";
                    }
                }
                return desc + " (" + extensionString + ")|" + extensionString;
            }
        }

        /// <summary>
        /// Holds one dialog type's filters, its group and its remembered folder. Instances live in
        /// the factory's table, so LastLocation persists between dialogs.
        /// </summary>
        private class FileType
        {
            private readonly IEnumerable<Filter> m_filters;

            /// <summary>
            /// True marks folders that ClearLocations resets.
            /// </summary>
            public bool InProjectScope { get; }
            /// <summary>
            /// None means the type shares its folder with no other type.
            /// </summary>
            public FileDialogGroup Group { get; }

            /// <remarks>
            /// Written when the corresponding dialog is closed.
            /// </remarks>
            public string? LastLocation { get; set; }


            /// <summary>
            /// All filters' extensions, flattened in declaration order; the first becomes the
            /// dialog's DefaultExt.
            /// </summary>
            public IEnumerable<string> Extensions
            {
                get { return m_filters.SelectMany(f => f.Extensions); }
            }

            public FileType(bool inProjectScope, params Filter[] filters)
                : this(inProjectScope, FileDialogGroup.None, filters)
            {
            }

            public FileType(bool inProjectScope, FileDialogGroup group, params Filter[] filters)
            {
                InProjectScope = inProjectScope;
                Group = group;
                m_filters = filters;
            }

            /// <summary>
            /// Each filter becomes its own selectable entry, e.g. UserDb gives "User Database file
            /// (*.users)|*.users|Old User database file (*.mdb)|*.mdb".
            /// </summary>
            public string GetFilter(FileDialogType fileType, bool allowSelectAllFiles, bool pluralise)
            {
                var filter = m_filters.Select(x => x.GetFilter(pluralise)).StringJoin("|");

                // AllFiles is skipped because its own filter already yields "All files (*.*)|*.*",
                // which would otherwise appear twice.
                if (allowSelectAllFiles && fileType != FileDialogType.AllFiles)
                {
                    filter += "|All files (*.*)|*.*";
                }
                return filter;
            }
        }
    }
}
