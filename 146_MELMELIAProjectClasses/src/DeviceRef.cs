using System;
using System.Text;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses;
using MELMELIA.Preamble;
using ProtoBuf;

#nullable enable

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Reference to a device, optionally qualified by a board name. Equality and hashing use the
    /// board and device names, never the resolved component.
    /// </summary>
    [Serializable]
    [ProtoContract(SkipConstructor = true)]
    [ProtoInclude(100, typeof(JtagDeviceRef))]
    public class DeviceRef : IComparable<DeviceRef>, IComparable, IEquatable<DeviceRef>
    {
        [ProtoMember(1)]
        public string? BoardName { get; set; }

        /// <summary>True when the reference was written with its board, as opposed to a board applied later.</summary>
        [ProtoMember(4)]
        public bool BoardSpecified { get; private set; }

        [ProtoMember(2)]
        public string Reference { get; private set; }

        [ProtoMember(3)]
        public bool IsExternal { get; set; }

        [NonSerialized]
        private NCComponent? m_component;

        public NCComponent? NCComponent
        {
            get => m_component;
            protected set => m_component = value;
        }

        public bool Resolved => m_component != null;

        public DeviceRef(string? board, string device)
        {
            BoardName = board;
            BoardSpecified = !string.IsNullOrEmpty(board);
            Reference = device ?? throw new ArgumentNullException(nameof(device));
        }

        public DeviceRef(string device) : this(null, device) { }

        public DeviceRef(DeviceDescriptor device) : this(device.BoardName, device.Reference)
        {
            IsExternal = device.IsExternal;
        }

        /// <summary>Reference to an already known component, which counts as resolved.</summary>
        protected DeviceRef((string board, string device, NCComponent? component) values) : this(values.board, values.device)
        {
            m_component = values.component;
        }

        public string DisplayName
        {
            get
            {
                if (m_component != null)
                    return m_component.DisplayName;

                return BoardName == null ? Reference : BoardName + "." + Reference;
            }
        }

        /// <summary>
        /// Finds the component on the named board, or on the context board (or the only board of
        /// the project) when no board is named. Resolving again once resolved does nothing.
        /// </summary>
        public virtual Error? Resolve(Project project, NCBoard? contextBoard = null)
        {
            if (m_component != null)
                return null;

            NCBoard? board = contextBoard;
            if (!string.IsNullOrEmpty(BoardName))
            {
                board = project.NCCircuit.GetBoardByName(BoardName);
                if (board == null)
                    return new Error($"Board {BoardName} not found.");
            }
            else if (board == null)
            {
                if (project.Boards.Count != 1)
                    return new Error($"Ambiguous device reference: {Reference}.");
                board = project.FirstBoard.NCBoard;
                if (board == null)
                    return new Error($"Board {project.FirstBoard.Name} has no netlist.");
            }

            m_component = board.GetComponent(Reference);
            if (m_component == null)
                return new Error($"Device {Reference} not found on board {board.Name}.");

            return null;
        }

        public void Detach()
        {
            m_component = null;
        }

        public void RenameBoard(string? newName)
        {
            BoardName = newName;
        }

        /// <summary>The clone keeps the names (and core) but starts unresolved.</summary>
        public DeviceRef Clone()
        {
            var clone = (DeviceRef)MemberwiseClone();
            clone.m_component = null;
            return clone;
        }

        public virtual DeviceDescriptor ToDescriptor()
        {
            if (m_component != null)
                return m_component.ToDescriptor();

            return new DeviceDescriptor(BoardName, Reference)
            {
                IsExternal = IsExternal,
                DisplayBoardName = BoardName != null,
            };
        }

        public DescriptorLink ToLink() => ToDescriptor().ToLink();

        public string OutputFormat(Board? contextBoard) => OutputFormat(contextBoard, null);

        /// <summary>
        /// Writes the reference as it appears in a board file: nothing for the context device
        /// itself, the bare name on the context board, and "board.device" otherwise.
        /// </summary>
        public string OutputFormat(Board? contextBoard, Device? contextDevice)
        {
            bool sameBoard = BoardName == null || (contextBoard != null && BoardName == contextBoard.Name);
            if (contextDevice != null && sameBoard && contextDevice.Reference == Reference)
                return "";

            var sb = new StringBuilder();
            if (!sameBoard)
            {
                sb.Append(WriteContext.QuotePreambleName(BoardName)).Append(".");
            }
            sb.Append(WriteContext.QuotePreambleName(Reference));
            return sb.ToString();
        }

        public override string ToString() => DisplayName;

        /// <summary>Reads "device" or "board.device", the form <see cref="ToString"/> writes for an unresolved reference.</summary>
        public static DeviceRef Parse(string text)
        {
            int dot = text.IndexOf('.');
            return dot < 0 ? new DeviceRef(text) : new DeviceRef(text.Substring(0, dot), text.Substring(dot + 1));
        }

        public int CompareTo(DeviceRef? other)
        {
            if (other == null)
                return -1;

            int board = string.Compare(BoardName, other.BoardName, StringComparison.Ordinal);
            if (board != 0)
                return board;

            return string.Compare(Reference, other.Reference, StringComparison.Ordinal);
        }

        public int CompareTo(object? obj) => CompareTo(obj as DeviceRef);

        public bool Equals(DeviceRef? other)
        {
            if (other == null)
                return false;
            return BoardName == other.BoardName && Reference == other.Reference;
        }

        public override bool Equals(object? obj) => Equals(obj as DeviceRef);

        public override int GetHashCode() => HashCode.Combine(BoardName, Reference);
    }
}
