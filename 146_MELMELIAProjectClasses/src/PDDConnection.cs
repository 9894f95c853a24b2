/*
 * Holds the logic shared by PDD connections between two pins of a component. Each subclass
 * supplies three delegates in its constructor that say how to create, connect and remove its
 * connector type. Resolve runs the check collection, whose pin-not-found check resolves both pins
 * and then either creates and connects the connector or records a warning. Detach undoes the
 * connection and clears that warning. PddConnectionAttribute carries the verb text that GetVerb
 * reads for each PDDConnType value.
 */
using System;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.Locale;
using MELMELIA.NetClasses;
using MELMELIA.Reflection;
using MELMELIA.ProjectClasses.Connections;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Base class for the PDD connection capabilities this app may add to a
    /// UUT component.
    /// </summary>
    public abstract class PddConnection<T> : PinConnection<T>, IPddConnection where T : NCConnectorBase
    {
        protected delegate T CreateConnectionDelegate(NCPin from, NCPin to);

        protected delegate void MakeConnectionDelegate(T cnxn, ConnectorResolveContext context);

        protected delegate void RemoveConnectionDelegate(T cnxn);

        /// <summary>
        /// These delegates are left unset here and are assigned by each subclass constructor.
        /// ResolveCnxnsAndCheck calls the first two without a null test.
        /// </summary>
        protected CreateConnectionDelegate CreateConnection { get; set; }
        protected MakeConnectionDelegate AddConnection { get; set; }
        protected RemoveConnectionDelegate RemoveConnection { get; set; }

        public PDDConnType ConnType { get; }

        public PinRef PinFrom => m_connectFrom;

        public PinRef PinTo => m_connectTo;

        private readonly ConnectionPDDWarningCheck m_pinNotFoundWarning;

        protected PddConnection(PinRef connectFrom, PinRef connectTo, PDDConnType connType)
            : base(connectFrom, connectTo)
        {
            ConnType = connType;

            m_pinNotFoundWarning = new ConnectionPDDWarningCheck(ResolveCnxnsAndCheck);
            m_allChecks.Add(m_pinNotFoundWarning);
        }

        /// <summary>
        /// Does nothing once the connection is resolved, so repeated checks keep the existing
        /// connector.
        /// </summary>
        private bool ResolveCnxnsAndCheck(ConnectorResolveContext context, ConnectPDD pdd)
        {
            if (!Resolved)
            {
                Project project = context.Project;
                NCComponent component = context.Component;

                // Because of ??, the to pin is resolved only when the from pin resolved without
                // error, and the warning reports whichever error came first.
                var error = m_connectFrom.Resolve(project, component, context.Board)
                 ?? m_connectTo.Resolve(project, component, context.Board);
                if (error == null)
                {
                    m_connector = CreateConnection(m_connectFrom.NCPin, m_connectTo.NCPin);
                    AddConnection(m_connector, context);
                    Resolved = true;
                }
                else
                {
                    Warning warning = new Warning(WarningId.ConnectPinNotFound, component.ToLink()
                    , m_connectFrom.Pin, component.ToLink(), m_connectTo.Pin, error.Message);

                    // The detail is added only when this connection has a known location. It
                    // carries the PDD file's location and a description such as "Joins pins ...
                    // and ...".
                    if (!Location.IsEmpty)
                    {
                        string description =
                            $"{Location}: {ConnType.GetDescriptionMessage(PinFrom.ToDescriptor(), PinTo.ToDescriptor())}.";
                        warning.AddDetail(new ErrorDetail(pdd.Location, description,
                            component.SuppressWarnings));
                    }
                    m_pinNotFoundWarning.Warning = warning;
                }
            }
            return Resolved;
        }

        public virtual PddCompatVersion CompatVersion => PddCompatVersion.Base;

        #region IPDDConnection members
        public override string ConnectFrom => m_connectFrom.DisplayName;

        public override string ConnectTo => m_connectTo.DisplayName;

        public abstract bool Equals(IPddConnection other);

        /// <summary>
        /// Resolved becomes the combined result of every check in the collection, which overwrites
        /// the value the pin check set.
        /// </summary>
        public virtual bool Resolve(ConnectorResolveContext context, ConnectPDD pdd)
        {
            m_pinNotFoundWarning.SetCheckProperties(context, pdd);
            Resolved = m_allChecks.CheckAll();
            return Resolved;
        }
        #endregion

        #region IConnection members

        public override void Detach()
        {
            // Then detach any new connections
            if (Resolved)
            {
                Resolved = false;
                // Removal runs only when a removal delegate is set and the from pin has an NCPin.
                // base.Detach and the clearing of the warning run in every case.
                if ((RemoveConnection != null) && (m_connectFrom.NCPin != null) && (m_connectTo != null))
                    RemoveConnection(m_connector);
            }
            base.Detach();

            m_pinNotFoundWarning.Warning = null;
        }
        #endregion
    }

    /// <summary>
    /// This attribute enables the attachment of verb strings to PDDConnType values,
    /// to convert the latter to text strings matching those that may appear in
    /// .xjpdd and .melmelia files.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    class PddConnectionAttribute : Attribute
    {
        public string Verb { get; }

        public PddConnectionAttribute(string verb)
        {
            Verb = verb;
        }
    }
}
