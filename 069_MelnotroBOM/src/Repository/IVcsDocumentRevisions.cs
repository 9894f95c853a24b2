using System;

namespace Melnotro.BOM.Repository
{
    /// <summary>
    /// Defines some revision information that VCS supports for documents.
    /// </summary>
    public interface IVcsDocumentRevision
    {
        /// <summary>
        /// Version strings in the "X.Y" format, as a whole this string identifies the code in the range
        /// of the repository. Code could be worked from file (by checking it out) or from the repository itself.
        /// </summary>
        string Revision { get; }

        /// <summary>
        /// The user login of the person who created this revision.
        /// </summary>
        string UserName { get; }

        /// <summary>
        /// The check-in comment that was supplied at commit time by the person who created the revision.
        /// </summary>
        string Comment { get; }

        /// <summary>
        /// Date and time when the commit was made.
        /// </summary>
        DateTime DateTime { get; }
    }

    /// <summary>
    /// Provides revision information about documents under VCS control.
    /// The set of versions to query is dependent on currently used compilation domain of VCS.
    /// So, if there is a change in the database - that won't count until check-in events are fired.
    /// If there is a change in Vault and Vault object is queried - changes will be taken into account nevertheless.
    /// </summary>
    public interface IVcsDocumentRevisions
    {
        /// <summary>
        /// Returns the revision information about the document.
        /// </summary>
        /// <param name="documentPath">
        /// Full name of document file. It is accounted that changes are not flushed to Project file, so there is no checks whether document resides within project.
        /// </param>
        IVcsDocumentRevision GetRevision(string documentPath);

        /// <summary>
        /// Drops internal cache of revision.
        /// </summary>
        void Invalidate();
    }
}
