namespace MELMELIA.ProjectClasses.Identifiers
{
    /// <summary>
    /// An interface for handling each type of identifier.
    /// </summary>
    public interface IIdentifierVisitor
    {
        /// <summary>
        /// One method for each concrete identifier type; a new type needs a new method here.
        /// </summary>
        void VisitFileIdentifier(FileIdentifier id);
        void VisitLogicIdentifier(LogicIdentifier id);
        void VisitLibraryIdentifier(XJEaseLibraryIdentifier id);
    }
}
