/*
 * Binds a PDD file to a single device reference and turns it into netlist connectors. Resolve runs
 * a collection of two checks: the reference check resolves the device, marks its component with
 * the PDDFile flag and instantiates the file's connections against a context for that component,
 * and the voltage-domain check runs alongside it. The stored observers are attached to the
 * instantiated connections, and the item is marked resolved, only when CheckAll returns true.
 * Detach removes the component flag, detaches each connection and the reference, and clears both
 * check errors so that a later Resolve starts over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses.Connections;
using MELMELIA.ProjectClasses.ExternalHardware;

namespace MELMELIA.ProjectClasses
{
    public partial class ConnectPDD : IConnectionListItem, IEquatable<ConnectPDD>, IProjectFile
    {
        /// <summary>
        /// Reference goes through AgainstNull, the filename is stored as a clone, and the PDD file
        /// object is kept as passed.
        /// </summary>
        public ConnectPDD(DeviceRef reference, PDDFile file, MelmeliaFile filename)
        {
            Reference = reference.AgainstNull(nameof(reference));
            Filename = filename.Clone();
            PDDFile = file;

            // The two check fields are assigned inside the collection's argument list, so the
            // fields and the collection hold the same check objects; Resolve sets the context on
            // the fields and runs them through the collection.
            m_allChecks = new CheckCollection(
                m_checkReferenceResolved = new ConnectionErrorCheck(ResolveReferenceAndCheck),
                m_checkVoltageDomains = new ConnectionErrorCheck(CheckVoltageDomains));
        }
        
        public static string DefaultDescriptor { get; } = typeof(PDDFile).Name;
        
        public DeviceRef Reference { get; }
        public PDDFile PDDFile { get; set; }

        public bool NoWarn { get; set; }
        
        #region IPreambleItem

        /// <summary>
        /// Source position of the item; it is attached to the error raised when the device
        /// reference fails to resolve.
        /// </summary>
        public FileLocation Location { get; set; }

        private string m_note = "";
        public string Note
        {
            get => m_note;
            set => m_note = value.AgainstNull(nameof(value));
        }

        #endregion
        #region IConnectionListItem

        public MelmeliaFile Filename { get; }

        #endregion
        #region IConnection

        public bool FromExternalHardwareFile { get; set; }

        #endregion

        private readonly ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();

        #region IHasKey

        private static int m_nextkey;
        /// <summary>
        /// Each instance takes the next value of a static counter, so keys differ within a process:
        /// the first two instances get the full type name followed by 0 and then by 1. A clone also
        /// takes a new key.
        /// </summary>
        public string Key { get; } =  $"{typeof(ConnectPDD)}{m_nextkey++}";

        #endregion

        #region IEquatable

        /// <summary>
        /// Identity is the device reference plus the filename; the PDD file, note and NoWarn are
        /// not compared, and GetHashCode combines the same two values.
        /// </summary>
        public bool Equals(ConnectPDD other)
        {
            if (other is null)
                return false;

            return Reference.Equals(other.Reference)  &&  Filename.Equals(other.Filename);
        }

        public bool Equals(IConnectionListItem item) => Equals(item as ConnectPDD);

        public override bool Equals(object obj) => Equals(obj as ConnectPDD);

        public override int GetHashCode() => HashCode.Combine(Reference, Filename);

        #endregion

        /// <summary>
        /// False until the reference has resolved and the file's connections were instantiated;
        /// after that, true if any of them is a PDDPullPins.
        /// </summary>
        public bool HasPullConnection
        {
            get
            {
                if (m_pddFileConnections == null)
                    return false;

                return m_pddFileConnections
                    .OfType<PDDPullPins>()
                    .Any();
            }
        }

        /// <summary>
        /// Returns true at once while a component is held, so a Resolve retried after a failing
        /// voltage check neither resolves the reference nor instantiates the file again. On success
        /// the PDDFile flag is OR-ed into the component type, leaving its other flags intact. On
        /// failure the error carries Location and the Layout screen, and false is returned.
        /// </summary>
        private bool ResolveReferenceAndCheck(ConnectorResolveContext context)
        {
            if (Resolved || m_nccomponent != null)
                return true;

            m_checkReferenceResolved.Error = null;

            Error resolvingError = Reference.Resolve(context.Project, context.Board);
            
            if (resolvingError == null)
            {
                m_nccomponent = Reference.NCComponent;
                m_nccomponent.ComponentType |= NCCompType.PDDFile;
                m_nccomponent.SuppressWarnings = NoWarn;

                ConnectorResolveContext ctx = context.CreateForComponent(m_nccomponent);

                // This list feeds Connections, HasPullConnection, observer attachment and Detach.
                m_pddFileConnections = PDDFile.Instantiate(ctx, this);
                
                return true;
            }
            else
            {
                Resolved = false;
                m_checkReferenceResolved.Error = resolvingError.Modify(location: Location).AddScreen(ScreenId.Layout);
                return Resolved;
            }
        }

        private readonly CheckCollection    m_allChecks;
        private readonly ConnectionErrorCheck m_checkReferenceResolved;
        private readonly ConnectionErrorCheck m_checkVoltageDomains;

        public void Check() => m_allChecks.CheckAll();

        private IEnumerable<IPddConnection> m_pddFileConnections;

        private NCComponent m_nccomponent;
        
        
        public override string ToString() => $"{{ConnectPDD: {Reference.DisplayName} => {PDDFile.Filename}}}";
        
        #region IConnection
        
        /// <summary>
        /// Empty until Resolve succeeds; after that it holds the connectors of every instantiated
        /// connection, with null entries dropped.
        /// </summary>
        public IEnumerable<NCConnectorBase> Connections => Resolved ? GetConnections() : Enumerable.Empty<NCConnectorBase>();

        private IEnumerable<NCConnectorBase> GetConnections()
        {
            return m_pddFileConnections.SelectMany(cnxn => cnxn.Connections)
                                        .Where(cnxn => cnxn != null);
        }
        
        /// <summary>
        /// Unlike Connections, this returns the raw instantiated list, which is null before the
        /// reference has resolved.
        /// </summary>
        public IEnumerable<IConnection> PDDConnections => m_pddFileConnections;

        
        /// <summary>
        /// A PDD attaches to one device, so both ends report that device's reference.
        /// </summary>
        public string ConnectFrom => Reference.Reference;

        public string ConnectTo => Reference.Reference;
        
        
        /// <summary>
        /// The copy gets a cloned reference, file and filename, plus NoWarn and Note. Location,
        /// FromExternalHardwareFile, PreviouslySaved and the resolution state are not carried over,
        /// and the copy receives a new Key.
        /// </summary>
        public IConnection Clone()
        {
            return new ConnectPDD(Reference.Clone(), PDDFile.Clone(), Filename.Clone())
            {
                NoWarn = NoWarn,
                Note = Note
            };
        }
        
        #endregion
        #region IErrorDisplayable Members

        public FormattableString ErrorDisplay(bool displayBoardName)
        {
            DeviceDescriptor desc = Reference.ToDescriptor();
            desc.DisplayBoardName = displayBoardName;
            return $"{desc.ToLink()}";
        }

        #endregion

        #region IResolvable Members

        /// <summary>
        /// The context is stored in both checks before they run, because the checks take their
        /// context from there. Observers registered earlier through Attach reach the instantiated
        /// connections only once all checks pass.
        /// </summary>
        public bool Resolve(ConnectorResolveContext context)
        {
            if (Resolved )
                return true;

            m_checkReferenceResolved.SetCheckProperties(context);
            m_checkVoltageDomains.SetCheckProperties(context);

            if (m_allChecks.CheckAll())
            {
                foreach (var cnxn in m_pddFileConnections)
                    m_observers.AttachAllTo(cnxn);
                Resolved = true;
            }

            return Resolved;
        }

        /// <summary>
        /// Only a held component means there is something to undo: the PDDFile flag is masked out
        /// of its type, and each connection and the reference are detached. Both check errors are
        /// cleared whether or not anything was resolved.
        /// </summary>
        public void Detach()
        {
            if (m_nccomponent != null)
            {
                m_nccomponent.ComponentType = m_nccomponent.ComponentType &~ NCCompType.PDDFile;
                foreach (var cnxn in m_pddFileConnections)
                    cnxn.Detach();
                Reference.Detach();
                m_nccomponent = null;
                Resolved = false;
            }

            m_checkReferenceResolved.Error = null;
            m_checkVoltageDomains.Error = null;
        }

        public bool Resolved { get; private set; }
        
        #endregion
        
        #region IConnectionListItem
        
        public bool IsOnBoard(Board board)
        {
            return IsOnBoard(board, board.OnlyBoardInProject);
        }

        public bool IsValidForBoard(Board board)
        {
            return IsOnBoard(board, true);
        }
        
        /// <summary>
        /// A reference without a board name counts as on the board when onlyBoardInProject is set;
        /// otherwise the names must compare equal. IsValidForBoard always passes true, so a
        /// reference with no board name is valid for any board, while IsOnBoard accepts it only
        /// when board.OnlyBoardInProject is true.
        /// </summary>
        private bool IsOnBoard(Board board, bool onlyBoardInProject)
        {
            if (Reference == null)
                return false;

            if ((Reference.BoardName == null) && onlyBoardInProject)
                return true;

            return String.Compare(Reference.BoardName, board.Name) == 0;
        }

        /// <summary>
        /// Renames only when the reference's board name equals prevBoardName.
        /// </summary>
        public void RenameBoard(string prevBoardName, string newBoardName)
        {
            if (this.Reference.BoardName == prevBoardName)
            {
                this.Reference.RenameBoard(newBoardName);
            }
        }
        
        public bool IsIntraBoardCnxn => true;

        public string ConnectFromWithoutBoard => Reference.Reference;

        public string ConnectToWithoutBoard => Reference.Reference;
        
        /// <summary>
        /// A PDD connection cannot be switched off: Enabled is always true, and Enable and Disable
        /// do nothing.
        /// </summary>
        public bool Enabled => true;
        
        public bool PreviouslySaved { get; set; }

        public void Enable()
        {
        }

        public void Disable()
        {
        }
        
        #endregion

        #region IErrorAndWarningObservable
        
        /// <summary>
        /// The observer is stored so that Resolve can attach it to connections instantiated later.
        /// It is also attached now to any connections already present, and the result of attaching
        /// it to the checks is returned.
        /// </summary>
        public bool Attach(IErrorAndWarningObserver observer)
        {
            m_observers.Add(observer);

            foreach (IPddConnection cnxn in m_pddFileConnections ?? Enumerable.Empty<IPddConnection>())
                cnxn.Attach(observer);

            return m_allChecks.Attach(observer);
        }
        
        #endregion

        #region IProjectFile

        public void Accept(ProjectFileVisitor visitor) => visitor.Visit(this);

        #endregion
    }
}
