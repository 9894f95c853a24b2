using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.ConnectionTest;
using MELMELIA.DataSource;
using MELMELIA.FPGA;
using MELMELIA.Generation;
using MELMELIA.IO;
using MELMELIA.Test;
using MELMELIA.Tester;
using MELMELIA.CommonEnums;
using MELMELIA.ProjectClasses.Connections;
using MELMELIA.ProjectClasses.Developer.ReadWrite.StepClasses;
using MELMELIA.ProjectClasses.Internal;
using MELMELIA.ProjectClasses.Tester;
using MELMELIA.ProjectClasses.Testing;
using MELMELIA.ProjectClasses.Testing.BSP.BoundaryScanEncoders;

namespace MELMELIA.ProjectClasses.Developer
{
    [XmlType("BomInfo")]
    public class BomInfo : FutureProofSerializationBase
    {
        /// <summary>
        /// The author has explicitly set a string identifying the type of the Bom
        /// </summary>
        [XmlElement("DataType")]
        public string DataType { get; set; } = null;

        /// <summary>
        /// Starts empty and the setter maps null to empty, so readers of the delimiters never see
        /// null, even after a deserializer assigns null.
        /// </summary>
        private char[] m_columnDelimiters = Array.Empty<char>();

        [XmlArray("ColumnDelimiters")]
        public char[] ColumnDelimiters
        {
            get => m_columnDelimiters;
            set => m_columnDelimiters = value ?? Array.Empty<char>();
        }

        [XmlElement("ConsecDelimiters")]
        public bool ConsecDelimiters { get; set; }

        /// <summary>
        /// Same rule as the column delimiters: null becomes an empty array, so this is never null.
        /// </summary>
        private char[] m_devRefDelimiters = Array.Empty<char>();

        [XmlArray("DevRefDelimiters")]
        public char[] DevRefDelimiters
        {
            get => m_devRefDelimiters;
            set => m_devRefDelimiters = value ?? Array.Empty<char>();
        }

        /// <summary>
        /// Path to the bom file.
        /// </summary>
        [XmlElement("Path")]
        [DefaultValue("")]
        public string Path { get; set; } = "";

        /// <summary>
        /// BOM field import settings for the sources
        /// </summary>
        [XmlElement("AllBomFieldParameters")]
        public SerializableDictionary<SerializableBomSource, SerializableList<BomFieldParameter>> AllBomFieldParameters { get; set; }
            = new SerializableDictionary<SerializableBomSource, SerializableList<BomFieldParameter>>();

        /// <summary>
        /// Start line number.
        /// </summary>
        [XmlElement("StartLine")]
        [DefaultValue(1)]
        public int StartLine { get; set; } = 1;

        /// <summary>
        /// Number of sheets.
        /// </summary>
        [XmlElement("NumSheets")]
        [DefaultValue(1)]
        public int NumSheets { get; set; } = 1;

        /// <summary>
        /// Sheet number.
        /// </summary>
        [XmlElement("SheetNumber")]
        [DefaultValue(1)]
        public int SheetNumber { get; set; } = 1;

        /// <summary>
        /// Splitters if in splitter mode.
        /// </summary>
        [XmlArray("Splitters")]
        public List<int> Splitters { get; set; } = new List<int>();

        /// <summary>
        /// Whether a netlist import should automatically do a BOM import also
        /// </summary>
        [XmlElement("AutoNetlistBomImport")]
        [DefaultValue(true)]
        public bool AutoNetlistBomImport { get; set; } = true;

        //
        //  Bom Properties
        //

        /// <summary>
        /// Index of the device ref entry in each entry in the line where -1 means undefined.
        /// </summary>
        [XmlElement("RefIndex")]
        [DefaultValue(-1)]
        public int RefIndex { get; set; } = -1;

        /// <summary>
        /// Index of the description in each entry in the line where -1 means undefined.
        /// </summary>
        [XmlElement("DescIndex")]
        [DefaultValue(-1)]
        public int DescIndex { get; set; } = -1;

        /// <summary>
        /// Index of the value in each entry in the line where -1 means undefined.
        /// </summary>
        [XmlElement("ValueIndex")]
        [DefaultValue(-1)]
        public int ValueIndex { get; set; } = -1;

        /// <summary>
        /// Index of the "Unfitted" section in each entry in the line where -1 means undefined.
        /// </summary>
        [XmlElement("UnfittedIndex")]
        [DefaultValue(-1)]
        public int UnfittedIndex { get; set; } = -1;

        /// <summary>
        /// Index of the Footprint entry in each entry in the line where -1 means undefined.
        /// </summary>
        [XmlElement("FootprintIndex")]
        [DefaultValue(-1)]
        public int FootprintIndex { get; set; } = -1;

        /// <summary>
        /// Index of the partnumber entry in each entry in the line where -1 means undefined.
        /// </summary>
        [XmlElement("PartNumberIndex")]
        [DefaultValue(-1)]
        public int PartNumberIndex { get; set; } = -1;

        public BomInfo()
        {
        }

        public BomInfo(BomParameters projectBom)
        {
            // Delimited files are tagged "Delimiters" rather than the enum name; every other file
            // type stores its enum name as the data type.
            DataType = projectBom.BomType == BomFileType.Delimited ? "Delimiters" : projectBom.BomType.ToString();
            StartLine = projectBom.StartLine;
            NumSheets = projectBom.ExcelSheetCount;
            SheetNumber = projectBom.ExcelSheetNumber;
            ColumnDelimiters = projectBom.ColumnDelimiters;
            ConsecDelimiters = projectBom.MergeConsecutiveDelimiters;
            DevRefDelimiters = projectBom.DeviceRefDelimiters;
            // The list is assigned, not copied, so later edits through either object show in the
            // other.
            Splitters = projectBom.FixedColumnWidths;
            AutoNetlistBomImport = projectBom.AutoNetlistBomImport;

            foreach (BomSource source in projectBom.Sources)
            {
                IEnumerable<BomFieldParameter> parameters = projectBom.GetParameters(source);

                // Sources are keyed by their serializable form, so a source repeated in
                // projectBom.Sources overwrites its earlier entry instead of adding a second one.
                AllBomFieldParameters[source.ToSerializable()] = new SerializableList<BomFieldParameter>(parameters);
            }
        }

        public override string ToString()
        {
            return String.Format("Sources: {0}", AllBomFieldParameters.Keys.StringJoin(", "));
        }
    }

    [Serializable]
    public class CompletedAction : FutureProofSerializationBase, IEquatable<CompletedAction>
    {
        [XmlAttribute("Message")]
        public string Message { get; set; }

        [XmlAttribute("Action")]
        public ChecklistAction Action { get; set; }

        private string m_oldRefBacking = null;
        /// <summary>
        /// Lets the XML serializer omit OldDevice when no old reference is held; it follows the
        /// naming pattern ShouldSerialize plus the property name.
        /// </summary>
        public bool ShouldSerializeOldDeviceRef()
        {
            return !String.IsNullOrEmpty(m_oldRefBacking);
        }

        [XmlElement("OldDevice")]
        public string OldDeviceRef
        {
            get { return m_oldRefBacking; }
            // Setting null or empty leaves OldDevice as it was, so a cleared reference can still
            // leave an earlier parsed device in place.
            set
            {
                m_oldRefBacking = value;
                if (!String.IsNullOrEmpty(m_oldRefBacking))
                {
                    // The parse runs on every non-empty assignment, including during
                    // deserialization, which keeps OldDevice in step with the stored text.
                    OldDevice = DeviceRef.Parse(m_oldRefBacking);
                }
            }
        }

        [XmlIgnore]
        public DeviceRef OldDevice { get; private set; } = null;

        private string m_newRefBacking = null;
        public bool ShouldSerializeNewDeviceRef()
        {
            return !String.IsNullOrEmpty(m_newRefBacking);
        }
        [XmlElement("NewDevice")]
        public string NewDeviceRef
        {
            get { return m_newRefBacking; }
            set
            {
                m_newRefBacking = value;
                // As with the old reference, an empty or null value does not clear NewDevice.
                if (!String.IsNullOrEmpty(m_newRefBacking))
                {
                    NewDevice = DeviceRef.Parse(m_newRefBacking);
                }
            }
        }


        /// <summary>
        /// Nets are written only when the list is non-null and holds at least one name.
        /// </summary>
        public bool ShouldSerializeNets()
        {
            return Nets != null && Nets.Count > 0;
        }

        /// <summary>
        /// Nets to appear in the dialog box for checkbox results
        /// </summary>
        [XmlElement("Nets")]
        public SerializableList<string> Nets { get; set; }

        public bool ShouldSerializeBoardName()
        {
            return !String.IsNullOrEmpty(BoardName);
        }

        [XmlElement("BoardName")]
        public string BoardName { get; set; } = null;

        [XmlIgnore]
        public DeviceRef NewDevice { get; private set; } = null;

        public CompletedAction()
        {
        }

        public CompletedAction(string message, string boardName, ChecklistAction action, List<NetDescriptor> nets)
        {
            // Only net names are kept, and nets must not be null here or Select throws.
            Nets = new SerializableList<string>(nets.Select(n => n.NetName));
            Message = message;
            Action = action;
            BoardName = boardName;
        }

        public CompletedAction(string message, ChecklistAction action, DeviceRef oldDevice, DeviceRef newDevice)
        {
            Message = message;
            Action = action;
            OldDevice = oldDevice;
            NewDevice = newDevice;
            // A null device stores an empty string, which the ShouldSerialize checks treat as
            // absent, so that element is not written.
            m_oldRefBacking = oldDevice?.DisplayName ?? "";
            m_newRefBacking = newDevice?.DisplayName ?? "";
        }

        public bool Equals(CompletedAction other)
        {
            if (other == null)
            {
                return false;
            }

            // Equality uses only Message; two actions with the same text but different devices or
            // boards are equal. GetHashCode agrees with this.
            return this.Message == other.Message;  // Use the message for equality tests
        }

        public override bool Equals(object obj)
        {
            CompletedAction asAction = obj as CompletedAction;
            return asAction != null && Equals(asAction);
        }

        public void UpdateForBoardRename(string oldName, string newName)
        {
            if (BoardName == oldName)
            {
                BoardName = newName;
            }

            // Only the new device is renamed; OldDevice keeps the old board name, and the backing
            // text is rebuilt so the saved XML matches.
            if (NewDevice != null && NewDevice.BoardName == oldName)
            {
                NewDevice.BoardName = newName;
                m_newRefBacking = NewDevice.DisplayName;
            }
        }

        public override int GetHashCode()
        {
            // Throws on a null Message, which is possible after the parameterless constructor.
            return Message.GetHashCode();
        }
    }

    /// <summary>
    /// Serializable mirror of NetTestConfig. NetTestConfig and the constructor map the same nine
    /// fields; SelectedProfileName is not among them and is kept only here and in Clone.
    /// </summary>
    public class DebugSettingsInfo : FutureProofSerializationBase
    {
        /// <summary>
        /// Whether to wait for a key press before continuing.
        /// </summary>
        [XmlElement]
        public bool WaitForKeypress { get; set; }

        /// <summary>
        /// The step at which to wait for a key press.
        /// </summary>
        [XmlElement]
        [DefaultValue(0)]
        public uint WaitForKeypressTestNo { get; set; }

        /// <summary>
        /// Run tests using either all or one driver.
        /// </summary>
        [XmlElement]
        public bool TestUsingAllDrivers { get; set; }

        /// <summary>
        /// The state in which to start driving from.
        /// </summary>
        [XmlElement]
        public DriveValue NetStartState { get; set; }

        /// <summary>
        /// The state to which to switch during a driving phase.
        /// </summary>
        [XmlElement]
        public DriveValue NetSwitchState { get; set; }

        /// <summary>
        /// Holds the EnabledSteps for XmlSerialization purposes
        /// DO NOT USE THIS DIRECTLY
        /// </summary>
        [XmlElement("EnabledSteps")]
        [DefaultValue(63)]
        public int _EnabledSteps { get; set; }
        /// <summary>
        /// A mask describing which test steps are to be run
        /// </summary>
        [XmlIgnore]
        public NetTestStep EnabledSteps
        {
            // A plain cast, so bits that no NetTestStep member defines are kept as they are.
            get => (NetTestStep)_EnabledSteps;
            set => _EnabledSteps = (int)value;
        }

        /// <summary>
        /// Whether testing will run forwards or backwards.
        /// </summary>
        [XmlElement]
        public bool IsDirectionForwards { get; set; }

        /// <summary>
        /// Whether testing will use random selection or not.
        /// </summary>
        [XmlElement]
        public bool IsRandom { get; set; }

        /// <summary>
        /// The seed for the random selection.
        /// </summary>
        [XmlElement]
        public uint RandomSeed { get; set; }

        /// <summary>
        /// The name of the pre-selected profile.
        /// </summary>
        [XmlElement("Profile")]
        public string SelectedProfileName { get; set; }

        /// <summary>
        /// Builds a new config on each read, so changing the result does not change these settings.
        /// </summary>
        public NetTestConfig NetTestConfig => new NetTestConfig
        {
            Wait = WaitForKeypress,
            WaitFromStep = WaitForKeypressTestNo,
            UseAllDrivers = TestUsingAllDrivers,
            BeginState = NetStartState,
            EndState = NetSwitchState,
            EnabledSteps = EnabledSteps,
            Forwards = IsDirectionForwards,
            Random = IsRandom,
            Seed = RandomSeed,
        };

        /// <summary>
        /// Takes its defaults from a fresh NetTestConfig, not from the DefaultValue attributes, so
        /// EnabledSteps may differ from 63.
        /// </summary>
        public DebugSettingsInfo()
            : this(new NetTestConfig())
        {
        }

        public DebugSettingsInfo(NetTestConfig config)
            : base()
        {
            WaitForKeypress = config.Wait;
            WaitForKeypressTestNo = config.WaitFromStep;
            TestUsingAllDrivers = config.UseAllDrivers;
            NetStartState = config.BeginState;
            NetSwitchState = config.EndState;
            EnabledSteps = config.EnabledSteps;
            IsDirectionForwards = config.Forwards;
            IsRandom = config.Random;
            RandomSeed = config.Seed;
        }

        public DebugSettingsInfo Clone()
        {
            return new DebugSettingsInfo()
            {
                WaitForKeypress = this.WaitForKeypress,
                WaitForKeypressTestNo = this.WaitForKeypressTestNo,
                TestUsingAllDrivers = this.TestUsingAllDrivers,
                NetStartState = this.NetStartState,
                NetSwitchState = this.NetSwitchState,
                EnabledSteps = this.EnabledSteps,
                IsDirectionForwards = this.IsDirectionForwards,
                IsRandom = this.IsRandom,
                RandomSeed = this.RandomSeed,
                SelectedProfileName = this.SelectedProfileName,
            };
        }
    }

    [XmlType("Connection")]
    public class ExtraConnectionInfo : IHasKey
    {
        [XmlAttribute]
        public string Reference { get; set; }

        [XmlIgnore]
        public string Key => Reference;

        [DefaultValue("")]
        public string Note { get; set; } = "";

        public ExtraConnectionInfo()
        {
        }

        public ExtraConnectionInfo(string connectionReference)
        {
            Reference = connectionReference;
        }

        public static string CreateConnectionReference(string connectFrom, string connectTo)
        {
            // Joins the two ends with "+" in the given order, so A+B and B+A are different
            // references. An end that already holds "+" makes the result ambiguous.
            return connectFrom + "+" + connectTo;
        }
    }

    [XmlType("ConstantPin")]
    public class ExtraConstantPinInfo : IHasKey
    {
        [XmlAttribute]
        public string Device { get; set; }

        [XmlAttribute]
        public string Pin { get; set; }

        [XmlAttribute]
        [DefaultValue("")]
        public string Note { get; set; } = "";

        public ExtraConstantPinInfo()
        {
        }

        public ExtraConstantPinInfo(string device, string pin)
        {
            this.Device = device;
            this.Pin = pin;
        }

        /// <summary>
        /// Key is Device.Pin, so a device or pin holding "." can clash with another pair.
        /// </summary>
        public string Key => this.Device + "." + this.Pin;
    }

    public class RevisionInfo : FutureProofSerializationBase, IRevisionInfo
    {
        /// <summary>
        /// Relative path from the parent to this revision.
        /// </summary>
        [XmlAttribute("ParentProjectPath")]
        [DefaultValue("")]
        public string ParentProjectPath { get; set; } = "";

        /// <summary>
        /// Board identified by the key renamed to the value
        /// </summary>
        [XmlElement("BoardRenames")]
        public SerializableDictionary<string, string> BoardRenames { get; set; } = new SerializableDictionary<string, string>();

        /// <summary>
        /// List of tasks that have been completed during this revision
        /// </summary>
        [XmlElement("CompletedItems")]
        public SerializableList<CompletedAction> CompletedItems { get; set; } = new SerializableList<CompletedAction>();

        public RevisionInfo()
        {
        }
    }

    [XmlType("MelmeliaFile")]
    public class SerializableMelmeliaFile
    {
        [XmlAttribute]
        public string FileName { get; set; }

        [XmlAttribute]
        public string FilePath { get; set; }

        [XmlElement]
        public MelmeliaFileType Type { get; set; }

        public SerializableMelmeliaFile()
        {
        }

        public SerializableMelmeliaFile(MelmeliaFile file)
        {
            FileName = file.FileName;
            FilePath = file.FilePath;
            Type = file.Type;
        }

        public MelmeliaFile ToMelmeliaFile(RootIoContext ioc)
        {
            // A null path falls back to the constructor without a path; an empty path still goes
            // to the constructor with a path.
            if (FilePath == null)
            {
                return new MelmeliaFile(FileName, Type, ioc);
            }
            else
            {
                return new MelmeliaFile(FileName, FilePath, Type, ioc);
            }
        }
    }

    public class UnusedFilesChangedEventArgs : EventArgs
    {
        public MelmeliaFile File { get; }
        public IEnumerable<MelmeliaFile> IncludeFiles { get; }

        public UnusedFilesChangedEventArgs(MelmeliaFile file)
            : this(file, null)
        {
        }

        public UnusedFilesChangedEventArgs(MelmeliaFile file, IEnumerable<MelmeliaFile> includeFiles)
        {
            // File is required; a null list of include files becomes an empty sequence, so readers
            // never need a null check.
            File = file ?? throw new ArgumentNullException(nameof(file));
            IncludeFiles = includeFiles ?? Enumerable.Empty<MelmeliaFile>();
        }
    }

    /// <summary>
    /// Class used to store hidden warnings for a test session
    /// </summary>
    public class WarningsInfo
    {
        /// <summary>
        /// Whether to run termination checks
        /// </summary>
        [XmlElement]
        public bool CheckTermination { get; set; }

        /// <summary>
        /// Set of the messages of warnings which are to be hidden from the user
        /// </summary>
        [XmlArray]
        public HashSet<string> HiddenWarnings { get; set; } = new HashSet<string>();

        public WarningsInfo()
        {
        }
    }
}
