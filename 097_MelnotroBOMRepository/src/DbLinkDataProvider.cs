/*
 * Finds the database table link for a component. GetTableForPart works out the component's library
 * identifier and asks the shared integrated library manager where that library lives. It then
 * tries the document at that path, and after a miss there it tries every other available database
 * library. Without an identifier it asks the project's own database link document instead. The
 * project link and library list are resolved lazily and kept per instance until InvalidateCache
 * replaces them, while the library manager is loaded once and shared by all instances.
 */
namespace Melnotro.BOM.Repository
{
    using System;
    using System.Collections.Generic;
    using DXP;
    using RT_Library;
    using RT_ClientServerInterface;
    using RT_IntegratedLibrary;
    using RT_Workspace;

    internal sealed class DbLinkDataProvider
    {
        /// <summary>
        /// Static, so all providers share one manager, created on first access; it may be null, and
        /// both places that use it check for that.
        /// </summary>
        private static readonly Lazy<IIntegratedLibraryManager> integratedLibraryManager = new Lazy<IIntegratedLibraryManager>(() => EDP.Utils.LoadIntegratedLibraryManager());

        private readonly Func<IProject> getProject;
        /// <summary>
        /// Not readonly because InvalidateCache swaps in new Lazy instances, so the next lookup
        /// resolves the project link and library list again.
        /// </summary>
        private Lazy<IDatabaseLinkDocument> databaseLink;
        private Lazy<IEnumerable<IDatabaseLibDocument>> databaseLibraries;

        public DbLinkDataProvider(Func<IProject> projectProvider)
        {
            getProject = projectProvider;
            InvalidateCache();
        }

        /// <summary>
        /// Returns null when any lookup sets canceled or when no source yields a link; canceled is
        /// checked right after each lookup, so a cancellation stops the search before another
        /// document is tried.
        /// </summary>
        public ITableLink GetTableForPart(IComponent component, IComponentVariation variation, ref bool canceled)
        {
            IPartProperties partPropertiesValue = component as IPartProperties;
            IPartProperties partProperties = component as IPartProperties;
            // A component that isn't IPartProperties gets an undefined kind and a null design item
            // id, so it always ends on the project-link branch below.
            TLibIdentifierKind tLibIdentifierKind = (component is IPartProperties partProperties2) ? partProperties2.DM_LibIdentifierKind() : TLibIdentifierKind.eLibIdentifierKindUndefined;
            TLibIdentifierKind libIdentifierKind = tLibIdentifierKind;
            string libraryIdentifier = partPropertiesValue?.DM_LibraryIdentifier();
            string designItemId = partProperties?.DM_DesignItemID();
            // Without a stored identifier, the kind and identifier are derived from the source
            // library name plus the component's Table parameter; the design item id is not derived
            // again.
            if (string.IsNullOrEmpty(libraryIdentifier))
            {
                string sourceLibraryName = component.DM_SourceLibraryName();
                if (!string.IsNullOrEmpty(sourceLibraryName))
                {
                    libIdentifierKind = EdpUtils.GetLibIdentifierKindFromIdentifier(sourceLibraryName);
                    libraryIdentifier = EdpUtils.CalculateLibraryIdentifier(libIdentifierKind, sourceLibraryName, component.DM_GetStringParameterValue("Table"));
                }
            }

            string path, identifier;
            // A missing manager, identifier or design item id, or a failed search, clears both
            // outputs so the project link is used instead.
            if (IntegratedLibraryManager == null || string.IsNullOrEmpty(libraryIdentifier) 
                || string.IsNullOrEmpty(designItemId) 
                || !IntegratedLibraryManager.FindLibraryInformation(libIdentifierKind, libraryIdentifier, designItemId, out path, out identifier))
            {
                path = "";
                identifier = "";
            }
            // With a blank identifier only the project's database link is asked; if the project
            // has none the result is null.
            if (string.IsNullOrWhiteSpace(identifier))
            {
                ITableLink tableLink = DatabaseLink?.LookUpValues_Comp(component, variation, ref canceled);
                if (canceled)
                {
                    return null;
                }

                return tableLink;
            }

            // Reuses the document the client already holds at that path, or else opens it with the
            // kind inferred from the path; if neither gives a database link document this step is
            // skipped.
            IDatabaseLinkDocument dbLinkDoc = (GlobalVars.Client.GetDocumentByPath(path) as IDatabaseLinkDocument);
            if (dbLinkDoc == null)
            {
                dbLinkDoc = (GlobalVars.Client.OpenDocument(GlobalVars.Client.GetDocumentKindFromDocumentPath(path), path) as IDatabaseLinkDocument);
            }

            if (dbLinkDoc != null)
            {
                ITableLink tableLink = dbLinkDoc.LookUpValues_Comp(component, variation, ref canceled);
                if (canceled)
                {
                    return null;
                }

                if (tableLink != null)
                {
                    return tableLink;
                }
            }

            // Skips the library whose file name matches path, ignoring case; a library that isn't
            // also an IDatabaseLinkDocument gives null and is passed over.
            foreach (IDatabaseLibDocument other in DatabaseLibraries)
            {
                if (!other.GetFileName().Equals(path, StringComparison.OrdinalIgnoreCase))
                {
                    ITableLink tableLink = (other as IDatabaseLinkDocument)?.LookUpValues_Comp(component, variation, ref canceled);
                    if (canceled)
                    {
                        return null;
                    }

                    if (tableLink != null)
                    {
                        return tableLink;
                    }
                }
            }

            return null;
        }

        public void InvalidateCache()
        {
            // getProject is called inside the lambda, so the project is read when the link is
            // first needed, not when the cache is reset.
            databaseLink = new Lazy<IDatabaseLinkDocument>(() => GetDatabaseLink(getProject()));
            databaseLibraries = new Lazy<IEnumerable<IDatabaseLibDocument>>(GetDatabaseLibraries);
        }

        private IDatabaseLinkDocument DatabaseLink => databaseLink.Value;

        private IEnumerable<IDatabaseLibDocument> DatabaseLibraries => databaseLibraries.Value;

        private static IIntegratedLibraryManager IntegratedLibraryManager => integratedLibraryManager.Value;

        /// <summary>
        /// Null for no project or a Free Documents project; otherwise the first DATABASELINK
        /// logical document, opened if needed, is the answer even if its cast fails, and later ones
        /// aren't examined.
        /// </summary>
        private static IDatabaseLinkDocument GetDatabaseLink(IProject project)
        {
            if (project == null)
            {
                return null;
            }

            if (string.Equals(project.DM_ObjectKindString(), "Free Documents", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            int logicalDocumentCount = project.DM_LogicalDocumentCount();
            for (int i = 0; i < logicalDocumentCount; i++)
            {
                IDocument document = project.DM_LogicalDocuments(i);
                if (document != null && document.DM_DocumentKind() == "DATABASELINK")
                {
                    string documentFullPath = document.DM_FullPath();

                    var serverDocument = GlobalVars.Client.GetDocumentByPath(documentFullPath);
                    if(serverDocument == null)
                    {
                        serverDocument = GlobalVars.Client.OpenDocument("DATABASELINK", documentFullPath);
                    }

                    return serverDocument as IDatabaseLinkDocument;
                }
            }

            return null;
        }

        /// <summary>
        /// Built in full on first access: each available library path gets its kind from the path
        /// and its document name from the manager, and only DATABASELIB documents are kept, reused
        /// or opened. With no manager the list is empty.
        /// </summary>
        private static IEnumerable<IDatabaseLibDocument> GetDatabaseLibraries()
        {
            List<IDatabaseLibDocument> list = new List<IDatabaseLibDocument>();
            if (IntegratedLibraryManager == null)
            {
                return list;
            }

            int availableLibraryCount = IntegratedLibraryManager.AvailableLibraryCount();
            for (int i = 0; i < availableLibraryCount; i++)
            {
                string availableLibraryPath = IntegratedLibraryManager.AvailableLibraryPath(i);
                TLibIdentifierKind libIdentifierKindFromIdentifier = EdpUtils.GetLibIdentifierKindFromIdentifier(availableLibraryPath);

                if (IntegratedLibraryManager.FindLibraryInformation(libIdentifierKindFromIdentifier, availableLibraryPath, "", out var documentName, out var _) 
                    && GlobalVars.Client.GetDocumentKindFromDocumentFileName(documentName, false) == "DATABASELIB")
                {
                    var serverDocument = GlobalVars.Client.GetDocumentByPath(documentName);
                    if(serverDocument == null)
                    {
                        serverDocument = GlobalVars.Client.OpenDocument("DATABASELIB", documentName);
                    }

                    if(serverDocument is IDatabaseLibDocument databaseLibraryDocument)
                    {
                        list.Add(databaseLibraryDocument);
                    }
                }
            }

            return list;
        }
    }
}
