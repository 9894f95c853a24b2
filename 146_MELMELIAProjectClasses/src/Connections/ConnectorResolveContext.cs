/*
 * Carries the project, board and optional component into resolve methods, and sends each
 * connection either straight away or into a shared batch. While StartMassConnect is active,
 * Connect calls only queue connectors. Disposing the object it returns runs EndMassConnect, which
 * passes the whole queue to NCConnector.MassConnect in one call. Contexts made by
 * CreateForComponent share the same ResolveMassConnector, so a batch started on one context also
 * collects connections made through the contexts derived from it.
 */
namespace MELMELIA.ProjectClasses.Connections
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using NetClasses;
    using Common;

    /// <summary>
    /// An object to pass information into connector "Resolve" methods
    /// </summary>
    public class ConnectorResolveContext
    {
        public Project Project { get; }
        public NCBoard Board { get; }
        public NCComponent Component { get; }
        readonly ResolveMassConnector m_connectionConnector;

        public ConnectorResolveContext(Project project, NCBoard contextBoard) : this(project, contextBoard, null) { }

        public ConnectorResolveContext(Project project, NCBoard contextBoard, NCComponent contextComponent) : this(project, contextBoard, contextComponent, new ResolveMassConnector()) { }

		/// <summary>
		/// Private so that only CreateForComponent can pass on an existing connector; the public
		/// constructors each create a new one.
		/// </summary>
		ConnectorResolveContext(Project project, NCBoard contextBoard, NCComponent contextComponent, ResolveMassConnector connector)
        {
            this.Project = project;
            this.Board = contextBoard;
            this.Component = contextComponent;
            m_connectionConnector = connector;
        }

		public ConnectorResolveContext CreateForComponent(NCComponent component)
		{
			return new ConnectorResolveContext(Project, Board, component, m_connectionConnector);
		}

        public IDisposable StartMassConnect()
        {
            return m_connectionConnector.StartMassConnect();
        }

        public void Connect(IEnumerable<NCConnector> connectors)
        {
            m_connectionConnector.Connect(connectors);
        }
        public void Connect(NCConnector connector)
        {
            m_connectionConnector.Connect(connector);
        }

        class ResolveMassConnector
        {
            List<NCConnector> m_connectors;
            bool m_groupingConnections;

            public IDisposable StartMassConnect()
            {
                // A nested start returns a do-nothing disposable, so only disposing the outermost
                // one flushes the batch.
                if (m_groupingConnections)
                    return new ActionDisposable(() => { });

                // The list is created on the first batch and then reused, because EndMassConnect
                // clears it rather than dropping it.
                if (m_connectors == null)
                    m_connectors = new List<NCConnector>();

                m_groupingConnections = true;
                return new ActionDisposable(() => EndMassConnect());
            }

            public void Connect(IEnumerable<NCConnector> connectors)
            {
                // Outside a batch the connectors are copied to a list and mass-connected at once;
                // inside one, AddRange reads them now and connects them later.
                if (m_groupingConnections)
                    m_connectors.AddRange(connectors);
                else
                    NCConnector.MassConnect(connectors.ToList());
            }
            public void Connect(NCConnector connector)
            {
                if (m_groupingConnections)
                    m_connectors.Add(connector);
                else
                    ((NCConnectionBase)connector).Connect();
            }

            void EndMassConnect()
            {
                // Flushes, then empties the queue, then leaves grouping mode, so the next
                // StartMassConnect begins with an empty list.
                NCConnector.MassConnect(m_connectors);
                m_connectors.Clear();
                m_groupingConnections = false;
            }
        }
    }
}
