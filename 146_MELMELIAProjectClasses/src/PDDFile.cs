using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.Preamble;
using MELMELIA.ProjectClasses.Connections;
using MELMELIA.ProjectClasses.Writing;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Representation of a .PDD file to MelmeLia.
    /// </summary>
    public class PDDFile : IHasKey, IDeepEquatable<PDDFile>, IErrorAndWarningObservable, IEnumerable<IPddConnection>
    {
        private MelmeliaFile m_file;
        /// <summary>
        /// Filename associated with this instance. No closer information is available.
        /// </summary>
        public MelmeliaFile Filename
        {
            get => m_file;
            // The filename is never null. It supplies the Key, the hash code and the compatibility
            // info.
            set => m_file = value ?? throw new ArgumentNullException();
        }

        /// <summary>
        /// Returns a key for this instance for sorting purposes, based on the filename.
        /// </summary>
        public string Key => Filename.Key;

        /// <summary>
        /// Description block, as read from file.
        /// </summary>
        public string Description { get; set; } = "";

        /// <summary>
        /// Returns the compatibility version of the PDD file, where this is the maximum 
        /// compatibility level of any item on the connection list.
        /// </summary>
        public PddCompatVersion CompatVersion =>
            EnumerateCompatVersionInfo().Max();

        private string m_header = "";
        /// <summary>
        /// Header directive (all those lines beginning with an '@') left unread.
        /// Needed so the file can be written out without losing directives such as
        /// '@state' which originate with the Scan Library Maker tool.
        /// </summary>
        public string Header
        {
            get => m_header;
            internal set => m_header = value ?? throw new ArgumentNullException();
        }

        private readonly List<IPddConnection> m_cnxns = new List<IPddConnection>();
        /// <summary>
        /// Enumerates the connections available for this board.
        /// </summary>
        public IEnumerable<IPddConnection> Connections => m_cnxns;

        /// <summary>
        /// This property is only set on files returned by ReadPDDFile. Other logic then sets it
        /// to anull reference when it checks file using CheckPDDFile.
        /// </summary>
        public bool ParseFailed => ParseError != null;

        public Error ParseError { get; internal set; }

        // To support connection accumulation then re-evaluation
        private readonly ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();

        public PDDFile(MelmeliaFile filename)
        {
            Filename = filename ?? throw new ArgumentNullException("filename");
        }

        /// <summary>
        /// Adds et PDD connection to the list.
        /// </summary>
        public void AddConnection(IPddConnection cnxn)
        {
            // Duplicates by Equals are skipped, and so are connections whose two ends display the
            // same text ignoring case. Skipped items get no observers.
            if (!m_cnxns.Contains(cnxn) && !string.Equals(cnxn.ConnectFrom, cnxn.ConnectTo, StringComparison.OrdinalIgnoreCase))
            {
                m_cnxns.Add(cnxn);
                // New connections receive every observer already attached to the file, so later
                // additions report errors the same way.
                m_observers.AttachAllTo(cnxn);
            }
        }

        /// <summary>
        /// Adds et PDD connection to the list.
        /// </summary>
        public void Add(IPddConnection cnxn) => AddConnection(cnxn);

        /// <summary>
        /// Removes all connections from dictionary so that dictionaries can be updated.
        /// </summary>
        public void ClearConnections()
        {
            // Observers stay registered, so connections added afterwards are attached to them
            // again.
            m_cnxns.Clear();
        }

        /// <summary>
        /// Make new connections to given component from PDD connections.
        /// </summary>
        public IEnumerable<IPddConnection> Instantiate(ConnectorResolveContext context, ConnectPDD pdd)
        {
            List<IPddConnection> resolvedConnections = new List<IPddConnection>();
            foreach (var c in m_cnxns)
            {
                // Each connection is cloned before resolving, so the file's own list stays
                // unresolved and can be instantiated for many components. The clones are returned
                // even when resolving fails.
                var resolvedConnection = c.Clone() as IPddConnection;
                resolvedConnection.Resolve(context, pdd);
                resolvedConnections.Add(resolvedConnection);
            }
            return resolvedConnections;
        }

        /// <summary>
        /// Write the set of connections stored in the arg back out to a .xjpdd file in the given directory.
        /// </summary>
        public void Write(string directory)
        {
            PddFileWriter writer = new PddFileWriter(this);
            writer.Write(directory);
        }

        /// <summary>
        /// Returns an enumeration of all <see cref="PddCompatVersion"/> values that
        /// this .pdd file utilises due to connections it makes.
        /// </summary>
        public IEnumerable<CompatVersionInfo<PddCompatVersion>> EnumerateCompatVersionInfo()
        {
            // Base is always included, so Max has an element even when there are no connections.
            // An empty file is therefore at Base level.
            yield return PddCompatVersion.Base.ToInfo();
            foreach (IPddConnection cnxn in m_cnxns)
            {
                yield return cnxn.CompatVersion.ToInfo(new[] { Filename.FileName });
            }
        }

        /// <summary>
        /// Implementation of deep equality check method.
        /// </summary>
        public bool DeepEquals(PDDFile other)
        {
            if (other == null)
                return false;

            if (!Filename.Equals(other.Filename))
                return false;

            if (Description != other.Description)
                return false;

            if (CompatVersion != other.CompatVersion)
                return false;

            if (Header != other.Header)
                return false;

            // The two lists are compared as sets using Equals, after checking the counts match.
            // Order does not matter.
            if (m_cnxns.Count != other.m_cnxns.Count)
                return false;

            foreach (var cnxn in m_cnxns)
            {
                if (!other.m_cnxns.Contains(cnxn))
                    return false;
            }

            foreach (var cnxn in other.m_cnxns)
            {
                if (!m_cnxns.Contains(cnxn))
                    return false;
            }

            return true;
        }

        /// <inheritdoc/>
        public override int GetHashCode() => Filename.GetHashCode();

        /// <summary>
        /// Returns a copy of this instance, not sharing any state with the original.
        /// </summary>
        public PDDFile Clone()
        {
            var f = new PDDFile(Filename)
            {
                Description = Description,
                Header = Header
            };
            foreach (var c in m_cnxns)
            {
                // Connections are cloned and re-added through AddConnection, so the same duplicate
                // filter applies. Observers are not copied.
                f.AddConnection(c.Clone() as IPddConnection);
            }
            return f;
        }

        public override string ToString()
        {
            return "{PDDFile: " + (string)Filename + "}";
        }

        /// <inheritdoc/>
        public bool Attach(IErrorAndWarningObserver observer)
        {
            // An observer that is already registered returns false and is not attached again.
            if (m_observers.Add(observer))
            {
                foreach (IPddConnection connection in m_cnxns)
                    connection.Attach(observer);
                return true;
            }
            return false;
        }

        IEnumerator<IPddConnection> IEnumerable<IPddConnection>.GetEnumerator() => m_cnxns.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => m_cnxns.GetEnumerator();
    }
}
