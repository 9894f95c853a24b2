/*
 * Serves as the base for external hardware boards attached to a project. It holds per-board flags,
 * an optional voltage domains configuration and the files the board contributes to the project. It
 * also writes an EXTERNAL_BOARD block into the circuit file. Resolve runs the set-up sequence:
 * clear errors, optionally load settings from config and link the named UUT board, let the
 * subclass build itself, then register files and import information. Every Resolve ends by
 * refreshing the project's connection test config. Subclasses extend this through the virtual
 * hooks. Detach undoes the file registration and clears errors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Xml;
using System.Xml.Serialization;
using MELMELIA.Bsdl;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.CommonCS;
using System.Drawing.Imaging;
using System.Windows.Forms;
using MELMELIA.ConnectionTest;
using MELMELIA.ConnectionTest.ExternalStimulus;
using MELMELIA.Errors;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses.Runner;
using MELMELIA.ProjectClasses.Extensions;
using MELMELIA.ProjectClasses.Logic;
using MELMELIA.Serialization;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses.ExternalHardware
{
    public abstract class ExternalBoard : IBoard, IProjectFile
    {
        /// <summary>
        /// Holds exactly the files this board added to Project.Files, so ClearFiles can remove them
        /// again without touching other entries.
        /// </summary>
        protected readonly List<MelmeliaFile> m_files = new List<MelmeliaFile>();
        protected CheckCollection m_allChecks = new CheckCollection();
        /// <summary>
        /// Starts as the Empty instance. Comparisons against VoltageDomainsConfig.Empty decide
        /// whether a config is returned, written or skipped.
        /// </summary>
        protected VoltageDomainsConfig m_voltageDomainsConfig = VoltageDomainsConfig.Empty;
        protected readonly ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();
        private readonly ObservableErrorsAndWarnings m_errorsAndWarnings = new ObservableErrorsAndWarnings();
        private string m_name;
        private string m_configFileName;

        [XmlIgnore]
        public string Name
        {
            // The name can be set once. After that, only the same value is accepted. For example,
            // "Ext1" followed by "Ext2" throws, and so does setting null once a name exists.
            set
            {
                if (m_name != null && m_name != value)
                    throw new InvalidOperationException("Cannot renamed external board");

                m_name = value;
            }
            get { return m_name; }
        }

        [XmlIgnore]
        public string Key
        {
            get { return Name; }
        }

        [XmlIgnore]
        public BoardType Type
        {
            // Without an NCBoard the type falls back to the enum's zero value.
            get { return NCBoard?.Type ?? 0; }
        }

        [XmlAttribute]
        public string UutBoardName { get; set; }

        [XmlAttribute]
        public string VoltageDomainsConfigPath { get; set; }

        [XmlIgnore]
        public virtual bool ShowDebugOutputAvailable { get { return false; } }

        [XmlIgnore]
        public virtual string ConfigFileName
        {
            // An explicit file name wins. Otherwise it is derived from the name, so "Ext1" gives
            // "Ext1.xml". It is null when both are unset.
            get { return m_configFileName ?? (Name != null ? Name + ".xml" : null); }
            set { m_configFileName = value; }
        }

        protected Board UutBoard
        {
            // Looks up the project's boards by UutBoardName, so Project must be set and the name
            // must exist there.
            get { return Project.Boards[UutBoardName]; }
        }

        [XmlIgnore]
        public Project Project { get; internal set; }

        [XmlIgnore]
        public NCBoard NCBoard { get; set; }

        [XmlIgnore]
        public Common.FileLocation Location { get; set; }

        [XmlIgnore]
        public bool Enabled { get; private set; } = true;

        [XmlIgnore]
        public bool UseInConnTest { get; private set; } = true;

        [XmlIgnore]
        public bool AllowSettingsOverride { get; private set; }

        [XmlIgnore]
        public bool ShowDebugOutput { get; private set; }

        [XmlIgnore]
        public IEnumerable<MelmeliaFile> Files
        {
            get { return m_files; }
        }

        [XmlIgnore]
        internal ProjectCompatVersion CompatVersion
        {
            // Checked in priority order: debug output first, then enabled without override
            // (Profiles). Everything else, including a disabled board, gets ExternalXJEase.
            get
            {
                if (ShowDebugOutput)
                    return ProjectCompatVersion.ExternalShowDebug;

                if (Enabled && !AllowSettingsOverride)
                    return ProjectCompatVersion.Profiles;

                return ProjectCompatVersion.ExternalXJEase;
            }
        }
        /// <summary>
        /// Builds a new reference, flagged as external, on every access.
        /// </summary>
        public static DeviceRef XJLink2Ref
        {
            get { return new DeviceRef("XJLINK", "PINS") { IsExternal = true }; }
        }

        [XmlIgnore]
        public abstract bool IsConfigurable { get; }


        protected ExternalBoard(string name, string configFileName)
            : this(name)
        {
            ConfigFileName = configFileName;
        }

        protected ExternalBoard(string name)
        {
            Name = name;
            UseInConnTest = true;
        }

        /// <summary>
        /// Leaves Name null so it can still be assigned once later.
        /// </summary>
        protected ExternalBoard()
        {
        }

        protected abstract void DoCreateExternalBoard();

        /// <summary>
        /// Throws by default; only subclasses that override it can be cloned.
        /// </summary>
        public virtual object Clone()
        {
            throw new NotImplementedException("External hardware type is not configurable");
        }

        /// <summary>
        /// Enable and UseInConnTest changes are pushed into the project's connection test config at
        /// once. The override and debug setters do not do this.
        /// </summary>
        public void SetEnable(bool enable)
        {
            Enabled = enable;
            UpdateConnTestConfig();
        }

        public void SetUseInConnTest(bool useInConnTest)
        {
            UseInConnTest = useInConnTest;
            UpdateConnTestConfig();
        }

        public void SetAllowSettingsOverride(bool allowOverride)
        {
            AllowSettingsOverride = allowOverride;
        }

        public void SetShowDebugOutput(bool showDebugOutput)
        {
            ShowDebugOutput = showDebugOutput;
        }

        /// <summary>
        /// A null config is rejected. An existing path is kept; otherwise one is derived from the
        /// name, so "Ext1" gives "Ext1_VoltageDomains.xml".
        /// </summary>
        public void SetVoltageDomains(VoltageDomainsConfig config)
        {
            m_voltageDomainsConfig = Guard.AgainstNull(config, null);
            VoltageDomainsConfigPath = GetVoltageDomainsConfigFilename();
        }

        private string GetVoltageDomainsConfigFilename()
        {
            return string.IsNullOrEmpty(VoltageDomainsConfigPath) ?
                Name + "_VoltageDomains.xml" :
                VoltageDomainsConfigPath;
        }

        /// <summary>
        /// Reads a property by name through reflection. A property that does not exist, or one that
        /// is not a string, causes an exception instead of a value.
        /// </summary>
        public string GetString(string propName)
        {
            return (string)GetType().GetProperty(propName).GetValue(this);
        }

        public void SetString(string propName, string str)
        {
            GetType().GetProperty(propName).SetValue(this, str);
        }

        /// <summary>
        /// The plugin registry builds the concrete subclass for the board type. The name is applied
        /// only when one is given.
        /// </summary>
        public static ExternalBoard Create(BoardType boardType, string name = null)
        {
            var board = Runtime.ExternalHardware.BoardTypePlugins.CreateBoardObject<ExternalBoard>(boardType);
            
            if (name != null)
                board.Name = name;

            return board;
        }

        public abstract bool CheckClass(BoardType type);

        /// <summary>
        /// An in-memory config takes precedence, then the file at VoltageDomainsConfigPath. IO or
        /// XML failures return Empty here, whereas SetVoltageDomainsFromConfigFile turns them into
        /// a creation error.
        /// </summary>
        public virtual VoltageDomainsConfig GetInitialVoltageDomainsConfig(IIoContext io)
        {
            if (m_voltageDomainsConfig != VoltageDomainsConfig.Empty)
                return m_voltageDomainsConfig;

            if (string.IsNullOrEmpty(VoltageDomainsConfigPath))
                return VoltageDomainsConfig.Empty;

            try
            {
                return VoltageDomainsConfig.GetVoltageDomainsInformation(io, VoltageDomainsConfigPath);
            }
            catch (Exception e) when (e is IOException || e is XmlException)
            {
                return VoltageDomainsConfig.Empty;
            }
        }

        /// <summary>The project file features this board needs: XJEase access and debug output.</summary>
        public virtual IEnumerable<CompatVersionInfo<ProjectCompatVersion>> CompatVersionInfo
        {
            get
            {
                // Unlike CompatVersion, this can report both features at once, or none when the
                // board is disabled and debug output is off.
                if (Enabled)
                    yield return ProjectCompatVersion.ExternalXJEase.ToInfo();
                if (ShowDebugOutput)
                    yield return ProjectCompatVersion.ExternalShowDebug.ToInfo();
            }
        }

        /// <summary>Writes the board's own files (its voltage domains) beside the circuit file.</summary>
        public virtual void WriteAdditionalFiles(string directoryName)
        {
            // Writes nothing unless both a config and a path exist. The path is treated as
            // relative to the given directory.
            if (m_voltageDomainsConfig == VoltageDomainsConfig.Empty || string.IsNullOrEmpty(VoltageDomainsConfigPath))
                return;

            Serialize.WriteXml(m_voltageDomainsConfig, Path.Combine(directoryName, VoltageDomainsConfigPath));
        }

        public string GetVoltageDomainForNet(string net)
        {
            ConfiguredVoltageDomain voltageDomain;

            // Returns null when the net belongs to no configured domain.
            if (m_voltageDomainsConfig.TryGetVoltageDomain(net, out voltageDomain))
                return voltageDomain.Name;

            return null;
        }

        public virtual IEnumerable<string> GetAccessibleNets(IIoContext io)
        {
            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// Writes the preamble first, then the voltage domains XML into the circuit file's
        /// directory.
        /// </summary>
        protected internal virtual void Write(WriteContext circuitWriter)
        {
            WritePreamble(circuitWriter);
            WriteVoltageDomainsFile(circuitWriter);
        }


        private void WritePreamble(WriteContext circuitWriter)
        {
            // Only flags that differ from their defaults are written. For example, a disabled
            // board adds the line USE_IN_XJEASE := FALSE; inside the block.
            circuitWriter.WriteLine("EXTERNAL_BOARD NAME := {0}", WriteContext.QuoteString(Name));
            circuitWriter.IncreaseIndent();
            circuitWriter.WriteLine("BOARD_TYPE := {0};", WriteContext.QuoteString(Type.ToString()));
            if (!string.IsNullOrEmpty(ConfigFileName))
                circuitWriter.WriteLine("FILENAME := {0};", WriteContext.QuoteString(ConfigFileName));

            if (!Enabled)
                circuitWriter.WriteLine("USE_IN_XJEASE := FALSE;");

            if (!UseInConnTest)
                circuitWriter.WriteLine("USE_IN_CONNTEST := FALSE;");

            if (AllowSettingsOverride)
                circuitWriter.WriteLine("ALLOW_SETTINGS_OVERRIDE := TRUE;");

            if (ShowDebugOutput)
                circuitWriter.WriteLine("SHOW_DEBUG_OUTPUT := TRUE;");

            circuitWriter.DecreaseIndent();
            circuitWriter.WriteLine("END; // End of board {0}", Name);
        }

        private void WriteVoltageDomainsFile(WriteContext circuitWriter)
        {
            if (m_voltageDomainsConfig == VoltageDomainsConfig.Empty || string.IsNullOrEmpty(VoltageDomainsConfigPath))
                return;

            Serialize.WriteXml(m_voltageDomainsConfig, Path.Combine(circuitWriter.DirectoryName, VoltageDomainsConfigPath));
        }

        /// <summary>
        /// The connection test config is refreshed even when creation returned an error.
        /// </summary>
        internal Error Resolve(bool loadFromFile)
        {
            Error error = DoResolve(loadFromFile);
            UpdateConnTestConfig();
            return error;
        }

        private Error DoResolve(bool loadFromFile)
        {
            // Errors are cleared first so that repeated resolves do not pile up old messages.
            ClearErrorsAndWarnings();
            var createBoardError = CreateExternalBoard(loadFromFile);
            // When creation fails, no files are registered and no information is imported.
            if (createBoardError != null)
                return createBoardError;

            AddFiles();
            ImportInformation(loadFromFile);

            return null;
        }

        private Error CreateExternalBoard(bool loadFromFile)
        {
            try
            {
                // When loading from file, settings are read before the subclass builds itself.
                // Linking sets the UUT board's ExternalHardware to this board. Only
                // ExternalBoardCreationException is caught and turned into an Error; any other
                // exception propagates.
                if (loadFromFile)
                {
                    LoadPathsFromConfigFile();
                    SetVoltageDomainsFromConfigFile();

                    if (!string.IsNullOrEmpty(UutBoardName))
                        UutBoard.ExternalHardware = this;
                }
                DoCreateExternalBoard();
                return null;
            }
            catch (ExternalBoardCreationException e)
            {
                return new Error("Could not add external hardware information to the board: " + e.Message);
            }
        }

        protected virtual IEnumerable<string> GetFilesToAdd()
        {
            // Returns the config file and the voltage domains file. Either may be null or empty,
            // and AddFiles skips those.
            foreach (string filePath in new[] {ConfigFileName, VoltageDomainsConfigPath})
                yield return filePath;
        }

        private void AddFiles()
        {
            foreach (string filePath in GetFilesToAdd())
            {
                if (string.IsNullOrEmpty(filePath))
                    continue;

                // Each file is recorded both in the project and locally, so Detach can later
                // remove exactly these entries.
                var file = Project.Io.CreateFile(filePath, MelmeliaFileType.ExternalConfig);
                Project.Files.Add(file);
                m_files.Add(file);
            }
        }

        protected virtual void ImportInformation(bool loadFromFile)
        {
        }

        protected virtual void LoadPathsFromConfigFile()
        {
        }

        protected virtual void SetVoltageDomainsFromConfigFile()
        {
            // With no path, any previous config is reset to Empty. Read failures become
            // ExternalBoardCreationException, which CreateExternalBoard turns into an Error.
            if (string.IsNullOrEmpty(VoltageDomainsConfigPath))
            {
                m_voltageDomainsConfig = VoltageDomainsConfig.Empty;
                return;
            }

            try
            {
                m_voltageDomainsConfig = VoltageDomainsConfig.GetVoltageDomainsInformation(Project.Io, VoltageDomainsConfigPath);
            }
            catch (Exception e) when (e is IOException || e is XmlException)
            {
                throw new ExternalBoardCreationException(e.Message);
            }
        }

        protected internal virtual void Detach()
        {
            ClearErrorsAndWarnings();
            ClearFiles();
        }

        private void ClearFiles()
        {
            foreach (var file in m_files)
                Project.Files.Remove(file);

            m_files.Clear();
        }

        internal void Check()
        {
            m_allChecks.CheckAll();
        }

        private void UpdateConnTestConfig()
        {
            // Does nothing without a project. Missing ConnTestParams and ConnTestConfig objects
            // are created before the config is handed to the subclass override.
            if (Project == null)
                return;

            if (Project.ConnectionTest == null)
                Project.ConnectionTest = new ConnTestParams();

            if (Project.ConnectionTest.ConnTest == null)
                Project.ConnectionTest.ConnTest = new ConnTestConfig();

            UpdateConnTestConfig(Project.ConnectionTest.ConnTest);
        }

        protected virtual void UpdateConnTestConfig(ConnTestConfig config)
        {
        }

        protected void CreateImportError(string message)
        {
            // Builds an error tied to the External_HW screen with the message as a detail. A null
            // UUT board name is shown as an empty string.
            Error error =
                new Error("Error resolving external hardware associated with board \"{0}\"", UutBoardName ?? "")
                {
                    Screens =
                        new[]
                        {
                            ScreenId.External_HW
                        }
                };

            error.AddDetail(new ErrorDetail(message));
            AddError(error);
        }

        protected void AddError(Error e)
        {
            m_errorsAndWarnings.Add(e);
        }

        protected void AddWarning(Warning w)
        {
            m_errorsAndWarnings.Add(w);
        }

        private void ClearErrorsAndWarnings()
        {
            m_errorsAndWarnings.ClearAll();
        }

        protected internal virtual void MakeInterBoardConnections()
        {
        }

        /// <summary>
        /// The observer is attached to the checks and to this board's errors. The result is what
        /// the observer list's Add returns.
        /// </summary>
        public virtual bool Attach(IErrorAndWarningObserver observer)
        {
            m_allChecks.Attach(observer);
            m_errorsAndWarnings.Attach(observer);
            return m_observers.Add(observer);
        }

        public void Accept(ProjectFileVisitor visitor) => visitor.Visit(this);

        /// <summary>
        /// Used inside the creation steps to carry failures out to CreateExternalBoard, which
        /// converts them into an Error.
        /// </summary>
        [Serializable]
        protected class ExternalBoardCreationException : Exception
        {
            public ExternalBoardCreationException()
            {
            }

            public ExternalBoardCreationException(string message) : base(message)
            {
            }

            public ExternalBoardCreationException(string message, Exception inner) : base(message, inner)
            {
            }

            protected ExternalBoardCreationException(System.Runtime.Serialization.SerializationInfo info,
                System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
            }
        }
    }
}
