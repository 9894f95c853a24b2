/*
 * Represents a connection between two pins and turns it into a netlist connector. Each instance
 * adds three checks to the base class's collection, in this order: resolve the From pin, resolve
 * the To pin, and check voltage domains when both boards carry external hardware. When all pass,
 * Resolve creates the connector, registers it with external hardware components where required,
 * and connects it through the context only if it is enabled. Afterwards, Enable and Disable
 * connect or disconnect that same connector, while Detach removes it, unregisters it and clears
 * the check errors.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses.Connections;
using MELMELIA.ProjectClasses.ExternalHardware;

namespace MELMELIA.ProjectClasses
{
    [DebuggerDisplay("ConnectPins {PinFrom.DisplayName}->{PinTo.DisplayName}")]
    public class ConnectPins : PinConnection<NCConnector>, IConnectionListItem, IEquatable<ConnectPins>
    {
        private readonly ConnectionErrorCheck m_checkFromResolved;
        private readonly ConnectionErrorCheck m_checkToResolved;
        private readonly ConnectionErrorCheck m_checkVoltageDomains;

        private string m_note = "";
        
        public ConnectPins(PinRef connectFrom, PinRef connectTo)
            : this(connectFrom, connectTo, null)
        {
        }
        
        /// <summary>
        /// Descriptor form: both ends are converted to pin references with no key, and the note is
        /// applied after the main constructor has run.
        /// </summary>
        public ConnectPins(PinDescriptor connectFrom, string note, PinDescriptor connectTo, bool enabled = true, bool fromExternalHardware = false)
            : this(connectFrom.ToPinRef(), connectTo.ToPinRef(), null, enabled, fromExternalHardware)
        {
            Note = note;
        }
        
        /// <summary>
        /// Enabled only records the flag here; Resolve and Enable read it later to decide whether
        /// the connector is connected.
        /// </summary>
        public ConnectPins(PinRef connectFrom, PinRef connectTo, string key, bool enabled = true, bool fromExternalHardware = false)
            : base(connectFrom, connectTo, key)
        {
            m_checkFromResolved = new ConnectionErrorCheck(ResolveAndCheckFrom);
            m_checkToResolved = new ConnectionErrorCheck(ResolveAndCheckTo);
            m_checkVoltageDomains = new ConnectionErrorCheck(CheckExternalHardwareVoltageDomains);

            AddChecks();

            Enabled = enabled;
            FromExternalHardwareFile = fromExternalHardware;
        }

        /// <summary>
        /// Reads the resolved NCPin of both ends, so it has meaning only after both pins have
        /// resolved.
        /// </summary>
        private IEnumerable<NCPin> BothPins => new[] { m_connectFrom.NCPin, m_connectTo.NCPin };

        /// <summary>
        /// Resolve registers, and Detach unregisters, the connector with external hardware only
        /// when the connection came from an external hardware file or touches an external hardware
        /// board.
        /// </summary>
        private bool RegistersWithExternalHardware => FromExternalHardwareFile || BothPins.Any(p => p.Component.Board.IsExternalHardware);

        private void AddChecks()
        {
            m_allChecks.Add(m_checkFromResolved);
            m_allChecks.Add(m_checkToResolved);
            m_allChecks.Add(m_checkVoltageDomains);
        }

        /// <summary>
        /// Resolves the From pin with the project, component and board held in the context. The
        /// check error is set from the resolve error or cleared, and the pin's Resolved state is
        /// returned.
        /// </summary>
        private bool ResolveAndCheckFrom(ConnectorResolveContext context)
        {
            Error resolvingError = m_connectFrom.Resolve(context.Project, context.Component, context.Board);

            if (resolvingError == null)
                m_checkFromResolved.Error = null;
            else
                m_checkFromResolved.Error = FormatResolveError(resolvingError);

            return m_connectFrom.Resolved;
        }

        /// <summary>
        /// Mirrors ResolveAndCheckFrom for the To end.
        /// </summary>
        private bool ResolveAndCheckTo(ConnectorResolveContext context)
        {
            Error resolvingError = m_connectTo.Resolve(context.Project, context.Component, context.Board);

            if (resolvingError == null)
                m_checkToResolved.Error = null;
            else
                m_checkToResolved.Error = FormatResolveError(resolvingError);

            return m_connectTo.Resolved;
        }

        /// <summary>
        /// Passes without checking for connections read from an external hardware file, and when
        /// either pin is unresolved, leaving that failure to the resolve checks. The checker runs
        /// only when both boards carry external hardware. If it rejects the pins, the error lists
        /// each checker message as a detail and is shown on the fabric editor and layout screens.
        /// </summary>
        private bool CheckExternalHardwareVoltageDomains(ConnectorResolveContext context)
        {
            //Clear the error - we'll set it again here
            m_checkVoltageDomains.Error = null;

            if (FromExternalHardwareFile)
                return true;

            if (!PinFrom.Resolved || !PinTo.Resolved)
                return true;

            Project prj = context.Project;

            string boardA = PinFrom.Device.BoardName;
            string boardB = PinTo.Device.BoardName;

            // Through the null-conditional access, a board whose lookup yields null, or one with
            // no external hardware data, counts as having none, and the check passes.
            ExternalBoard extA = prj.Boards[boardA]?.ExternalHardware;
            ExternalBoard extB = prj.Boards[boardB]?.ExternalHardware;

            if (extA == null || extB == null)
                return true;

            var checker = new VoltageDomainChecker(extA, extB);
            if (checker.CheckPins(PinFrom?.NCPin, PinTo?.NCPin))
                return true;

            var error = new Error(FormattableMessage.Construct(Description, $" connects nets with conflicting voltage domains."))
                            .AddScreens(ScreenId.FabricEditor, ScreenId.Layout);

            foreach (var msg in checker.ErrorMessages)
                error.AddDetail(new ErrorDetail(msg));

            m_checkVoltageDomains.Error = error;
            
            return false;
        }

        /// <summary>
        /// Resolve errors lose their file location and are prefixed with the description, giving
        /// "Pin connection between &lt;from&gt; and &lt;to&gt;: " followed by the original message.
        /// </summary>
        private Error FormatResolveError(Error error)
        {
            return error.Modify(location: FileLocation.Empty,
                                alterMessage: msg => FormattableMessage.Construct(Description, $": ", msg)
                                ).AddScreen(ScreenId.Layout);
        }

        /// <summary>
        /// Returns true at once when already resolved. A disabled connection still gets its
        /// connector and its external hardware registration; only the context connection is
        /// skipped, and Enable later connects the connector directly.
        /// </summary>
        public virtual bool Resolve(ConnectorResolveContext context)
        {
            if (Resolved)
                return true;

            //Set the check properties - which are then inside the ConnectionErrorCheck object(s)
            //so that when they are checked, they can invoke the correct check function.
            m_checkFromResolved.SetCheckProperties(context);
            m_checkToResolved.SetCheckProperties(context);
            m_checkVoltageDomains.SetCheckProperties(context);

            if (m_allChecks.CheckAll())
            {
                m_connector = new NCConnector(m_connectFrom.NCPin, m_connectTo.NCPin, false);

                ResolveExternalHardware();

                if (Enabled)
                    context.Connect(m_connector);

                Resolved = true;
            }

            return Resolved;
        }

        /// <summary>
        /// Applies only to connections from an external hardware file or touching an external
        /// board. Each end registers the connector when its component is on an external hardware
        /// board or has exactly one pin. For example, a link from a one-pin component on an
        /// ordinary board to a pin on an external board registers with both components.
        /// </summary>
        private void ResolveExternalHardware()
        {
            if (!RegistersWithExternalHardware)
                return;

            foreach (var pin in BothPins)
            {
                if (pin.Component.Board.IsExternalHardware   ||   pin.Component.Pins.Count == 1)
                    pin.Component.RegisterDeviceConnection(m_connector);
            }
        }

        /// <summary>
        /// Resolved is cleared and the connector removed before unregistering. base.Detach and the
        /// clearing of all three errors run even when the connection was never resolved.
        /// </summary>
        public override void Detach()
        {
            if (Resolved)
            {
                Resolved = false;
                RemoveConnector(m_connector);

                DetachExternalHardware();
            }

            base.Detach();

            m_checkFromResolved.Error = null;
            m_checkToResolved.Error = null;
            m_checkVoltageDomains.Error = null;
        }

        private void DetachExternalHardware()
        {
            // As in resolve, connections loaded from a file or touching an external hardware board
            // unregister here.
            if (!RegistersWithExternalHardware)
                return;

            //Unregister this connector from the components (external hardware only)
            foreach (var pin in BothPins)
            {
                if (pin.Component.Board.IsExternalHardware || pin.Component.Pins.Count == 1)
                    pin.Component.RemoveDeviceConnection(m_connector);
            }
        }

        public void Check() => m_allChecks.CheckAll();


        /// <summary>
        /// Any non-null item is compared through PinsEqual from the base class. Equals(object)
        /// casts to IConnectionListItem, so other object types compare unequal.
        /// </summary>
        public bool Equals(ConnectPins item)
        {
            if (item != null)
            {
                var rhs = item as ConnectPins;
                return PinsEqual(rhs);
            }

            return false;
        }

        public bool Equals(IConnectionListItem item) => Equals(item as ConnectPins);

        public override bool Equals(object obj) => Equals(obj as IConnectionListItem);


        /// <summary>
        /// The pins are ordered with CompareTo before hashing, so A-&gt;B and B-&gt;A hash alike.
        /// For example, if U2.1 compares greater than U1.4, a connection from U2.1 to U1.4 is
        /// hashed as U1.4 followed by U2.1.
        /// </summary>
        public override int GetHashCode()
        {
            if (PinFrom.CompareTo(PinTo) > 0)
                return HashCode.Combine(PinTo, PinFrom);

            return HashCode.Combine(PinFrom, PinTo);
        }

        #region IConnectionListItem

        public override string ConnectFrom => m_connectFrom.DisplayName;

        public override string ConnectTo => m_connectTo.DisplayName;
        
        public bool Enabled { get; set; }
                
        public bool PreviouslySaved { get; set; }
        
        #endregion
         
        #region IConnection
        
        /// <summary>
        /// The copy keeps the Key and the Enabled flag, but FromExternalHardwareFile is set to
        /// false and Note is left empty.
        /// </summary>
        public override IConnection Clone()
        {
            return new ConnectPins(m_connectFrom.Clone(), m_connectTo.Clone(), Key, Enabled, false);
        }
        
        /// <summary>
        /// Each end is checked on its own, so a connection with both ends on oldBoardName has both
        /// ends moved.
        /// </summary>
        public void RenameBoard(string oldBoardName, string newBoardName)
        {
            if (String.Compare(PinFrom.Device.BoardName, oldBoardName) == 0)
            {
                PinFrom.Device.RenameBoard(newBoardName);
            }
            if (String.Compare(PinTo.Device.BoardName, oldBoardName) == 0)
            {
                PinTo.Device.RenameBoard(newBoardName);
            }
        }
        
        public string Note
        {
            get => m_note;
            set => m_note = value.AgainstNull(nameof(value));
        }
        
        public PinRef PinFrom => m_connectFrom;
        public PinRef PinTo => m_connectTo;
        
        public bool FromExternalHardwareFile { get; }
        
        /// <summary>
        /// True when both ends have the same board name, including when neither has one.
        /// </summary>
        public bool IsIntraBoardCnxn => String.Compare(PinFrom.Device.BoardName, PinTo.Device.BoardName) == 0;

        /// <summary>
        /// Joins the device reference and the pin with a dot; for example, U1 and pin 3 give
        /// "U1.3".
        /// </summary>
        public string ConnectFromWithoutBoard => $"{m_connectFrom.Device.Reference}.{m_connectFrom.Pin}";

        public string ConnectToWithoutBoard => $"{m_connectTo.Device.Reference}.{m_connectTo.Pin}";
        
        private FormattableString Description => $"Pin connection between {PinFrom.ToLink()} and {PinTo.ToLink()}";
        
        /// <summary>
        /// True if either end's device is external. Unlike RegistersWithExternalHardware, this
        /// reads the pin references rather than the resolved components.
        /// </summary>
        public bool IsExternalHardwareConnection()
        {
            return PinFrom.Device.IsExternal || PinTo.Device.IsExternal;
        }
        
        public ConnectPinsDescriptor ToDescriptor()
        {
            return new ConnectPinsDescriptor(PinFrom.ToDescriptor(), PinTo.ToDescriptor(), Note, Enabled);
        }

        #endregion
        #region IConnectionListItem

        /// <summary>
        /// Before Resolve, only the flag changes. After Resolve, the connector is connected only on
        /// a change from disabled to enabled, so repeated calls do nothing more.
        /// </summary>
        public void Enable()
        {
            if (Resolved && !Enabled)
                m_connector.Connect();

            Enabled = true;
        }

        /// <summary>
        /// The connector is disconnected only when a resolved connection goes from enabled to
        /// disabled; otherwise only the flag is set.
        /// </summary>
        public void Disable()
        {
            if (Resolved && Enabled)
                m_connector.Disconnect();

            Enabled = false;
        }
        
        #endregion
    }
}
