using System;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// A component of a board that the project gives a role (JTAG, test, logic, ignored, unfitted,
    /// excluded). Resolving binds it to the netlist component of the same reference on the board's
    /// NCBoard, then runs the device's checks.
    /// </summary>
    public abstract class Device : IHasKey, INote, IPreambleItem, IErrorAndWarningObservable, IComparable
    {
        private string m_note = "";

        /// <summary>Checks run after the component is found; derived devices add their own.</summary>
        protected readonly CheckCollection m_allChecks = new CheckCollection();

        /// <summary>Observers attached to this device, so items created later can be attached to them too.</summary>
        protected readonly ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();

        private readonly SimpleErrorCheck m_componentCheck = new SimpleErrorCheck();

        protected Device(string reference, NCCompType type)
        {
            Reference = reference ?? throw new ArgumentNullException(nameof(reference));
            Type = type;
        }

        public string Reference { get; }

        public string Key => Reference;

        public NCCompType Type { get; protected set; }

        public Board Board { get; set; }

        public FileLocation Location { get; set; }

        public string Note
        {
            get => m_note;
            set => m_note = value ?? "";
        }

        public virtual bool NoWarn { get; set; }

        public bool Resolved { get; protected set; }

        /// <summary>Whether the device was added to the project itself or only to a variant.</summary>
        public DeviceProjectState AssignedState { get; set; }

        public virtual NCComponent NCComponent { get; internal set; }

        public string DisplayName => NCComponent?.DisplayName ?? ToDescriptor().ToString();

        public DeviceDescriptor ToDescriptor() =>
            new DeviceDescriptor(Board?.Name, Reference) { DisplayBoardName = Board != null && !Board.OnlyBoardInProject };

        public DescriptorLink ToLink() => ToDescriptor().ToLink();

        /// <summary>
        /// Finds the component and, when found, runs every check of the device.
        /// </summary>
        public bool Resolve()
        {
            if (ResolveDeviceAndCheck())
            {
                m_allChecks.CheckAll();
            }
            return Resolved;
        }

        /// <summary>
        /// Binds the device to the component of the same reference on the board's netlist; a
        /// missing board netlist leaves it unresolved without an error.
        /// </summary>
        protected virtual bool ResolveDeviceAndCheck()
        {
            if (Resolved)
            {
                return true;
            }

            NCBoard ncboard = Board?.NCBoard;
            if (ncboard == null)
            {
                return false;
            }

            NCComponent component = ncboard.GetComponent(Reference);
            if (component == null)
            {
                m_componentCheck.Error = new Error(Location, $"Device {ToLink()} not found in the netlist.")
                {
                    Screens = new[] { ScreenId.CategoriseDevices },
                };
                return false;
            }

            m_componentCheck.Error = null;
            NCComponent = component;
            Resolved = true;
            return true;
        }

        /// <summary>Binds the device again from scratch, for example after the netlist changed.</summary>
        public bool ReResolve()
        {
            Detach();
            return Resolve();
        }

        public DeviceRef ToDeviceRef() => new DeviceRef(Board?.Name, Reference);

        /// <summary>Orders by board name, then reference.</summary>
        public int CompareTo(object obj)
        {
            if (!(obj is Device other))
                return -1;
            int board = string.Compare(Board?.Name, other.Board?.Name, StringComparison.Ordinal);
            return board != 0 ? board : string.Compare(Reference, other.Reference, StringComparison.Ordinal);
        }

        public virtual void Detach()
        {
            if (Resolved)
            {
                Resolved = false;
                NCComponent = null;
            }
            ClearAllChecks();
        }

        public void ClearAllChecks()
        {
            m_componentCheck.ClearCheck();
            m_allChecks.ClearAll();
        }

        public virtual bool Attach(IErrorAndWarningObserver observer)
        {
            if (!m_observers.Add(observer))
            {
                return false;
            }
            m_componentCheck.Attach(observer);
            m_allChecks.Attach(observer);
            return true;
        }

        public abstract void Visit(IDeviceVisitor visitor);

        public abstract bool DeepEquals(Device device);

        /// <summary>
        /// Same kind of device, reference, type, board (by name) and note.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is Device other
                   && other.GetType() == GetType()
                   && Reference == other.Reference
                   && Type == other.Type
                   && Board?.Name == other.Board?.Name
                   && Note == other.Note;
        }

        public override int GetHashCode() => Key.GetHashCode();

        public override string ToString() => $"{Type.GetDescription()} {DisplayName}";
    }

    /// <summary>
    /// Visits each kind of device; a JTAG device that is also functionally tested is visited with
    /// its test device.
    /// </summary>
    public interface IDeviceVisitor
    {
        void Visit(JtagDevice device);
        void Visit(IgnoredDevice device);
        void Visit(LogicDevice device);
        void Visit(MulticoreDevice device);
        void Visit(TestDevice device);
        void Visit(UnfittedDevice device);
        void Visit(ExcludedDevice device);
        void Visit(JtagDevice jtagDevice, TestDevice testDevice);
        void Visit(MulticoreDevice multicoreDevice, TestDevice testDevice);
    }

    /// <summary>How a device came into the project.</summary>
    public enum DeviceProjectState
    {
        None,
        AddedToProject,
        AddedToVariant,
    }

    /// <summary>A note the user attaches to an item of the project.</summary>
    public interface INote
    {
        string Note { get; set; }
    }
}
