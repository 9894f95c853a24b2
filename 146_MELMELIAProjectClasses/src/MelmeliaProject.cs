/*
 * Holds the settings of a project file and maps them to and from XML through serializer
 * attributes, starting from the "ProjectFile" root element. Unused device files are kept twice:
 * once as loaded DeviceFile objects, and once as key entries that get saved. Unused PDD files are
 * kept by key only. Add and remove calls on these collections raise the UnusedFileAdded and
 * UnusedFileRemoved events. The static Read overloads and ReadFromPackFile all deserialize through
 * ReadCore, which then fixes up the loaded object. Write and SilentSave serialize through
 * WriteCore. JTAG chain names are served through IJtagChainNameCollection, with a default name for
 * any chain that has none stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.ConnectionTest;
using MELMELIA.IO;
using MELMELIA.ProjectClasses.Developer;
using MELMELIA.Serialization;

namespace MELMELIA.ProjectClasses
{
    [XmlRoot("ProjectFile")]
    public class MelmeliaProject : FutureProofSerializationBase, ICanSerialize, IJtagChainNameCollection, IProjectFile
    {
        /// <summary>
        /// Fixed to the running version when the object is built; the Version setter discards
        /// whatever the file held, so a saved file always carries the current version.
        /// </summary>
        private readonly string m_version = MelmeliaVersion.CurrentString;
        private RunnerProjectInfo m_runnerInfo = new RunnerProjectInfo();
        /// <summary>
        /// Not serialized, because the serializer only handles public members; only the matching
        /// UnusedDeviceFilesInfo keys reach the file.
        /// </summary>
        private readonly FilenameKeyCollection<DeviceFile> m_unusedDeviceFiles = new FilenameKeyCollection<DeviceFile>();

        #region [Public Members]

        /// <summary>
        /// Set by the path constructor or by ReadCore, where it becomes a full path; SilentSave
        /// needs it and ToString returns it.
        /// </summary>
        [XmlIgnore]
        public string ProjectPath { get; private set; }

        [XmlAttribute("Preamble"), DefaultValue("")]
        public string PreamblePath { get; set; } = "";

        [DefaultValue("")]
        public string ProjectNotes { get; set; } = "";

        [DefaultValue("")]
        public string BSDLLibraryPath { get; set; } = "";

        [XmlAttribute]
        public string Version
        {
            // we are ignoring the value in the project file, because it's identical at the moment
            // keep it around for later when they are different
            get { return m_version; }
            // The empty setter lets the serializer treat Version as a read/write attribute while
            // the loaded value is dropped.
            set { }
        }

        [XmlAttribute]
        public string AppName { get; set; }

        [XmlIgnore]
        public ReadOnlyStringKeyCollection<DeviceFile> UnusedDeviceFiles => m_unusedDeviceFiles.AsReadOnly();

        [XmlElement("Warnings")]
        public WarningsInfo Warnings { get; set; } = new WarningsInfo();

        /// <summary>
        /// Saved key list kept alongside m_unusedDeviceFiles; entries may already exist from a
        /// loaded file before any DeviceFile object is added.
        /// </summary>
        [XmlArray("DeviceFiles")]
        public CaselessStringKeyCollection<ExtraDeviceFileInfo> UnusedDeviceFilesInfo { get; set; } = new CaselessStringKeyCollection<ExtraDeviceFileInfo>();

        [XmlArray("PddFiles")]
        public CaselessStringKeyCollection<ExtraPddInfo> UnusedPddFiles { get; set; } = new CaselessStringKeyCollection<ExtraPddInfo>();

        [XmlElement("Connections")]
        public SerializableList<ExtraConnectionInfo> Connections { get; set; } = new SerializableList<ExtraConnectionInfo>();

        [DefaultValue("")]
        public string LastPackFile { get; set; } = "";

        /// <summary>
        /// Get-only lists still load, because the serializer fills an existing collection by
        /// calling Add.
        /// </summary>
        [XmlArray("RejectedPackFiles")]
        public List<string> RejectedPackFiles { get; } = new List<string>();

        [XmlArray("AdditionalPackFiles")]
        public List<string> AdditionalPackFiles { get; } = new List<string>();

        [XmlElement("EmbedLayoutViewerInPackFile")]
        public bool EmbedLayoutViewerInPackFile { get; set; } = true;

        [XmlElement("IncludeSchematicFilesInPackFile")]
        public bool IncludeSchematicFilesInPackFile { get; set; } = true;

        [XmlElement("PackFile")]
        public PackFileInfo PackFile { get; set; } = new PackFileInfo();

        [XmlArray("AdditionalZipFiles")]
        public List<string> AdditionalZipFiles { get; } = new List<string>();

        [XmlArray("RejectedZipFiles")]
        public List<string> RejectedZipFiles { get; } = new List<string>();

        [XmlArray("AdditionalSaveAsFiles")]
        public List<string> AdditionalSaveAsFiles { get; } = new List<string>();

        [XmlArray("RejectedSaveAsFiles")]
        public List<string> RejectedSaveAsFiles { get; } = new List<string>();

        [DefaultValue(true)]
        public bool TestSummaryReportAllBoards { get; set; } = true;

        [XmlArray("TestSummaryReportBoards")]
        public List<string> TestSummaryReportBoards { get; } = new List<string>();

        [DefaultValue(true)]
        public bool DeviceConnectionDefault { get; set; } = true;

        public SerializableList<SavedMsgBoxSetting> MessageBoxSettings { get; set; } = new SerializableList<SavedMsgBoxSetting>();

        /// <summary>
        /// Raw verbosity kept as a plain int so it serializes; ConnTestOutputLevel merges it with
        /// the two flags below.
        /// </summary>
        [XmlElement("ConnTestDefaultDebugValue"), DefaultValue(0), EditorBrowsable(EditorBrowsableState.Never)]
        public int _ConnTestVerbosity { get; set; }

        [XmlElement("ConnTestSuppressProgressMessages"), DefaultValue(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool _ConnTestSuppressProgressMessages { get; set; }

        [XmlElement("ConnTestReduceTestFixtureData"), DefaultValue(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool _ConnTestReduceTestFixtureData { get; set; }

        [XmlElement("ConnectionTestDebugSettings")]
        public DebugSettingsInfo DebugSettingsInfo { get; set; } = new DebugSettingsInfo();

        [XmlElement("DisplayTestCoverageFromTests"), DefaultValue(false)]
        public bool DisplayTestCoverageFromEnabledTests { get; set; }

        [XmlElement("AllowUseDevices"), DefaultValue(false)]
        public bool AllowUseDevices { get; set; }

        /// <summary>
        /// The get casts the stored verbosity to the enum and ORs in Silent and
        /// ReduceTestFixtureData from the two bools. The set splits a value back into the
        /// Verbosity() part and the two flag tests, so the three stored fields round-trip through
        /// this one property.
        /// </summary>
        [XmlIgnore]
        public CTDebugLevel ConnTestOutputLevel
        {
            get
            {
                CTDebugLevel level = (CTDebugLevel)_ConnTestVerbosity;

                if (_ConnTestSuppressProgressMessages)
                    level |= CTDebugLevel.Silent;
                if (_ConnTestReduceTestFixtureData)
                    level |= CTDebugLevel.ReduceTestFixtureData;

                return level;
            }
            set
            {
                _ConnTestVerbosity = (int)value.Verbosity();
                _ConnTestSuppressProgressMessages = (value & CTDebugLevel.Silent) != 0;
                _ConnTestReduceTestFixtureData = (value & CTDebugLevel.ReduceTestFixtureData) != 0;
            }
        }

        [XmlArray("JTAGChainNames")]
        public List<ExtraChainInfo> JTAGChainNames { get; set; } = new List<ExtraChainInfo>();

        [XmlElement("AnalyserInfo")]
        public AnalyserProjectInfo AnalyserInfo { get; set; } = new AnalyserProjectInfo();

        [XmlElement("Revision")]
        public RevisionInfo Revision { get; set; } = new RevisionInfo();

        [DefaultValue(false)]
        public bool IsXJLink2PinMapping { get; set; }

        /// <summary>Dictionary of DeviceStateDb.DeviceUsageString() keys to the method to use when suggesting a replacement device</summary>
        [XmlElement("UnfittedSuggestionOptions")]
        public SerializableDictionary<string, SuggestUnfittedMethod> _UnfittedSuggestionMethods { get; set; } = new SerializableDictionary<string, SuggestUnfittedMethod>();

        /// <summary>
        /// Stored with caseless keys, so board names that differ only in letter case are the same
        /// board for RemoveBoard.
        /// </summary>
        [XmlArray("Boards")]
        [XmlArrayItem("Board", Type = typeof(ExtraBoardInfo))]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public CaselessStringKeyCollection<ExtraBoardInfo> _Boards { get; set; } = new CaselessStringKeyCollection<ExtraBoardInfo>();

        [XmlIgnore]
        public IEnumerable<ExtraBoardInfo> Boards => _Boards;

        /// <summary>
        /// Not saved, and it can be null during deserialization; GetSuggestedFiles checks for this.
        /// </summary>
        [XmlIgnore]
        public Project Preamble { get; set; }

        #endregion


        /// <summary>
        /// Plain delegate fields, not events; AddUnusedDeviceFile hooks whatever they hold at that
        /// moment onto each added file, so they must be set before files are added to reach those
        /// files.
        /// </summary>
        [XmlIgnore]
        public Action<MelmeliaFile> IncludeFileAdded;
        [XmlIgnore]
        public Action<MelmeliaFile> IncludeFileRemoved;

        public event EventHandler<Developer.UnusedFilesChangedEventArgs> UnusedFileAdded;
        public event EventHandler<Developer.UnusedFilesChangedEventArgs> UnusedFileRemoved;


        public MelmeliaProject()
        { }
        public MelmeliaProject(string xjdPath)
            : this()
        {
            ProjectPath = xjdPath;
        }

        /// <summary>
        /// Returns false, doing nothing, when a file with the same project file name is already
        /// held. Otherwise it adds the saved key only if it is missing, stores the object, hooks
        /// the include-file delegates and raises UnusedFileAdded with the file's include files.
        /// </summary>
        public bool AddUnusedDeviceFile(DeviceFile df)
        {
            if (!UnusedDeviceFiles.ContainsKey(df.FileName.ProjectFileName))
            {
                // if the info isn't present then add it.
                ExtraDeviceFileInfo extra = new ExtraDeviceFileInfo(df.FileName.ProjectFileName);
                if (!this.UnusedDeviceFilesInfo.ContainsKey(extra.Key))
                {
                    this.UnusedDeviceFilesInfo.Add(extra);
                }

                this.m_unusedDeviceFiles.Add(df);
                if (this.IncludeFileAdded != null)
                {
                    df.IncludeFileAdded += this.IncludeFileAdded;
                }
                if (this.IncludeFileRemoved != null)
                {
                    df.IncludeFileRemoved += this.IncludeFileRemoved;
                }
                var args = new Developer.UnusedFilesChangedEventArgs(df.FileName, df.IncludeFiles);
                this.UnusedFileAdded?.Invoke(this, args);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only device-type files are matched. Both the object and its saved key are removed, and
        /// the delegates currently held in the fields are detached before UnusedFileRemoved is
        /// raised.
        /// </summary>
        public bool RemoveUnusedDeviceFile(MelmeliaFile file)
        {
            DeviceFile df;
            if (file.Type == MelmeliaFileType.Device && this.m_unusedDeviceFiles.TryGetValue(file.ProjectFileName, out df))
            {
                this.m_unusedDeviceFiles.Remove(df);
                this.UnusedDeviceFilesInfo.RemoveKey(file.ProjectFileName);
                if (this.IncludeFileAdded != null)
                {
                    df.IncludeFileAdded -= this.IncludeFileAdded;
                }
                if (this.IncludeFileRemoved != null)
                {
                    df.IncludeFileRemoved -= this.IncludeFileRemoved;
                }
                var args = new Developer.UnusedFilesChangedEventArgs(df.FileName, df.IncludeFiles);
                this.UnusedFileRemoved?.Invoke(this, args);
                return true;
            }
            return false;
        }

        public void RemoveUnusedDevices()
        {
            // The names are copied first, because RemoveUnusedDeviceFile changes the collection,
            // and changing it inside the foreach would break the enumeration.
            List<MelmeliaFile> unused = new List<MelmeliaFile>();
            foreach (DeviceFile df in this.UnusedDeviceFiles)
            {
                unused.Add(df.FileName);
            }
            for (int i = 0; i < unused.Count; ++i)
            {
                this.RemoveUnusedDeviceFile(unused[i]);
            }
        }

        /// <summary>
        /// A PDD file is recorded only by its project file name; a non-PDD file or a duplicate key
        /// returns false and raises no event.
        /// </summary>
        public bool AddPddFileToUnusedFiles(MelmeliaFile file)
        {
            if (file.Type == MelmeliaFileType.Pdd && !this.UnusedPddFiles.ContainsKey(file.ProjectFileName))
            {
                ExtraPddInfo extra = new ExtraPddInfo(file.ProjectFileName);
                this.UnusedPddFiles.Add(extra);
                this.UnusedFileAdded?.Invoke(this, new Developer.UnusedFilesChangedEventArgs(file));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Non-PDD files are rejected up front; the key lookup itself is handled by
        /// TryToGetUnusedPddKeyToRemove.
        /// </summary>
        public bool RemovePddFileFromUnusedFiles(MelmeliaFile file)
        {
            if (file.Type != MelmeliaFileType.Pdd)
            {
                return false;
            }
            // should always match as the file resolve will return project file by default
            // need to fall back onto file name for newly added pdd which has not been saved
            string keyToRemove;
            if (this.TryToGetUnusedPddKeyToRemove(out keyToRemove, file))
            {
                this.UnusedPddFiles.RemoveKey(keyToRemove);
                this.UnusedFileRemoved?.Invoke(this, new Developer.UnusedFilesChangedEventArgs(file));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Joins the preamble's own suggested files with those of each of its device files, with
        /// duplicates kept; the list is empty when Preamble is null.
        /// </summary>
        public IEnumerable<string> GetSuggestedFiles()
        {
            List<string> suggestedFiles = new List<string>();
            if (this.Preamble != null) // can be null during de-serialisation
            {
                suggestedFiles.AddRange(this.Preamble.SuggestedFiles);
                suggestedFiles.AddRange(this.Preamble.DeviceFiles.SelectMany(df => df.SuggestedFiles));
            }
            return suggestedFiles;
        }


        /// <summary>
        /// Serializer ShouldSerialize hook: the Revision element is written only when it names a
        /// parent project path.
        /// </summary>
        public bool ShouldSerializeRevision()
        {
            return !String.IsNullOrEmpty(this.Revision.ParentProjectPath);
        }


        /// <summary>
        /// Keeps the UnfittedSuggestionOptions element out of the file while the dictionary is
        /// empty.
        /// </summary>
        public bool ShouldSerialize_UnfittedSuggestionMethods()
        {
            return this._UnfittedSuggestionMethods.Count > 0;
        }

        [XmlElement("Runner")]
        public RunnerProjectInfo RunnerInfo
        {
            get { return this.m_runnerInfo; }
            set { this.m_runnerInfo = value; }
        }

        /// <summary>
        /// Commit is only reached after WriteCore returns, so a failed serialization never gets to
        /// commit the file.
        /// </summary>
        public void Write(string filename)
        {
            IoHelpers.WrapIoExceptions(() =>
            {
                using (var stream = new SafeFileWriterStream(filename))
                {
                    WriteCore(stream);
                    stream.Commit();
                }
            });
        }

        /// <summary>
        /// Rewinds the stream to position 0 before writing, so the stream must be seekable; the
        /// stream is left open for the caller.
        /// </summary>
        public void Write(Stream stream)
        {
            IoHelpers.WrapIoExceptions(() =>
            {
                stream.Position = 0;
                WriteCore(stream);
            });
        }

        /// <summary>
        /// Does nothing without a ProjectPath, and swallows only IOException; any other exception
        /// still propagates.
        /// </summary>
        public void SilentSave()
        {
            try
            {
                if (!String.IsNullOrEmpty(this.ProjectPath))
                {
                    Write(this.ProjectPath);
                }
            }
            catch (IOException) { }
        }

        /// <summary>
        /// leaveOpen keeps the caller's stream usable after the writer is disposed, which
        /// Write(filename) needs in order to call Commit. Any IOException is rethrown with a
        /// "Failed to write project file" prefix.
        /// </summary>
        private void WriteCore(Stream stream)
        {            
            try
            {
                using (var writer = new StreamWriter(stream, Encoding.UTF8, bufferSize: 1024, leaveOpen: true))
                {
                    Serialization.Serialize.WriteXml(this, writer, true);
                }
            }
            catch (IOException e)
            {
                throw new IOException("Failed to write project file: " + e.Message, e.InnerException);
            }
        }

        /// <summary>
        /// The IO context is rooted at the project file's folder; FileShare.Read still lets other
        /// readers open the file at the same time.
        /// </summary>
        public static MelmeliaProject Read(string path)
        {
            return IoHelpers.WrapIoExceptions(() =>
            {
                using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    return ReadCore(stream, new BaseIoContext(Path.GetDirectoryName(path)), path);
                }
            });
        }

        /// <summary>
        /// Opens the file through the given context, so the path is resolved by that context rather
        /// than by the local file system.
        /// </summary>
        public static MelmeliaProject Read(RootIoContext ioContext, string path)
        {
            return IoHelpers.WrapIoExceptions(() =>
            {
                using (var stream = ioContext.Open(path, FileMode.Open, FileAccess.Read, OpenOptions.Default))
                { 
                    return ReadCore(stream, ioContext, path);
                }
            });
        }

        internal static MelmeliaProject Read(Stream stream, BaseIoContext projectContext, string filename)
        {
            return IoHelpers.WrapIoExceptions(() => ReadCore(stream, projectContext, filename));
        }

        /// <summary>
        /// Accepts a pack whose first file is .xje, .svf or .stapl; .svf and .stapl packs must also
        /// contain an .xjpm file. If the pack has no .xjd file, an empty project is made and given
        /// the lead file as preamble only for .xje. Otherwise the .xjd is read through the pack
        /// context. For example, a pack listing board.xje then proj.xjd, where proj.xjd has an
        /// empty preamble, gets PreamblePath "board.xje".
        /// </summary>
        public static MelmeliaProject ReadFromPackFile(PackFileIoContext projectIo)
        {
            MelmeliaProject xjdProject;
            var packFile = projectIo.PackFile;
            string leadFile;
            try
            {
                // Listing the pack contents can itself throw IOException, which is reported as a
                // corrupt file.
                leadFile = packFile.Files.FirstOrDefault();
            }
            catch (IOException)
            {
                throw new IOException("File is corrupt.");
            }
            if (leadFile == null)
            {
                throw new IOException("File is invalid or empty.");
            }
            if (!PathUtils.IsPathValid(leadFile))
            {
                throw new IOException("File is corrupt.");
            }
            string leadFileExt = Path.GetExtension(leadFile);
            if (PathUtils.PathsEqual(leadFileExt, ".svf") || PathUtils.PathsEqual(leadFileExt, ".stapl"))
            {
                FindPinmapFile(packFile);
            }
            else if (!PathUtils.PathsEqual(leadFileExt, ".xje"))
            {
                throw new IOException("The first file in the pack file is not an XJE file, an SVF file or a STAPL file.");
            }
            string xjdFile = packFile.Files.FirstOrDefault(f => PathUtils.HasExtension(f, ".xjd"));
            if (xjdFile == null)
            {
                xjdProject = new MelmeliaProject();
                if (PathUtils.PathsEqual(leadFileExt, ".xje"))
                {
                    xjdProject.PreamblePath = leadFile;
                }
            }
            else
            {
                xjdProject = Read(projectIo, xjdFile);
                if (xjdProject.PreamblePath.Length == 0)
                {
                    xjdProject.PreamblePath = leadFile;
                }
            }
            return xjdProject;
        }

        /// <summary>
        /// After deserializing, it sets ProjectPath to the full path from the context, converts old
        /// log file info, strips obsolete unknown elements and canonicalises the preamble path.
        /// </summary>
        private static MelmeliaProject ReadCore(Stream stream, RootIoContext projectContext, string xjdPath)
        {
            try
            {
                using (var reader = new StreamReader(stream))
                {
                    MelmeliaProject project = Serialization.Serialize.ReadXml<MelmeliaProject>(reader);
                    project.ProjectPath = projectContext.GetFullPath(xjdPath);

                    if (project.RunnerInfo?.LogFileInfo != null)
                    {
                        project.RunnerInfo.LogFileInfo.LoadOldLogFileInfo();
                    }
                    RemoveObsoleteElements(project);
                    if (project.PreamblePath != null)
                    {
                        project.PreamblePath = PathUtils.Canonicalise(project.PreamblePath);
                    }
                    return project;
                }
            }
            catch (IOException e)
            {
                throw new IOException("Failed to read project file: " + e.Message, e.InnerException);
            }
            catch (XmlException e)
            {
                throw new IOException("The file is not an MELMELIA project or it is corrupt", e);
            }
        }

        /// <summary>
        /// Names compared against UnknownElements by RemoveObsoleteElements.
        /// </summary>
        private static readonly string[] ObsoleteElementNames = new[] { "CategorisedDeviceHistory", "CategorisationHistory" };

        private static void RemoveObsoleteElements(MelmeliaProject xjd)
        {   // remove unknown elements when loading the project in order to handle renamed
            // items that were not serialized such as categorised device history -> device edit history
            if (xjd.UnknownElements != null)
            {
                xjd.UnknownElements = xjd.UnknownElements.Where(e => !ObsoleteElementNames.Contains(e.Name)).ToArray();
            }
        }

        /// <summary>
        /// Only checks that an .xjpm file exists; the name it finds is not returned.
        /// </summary>
        private static void FindPinmapFile(PackFile packFile)
        {
            string xjpmFile;
            try
            {
                xjpmFile = packFile.Files.FirstOrDefault(f => PathUtils.HasExtension(f, ".xjpm"));
            }
            catch (IOException)
            {
                throw new IOException("File is corrupt.");
            }
            if (xjpmFile == null)
            {
                throw new IOException("Pin mapping is unspecified.");
            }
        }

        public override string ToString()
        {
            return this.ProjectPath;
        }

        public void RemoveBoard(string boardName)
        {
            _Boards.RemoveKey(boardName);
        }

        /// <summary>
        /// Only values in the rename map that point to the old name are changed, and ToList
        /// snapshots them so the dictionary can be written during the loop. A board in the summary
        /// list is moved to the end under its new name. _Boards itself is not renamed here.
        /// </summary>
        public void ChangeBoardName(string oldBoardName, string newBoardName)
        {
            foreach (var rename in Revision.BoardRenames.Where(kvp => kvp.Value == oldBoardName).ToList())
            {
                Revision.BoardRenames[rename.Key] = newBoardName;
            }

            if (TestSummaryReportBoards.Contains(oldBoardName))
            {
                TestSummaryReportBoards.Remove(oldBoardName);
                TestSummaryReportBoards.Add(newBoardName);
            }
        }

        /// <summary>
        /// Returns the stored name for the index, or the default name when none is stored.
        /// </summary>
        string IJtagChainNameCollection.this[int chainIndex]
        {
            get
            {
                ExtraChainInfo chain = this.FindChainEntry(chainIndex);
                if (chain == null)
                {
                    return DefaultChainName(chainIndex);
                }
                else
                {
                    return chain.Name;
                }
            }
        }

        /// <summary>
        /// Drops any existing entry for the index and appends a new one; an empty or null name is
        /// stored as the default name.
        /// </summary>
        void IJtagChainNameCollection.Add(int chainIndex, string chainName)
        {
            ExtraChainInfo chain = this.FindChainEntry(chainIndex);
            if (chain != null)
            {
                this.JTAGChainNames.Remove(chain);
            }
            StoreJtagChainNameInProject(chainIndex, chainName);
        }

        void IJtagChainNameCollection.Clear(int chainIndex)
        {
            ExtraChainInfo chain = this.FindChainEntry(chainIndex);
            if (chain != null)
            {
                this.JTAGChainNames.Remove(chain);
            }
        }

        /// <summary>
        /// List.Find returns the first entry with the index, or null when there is none.
        /// </summary>
        private ExtraChainInfo FindChainEntry(int chainIndex)
        {
            return this.JTAGChainNames.Find(c => c.Index == chainIndex);
        }

        private void StoreJtagChainNameInProject(int chainIndex, string chainName)
        {
            if (String.IsNullOrEmpty(chainName))
            {
                JTAGChainNames.Add(new ExtraChainInfo(chainIndex, DefaultChainName(chainIndex)));
            }
            else
            {
                JTAGChainNames.Add(new ExtraChainInfo(chainIndex, chainName));
            }
        }

        /// <summary>
        /// Index 0 is just "Chain"; other indexes are shown 1-based, so index 2 gives "Chain 3".
        /// </summary>
        private string DefaultChainName(int chainIndex)
        {
            if (chainIndex == 0)
            {
                return "Chain";
            }
            else
            {
                return "Chain " + (chainIndex + 1);
            }
        }

        /// <summary>
        /// Backed by a string. A value that fails to parse, or that parses to 0, reads as null;
        /// setting null stores "0", which reads back as null. For example, 500 is stored as "500",
        /// and "abc" reads as null.
        /// </summary>
        [XmlIgnore]
        public int? LogicMaxNumTruthTableRows 
        { 
            get
            {
                Int32.TryParse(_LogicMaxNumTruthTableRows, out int val);
                return (val == 0 ? null : (int?)val);
            } 
            set
            {
                _LogicMaxNumTruthTableRows = value.GetValueOrDefault().ToString();
            } 
        }

        [XmlElement("LogicMaxNumTruthTableRows"), DefaultValue(""), EditorBrowsable(EditorBrowsableState.Never)]
        public string _LogicMaxNumTruthTableRows { get; set; }

        public void Accept(ProjectFileVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Tries the project file name first; the plain file name is used only when the file has no
        /// FilePath.
        /// </summary>
        private bool TryToGetUnusedPddKeyToRemove(out string keyToRemove, MelmeliaFile file)
        {
            keyToRemove = null;

            if (this.UnusedPddFiles.ContainsKey(file.ProjectFileName))
            {
                keyToRemove = file.ProjectFileName;
                return true;
            }

            if(file.FilePath == null && this.UnusedPddFiles.ContainsKey(file.FileName))
            {
                keyToRemove = file.FileName;
                return true;
            }
            return false;
        }
    }
}
