using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses
{
    /// <summary>The project seen by the parts that only need its boards and JTAG chain.</summary>
    public interface IProject
    {
        ReadOnlyStringKeyCollection<Board> Boards { get; }
        IChainDescription Chain { get; }
        RootIoContext Io { get; }
    }

    /// <summary>
    /// The test functions the compiled XJEase code of the project provides, which the runner
    /// configuration refers to.
    /// </summary>
    public interface ITestFunctions
    {
        bool TestFunctionExists(RunnerTestFunction testFunction, out FileLocation location, out int parameterCount);
        IEnumerable<Error> ValidateArguments(RunnerTestFunction testFunction, IList<TestFunctionArgument> arguments);
        IEnumerable<XJEaseFunctionProperties> GetPotentialTestFunctions(string filename);
        IEnumerable<string> PostFunctionFunctions { get; }
        IEnumerable<string> PostTestingFunctions { get; }
        IEnumerable<RunnerTestFunction> AvailableTestFunctions { get; }
        XJEaseFunctionProperties GetTaggedProperties(RunnerTestFunction testFunction);
        bool RequiresFilenameToResolve(RunnerTestFunction function);
    }

    /// <summary>Identifiers of the XJEase libraries whose files a project includes.</summary>
    public static class LibraryIds
    {
        /// <summary>The library of XJEase files that comes with MELMELIA.</summary>
        public static Guid Melmelia { get; } = new Guid("5b0b5b7e-3c1d-4e8a-9f0e-6d2a1c4b7e90");
    }

    /// <summary>The external API assemblies the project's XJEase code uses.</summary>
    public class ExternalApiCollection : IEnumerable<MelmeliaFile>
    {
        private readonly List<MelmeliaFile> m_files = new List<MelmeliaFile>();

        /// <summary>A file already in the collection is not added twice.</summary>
        public void Add(MelmeliaFile file)
        {
            if (!m_files.Contains(file))
            {
                m_files.Add(file);
            }
        }

        public void Clear() => m_files.Clear();

        public IEnumerator<MelmeliaFile> GetEnumerator() => m_files.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// Remembers, for each board under revision, which device references are still in use, so the
    /// others can be told apart as left over from the previous revision.
    /// </summary>
    public class DeviceReferenceTracker
    {
        private readonly Dictionary<string, HashSet<DeviceRef>> m_activeByBoard = new Dictionary<string, HashSet<DeviceRef>>();

        public void InvalidateBoards(Project project, IEnumerable<string> boardNames, HashSet<DeviceRef> activeDeviceRefs)
        {
            foreach (string boardName in boardNames)
            {
                bool onlyBoard = project.Boards.Count == 1 && project.FirstBoard.Name == boardName;
                m_activeByBoard[boardName] = new HashSet<DeviceRef>(
                    activeDeviceRefs.Where(r => r.BoardName == boardName || (r.BoardName == null && onlyBoard)));
            }
        }

        /// <summary>True when the reference is on a revised board and no longer in use there.</summary>
        public bool IsInvalidated(DeviceRef deviceRef) =>
            deviceRef.BoardName != null
            && m_activeByBoard.TryGetValue(deviceRef.BoardName, out var active)
            && !active.Contains(deviceRef);
    }

    /// <summary>A BOM source as it is stored in the project file (by project-relative path).</summary>
    public class SerializableBomSource : IEquatable<SerializableBomSource>
    {
        /// <summary>For the XML serializer only.</summary>
        public SerializableBomSource()
        {
        }

        public SerializableBomSource(string filePath, BomSourceType type, bool extractFromDescription)
        {
            FilePath = filePath;
            Type = type;
            ExtractFromDescription = extractFromDescription;
        }

        [XmlAttribute("Path")]
        public string FilePath { get; set; }

        [XmlAttribute("Type")]
        public BomSourceType Type { get; set; }

        [XmlAttribute("ExtractFromDescription")]
        [DefaultValue(false)]
        public bool ExtractFromDescription { get; set; }

        public bool Equals(SerializableBomSource other) =>
            other != null && PathUtils.PathsEqual(FilePath ?? "", other.FilePath ?? "") && Type == other.Type
            && ExtractFromDescription == other.ExtractFromDescription;

        public override bool Equals(object obj) => Equals(obj as SerializableBomSource);

        public override int GetHashCode() => HashCode.Combine((FilePath ?? "").ToUpperInvariant(), Type, ExtractFromDescription);

        public override string ToString() => $"{Type}: {FilePath}";
    }

    /// <summary>The formats a BOM file can be read in.</summary>
    public enum BomFileType
    {
        Csv,
        Delimited,
        Excel,
    }

    /// <summary>The kinds of net a board's POWER, GROUND and TERMREF lists name.</summary>
    public enum PowerNetType
    {
        Power,
        Ground,
        TerminationRef,
        // The developer parts' (066) names for the termination reference
        TerminationReference = TerminationRef,
        TermRef = TerminationRef,
    }

    /// <summary>The revision checklist tasks a completed action records.</summary>
    public enum ChecklistAction
    {
    }

    /// <summary>Where the serial number of a board under test comes from.</summary>
    public enum SerialNumberSource
    {
        None,
    }

    /// <summary>The revision a project was derived from.</summary>
    public interface IRevisionInfo
    {
        string ParentProjectPath { get; }
    }

    /// <summary>
    /// What the analyser application stored in the project: the devices it identified on the
    /// chain and the constant pins set against chain positions.
    /// </summary>
    public class AnalyserProjectInfo : FutureProofSerializationBase
    {
        [XmlElement("Device")]
        public List<DeviceInfo> DeviceInfo { get; set; } = new List<DeviceInfo>();

        [XmlElement("ConstantPin")]
        public List<AnalyserConstantPin> ConstantPins { get; set; } = new List<AnalyserConstantPin>();
    }

    /// <summary>A device the analyser identified: its BSDL file and packages.</summary>
    public class DeviceInfo
    {
        [XmlAttribute("BsdlFile")]
        public string BsdlFile { get; set; }

        [XmlElement("Package")]
        public List<string> Packages { get; set; } = new List<string>();
    }

    /// <summary>A constant pin the analyser set, on the device at a chain position.</summary>
    public class AnalyserConstantPin
    {
        [XmlAttribute("ChainPosition")]
        public int ChainPosition { get; set; }

        [XmlAttribute("Pin")]
        public string Pin { get; set; }

        [XmlAttribute("Value")]
        public DriveValue PinValue { get; set; }

        [XmlAttribute("Note")]
        [DefaultValue("")]
        public string Note { get; set; } = "";

        [XmlAttribute("Enabled")]
        [DefaultValue(true)]
        public bool Enabled { get; set; } = true;
    }
}

namespace MELMELIA.ProjectClasses.Parser
{
    /// <summary>Reads passive device (PDD) files.</summary>
    public interface IPddParser
    {
        PDDFile Parse(MelmeliaFile file);
        PDDFile Parse(MelmeliaFile file, byte[] contents);
    }
}

namespace MELMELIA.ProjectClasses.Logic
{
    /// <summary>An element of an LDD file with the namespace it was declared in.</summary>
    public class LDDFileNamespacePair<T>
    {
        public LDDFileNamespace Namespace { get; set; }
        public T Element { get; set; }
    }
}
