/*
 * Records that a pin is to be cut from its net and applies that cut to the netlist. Resolve
 * resolves the pin through its single check, remembers the net the pin is on, and creates an
 * NCPinDisconnection if the item is enabled. Enable and Disable create or dispose that
 * disconnection, and Detach disposes it and detaches the pin.
 */
using System;
using System.Diagnostics;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses;
using MELMELIA.Preamble;
using MELMELIA.ProjectClasses.Connections;

namespace MELMELIA.ProjectClasses
{
    [DebuggerDisplay("DisconnectPin {Pin.DisplayName}")]
    public class DisconnectPin : IPreambleItem, INote, IComparable, IErrorAndWarningObservable
    {
        private readonly ConnectionErrorCheck m_checkPinResolved;

        private NCNet m_originalNet;
        private NCPinDisconnection m_disconnection;
        private bool m_enabled;


        /// <summary>
        /// Throws ArgumentException when the pin reference has no device. Enabled only records the
        /// flag; the disconnection itself is made by Resolve.
        /// </summary>
        public DisconnectPin(PinRef pin, bool enabled = true)
        {
            if (pin.Device == null)
                throw new ArgumentException("PinRef must have device specified", nameof(pin));

            Pin = pin;
            m_checkPinResolved = new ConnectionErrorCheck(ResolvePinAndCheck);

            Enabled = enabled;
        }
        
        public PinRef Pin { get; }
        /// <summary>
        /// Null until Resolve has recorded the net; after that, each read builds a new NetRef from
        /// that net's board name and net name.
        /// </summary>
        public NetRef OriginalNet
        {
            get
            {
                if (m_originalNet == null)
                    return null;

                return new NetRef(m_originalNet.Board.Name, m_originalNet.Name);
            }
        }

        public FileLocation Location { get; set; }

        private string m_note = "";
        public string Note
        {
            get => m_note;
            set => m_note = value.AgainstNull(nameof(value));
        }
        
        #region IResolvable Members

        /// <summary>
        /// Builds a context from the project and board and runs the pin check; on failure it
        /// returns false and Resolved stays unchanged. The net is recorded before Enable because
        /// Enable creates the disconnection only once an original net is known.
        /// </summary>
        public bool Resolve(Project project, NCBoard contextBoard)
        {
            if (Resolved)
                return true;

            var context = new ConnectorResolveContext(project, contextBoard);

            m_checkPinResolved.SetCheckProperties(context);

            if (!m_checkPinResolved.Check())
                return false;

            // Note the original net.
            m_originalNet = Pin.NCPin.Net;

            if (Enabled)
                Enable();

            Resolved = true;

            return Resolved;
        }

        /// <summary>
        /// Returns true in every case, since Resolved is false on exit; the check is cleared even
        /// when nothing was resolved.
        /// </summary>
        public bool Detach()
        {
            if (Resolved)
            {
                // The disconnection is removed before the pin is detached, so it is disposed while
                // its pin is still valid. Enabled is kept for the next resolve.
                RemoveDisconnection();
                Pin.Detach();
                Resolved = false;
            }

            m_checkPinResolved.ClearCheck();

            return !Resolved;
        }

        public bool Resolved { get; private set; }

        #endregion

        /// <summary>
        /// The init accessor allows setting only at construction; later changes go through Enable
        /// and Disable, which write the field directly.
        /// </summary>
        public bool Enabled
        {
            get => m_enabled;
            init => m_enabled = value;
        }

        /// <summary>
        /// Called before Resolve, it only sets the flag, because no original net is recorded yet. A
        /// second call keeps the existing disconnection rather than creating another.
        /// </summary>
        public void Enable()
        {
            // Create the disconnection lazily.
            if (m_originalNet != null && m_disconnection == null)
                m_disconnection = NCPinDisconnection.Create(Pin.NCPin);

            m_enabled = true;
        }

        public void Disable()
        {
            RemoveDisconnection();

            m_enabled = false;
        }

        /// <summary>
        /// Disposes the current disconnection, if there is one, and drops it, so repeated calls do
        /// nothing more.
        /// </summary>
        private void RemoveDisconnection()
        {
            // Remove the disconnection.
            m_disconnection?.Dispose();
            m_disconnection = null;
        }

        private bool ResolvePinAndCheck(ConnectorResolveContext context)
        {
            Error resolvingError = Pin.Resolve(context.Project, context.Component, context.Board);

            if (resolvingError == null)
                m_checkPinResolved.Error = null;
            else
                m_checkPinResolved.Error = FormatResolveError(resolvingError);

            return Pin.Resolved;
        }

        /// <summary>
        /// Resolve errors lose their file location and are prefixed with "Disconnect " and a link
        /// to the pin.
        /// </summary>
        private Error FormatResolveError(Error error)
        {
            return error.Modify(
                            location: FileLocation.Empty,
                            alterMessage: msg => FormattableMessage.Construct($"Disconnect {Pin.ToLink()}: ", msg)
                            ).AddScreen(ScreenId.Layout);
        }

        public override string ToString() => $"DISCONNECT {Pin}";

        /// <summary>
        /// Orders items by pin; any other object, including null, throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (!(obj is DisconnectPin other))
                throw new ArgumentException($"{nameof(obj)} is not a { nameof(DisconnectPin) }");

            return Pin.CompareTo(other.Pin);
        }
        
        #region IErrorAndWarningObservable Members

        /// <summary>
        /// Observers are attached only to the pin-resolution check.
        /// </summary>
        public bool Attach(IErrorAndWarningObserver observer)
        {
            return m_checkPinResolved.Attach(observer);
        }

        #endregion
    }
}
