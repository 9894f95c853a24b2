using System;

namespace MELMELIA.Common
{
    /// <summary>Names a circuit element (board, device, net or pin) independently of the loaded circuit.</summary>
    public interface IDescriptor
    {
        string Key { get; }

        /// <summary>The board the element is on.</summary>
        string BoardName { get; }

        string ToString(bool includeBoardName);
    }

    /// <summary>Double dispatch over the kinds of descriptor.</summary>
    public interface IDescriptorAccepter
    {
        void Accept(Action<DeviceDescriptor> deviceAction, Action<NetDescriptor> netAction,
            Action<PinDescriptor> pinAction, Action<BoardDescriptor> boardAction);

        T Accept<T>(Func<DeviceDescriptor, T> deviceAction, Func<NetDescriptor, T> netAction,
            Func<PinDescriptor, T> pinAction, Func<BoardDescriptor, T> boardAction);
    }

    /// <summary>Names a board of the circuit.</summary>
    public class BoardDescriptor : IHasKey, IDescriptor, IDescriptorAccepter, IEquatable<BoardDescriptor>
    {
        public BoardDescriptor(string boardName)
        {
            BoardName = boardName;
        }

        public string BoardName { get; }

        public string Key => BoardName;

        public bool Equals(BoardDescriptor other) => other != null && string.Equals(BoardName, other.BoardName, StringComparison.OrdinalIgnoreCase);

        public override bool Equals(object obj) => Equals(obj as BoardDescriptor);

        public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(BoardName ?? "");

        public override string ToString() => BoardName;

        public string ToString(bool includeBoardName) => BoardName;

        void IDescriptorAccepter.Accept(Action<DeviceDescriptor> deviceAction, Action<NetDescriptor> netAction,
            Action<PinDescriptor> pinAction, Action<BoardDescriptor> boardAction) => boardAction(this);

        T IDescriptorAccepter.Accept<T>(Func<DeviceDescriptor, T> deviceAction, Func<NetDescriptor, T> netAction,
            Func<PinDescriptor, T> pinAction, Func<BoardDescriptor, T> boardAction) => boardAction(this);
    }

    /// <summary>The keyboard seen by a running test: keys come from an <see cref="IKeyboardSource"/>.</summary>
    public class Keyboard : MELMELIA.Runtime.DeterministicMarshalByRefObject
    {
        private readonly IKeyboardSource m_source;

        public Keyboard(IKeyboardSource source)
        {
            m_source = source;
        }

        /// <summary>Raised when the user asks to stop with Ctrl+C.</summary>
        public event EventHandler CtrlCPressed;

        public bool KeyAvailable() => m_source.Available;

        public int GetKey() => m_source.GetKey();

        public int PeekKey() => m_source.PeekKey();

        public void Cancel() => m_source.Cancel();

        public void ClearCancellation() => m_source.ClearCancellation();

        public void OnCtrlCPressed() => CtrlCPressed?.Invoke(this, EventArgs.Empty);

        /// <summary>Drops the keys typed so far.</summary>
        public void Clear() => m_source.Clear();

        protected override void Dispose(bool disposing)
        {
            m_source.Clear();
            base.Dispose(disposing);
        }
    }
}

namespace MELMELIA.Common
{
    using ProtoBuf;

    /// <summary>A JTAG device, or a core of a multicore device (named "board.device:core").</summary>
    [ProtoContract(SkipConstructor = true, AsReferenceDefault = true)]
    public class JtagDeviceDescriptor : DeviceDescriptor
    {
        public JtagDeviceDescriptor(string boardName, string reference)
            : this(boardName, reference, null)
        {
        }

        public JtagDeviceDescriptor(string boardName, string reference, string core)
            : base(boardName, reference)
        {
            Core = core;
        }

        [ProtoMember(1)]
        public string Core { get; private set; }

        public string CoreName => Core;

        public override bool IsMcdCore => !string.IsNullOrEmpty(Core);

        /// <summary>The whole device, without the core.</summary>
        public override DeviceDescriptor IgnoreCore() => IsMcdCore ? new JtagDeviceDescriptor(BoardName, Reference) : this;

        public override string ToString(bool includeBoardName, bool includeCoreName) =>
            base.ToString(includeBoardName, includeCoreName) + (includeCoreName && IsMcdCore ? ":" + Core : "");

        public override bool Equals(DeviceDescriptor other) =>
            base.Equals(other) && string.Equals(Core, (other as JtagDeviceDescriptor)?.Core);

        public override int GetHashCode() => ToString(true, true).GetHashCode();
    }
}
