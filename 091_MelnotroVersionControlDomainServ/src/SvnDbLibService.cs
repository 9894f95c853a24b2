/*
 * Locates SVN database library documents and maps their repository search places onto folders
 * under the local working folder taken from vcsPreferences. GetLibrarySearchPath splits a
 * document's search path string into repository places. Each place is turned into a relative
 * directory by removing the repository URL and URL-decoding the rest, then joined with the working
 * folder. The joined folder is either compared with a DXP document's path or returned as a local
 * folder. SVNDblibDoc_GetSVNDblibDocForDocument scans the WorkspaceManager module's documents and
 * uses that comparison to pick a match.
 */
namespace Melnotro.VersionControl.DomainServices
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Web;
    using Contracts.Interfaces;
    using RT_ClientServerInterface;
    using RT_VcsInterfaces;

    /// <summary>
    /// Operations and data helpers for SVNDBLib VCS
    /// </summary>
    public class SvnDbLibService : ISvnDbLibService
    {
        /// <summary>
        /// Passed to client.GetServerModuleByName to find the module whose documents are scanned
        /// for svndblib documents.
        /// </summary>
        private const string WorkspaceManagerModuuleName = "WorkspaceManager";

        private readonly IClient                        client;
        private readonly IVcsPreferences                vcsPreferences;

        public SvnDbLibService(IClient client, IVcsPreferences vcsPreferences)
        {
            this.client         = client;
            this.vcsPreferences = vcsPreferences;
        }

        /// <summary>
        /// Gets svndblib document by dxp document
        /// </summary>
        /// <param name="dxpDocument">Any DXP document</param>
        /// <returns>Svndblib document that points to any DXP document.</returns>
        public IDXPSVNDatabaseLibDocument SVNDblibDoc_GetSVNDblibDocForDocument(IDXPDocument dxpDocument)
        {
            // When client is set, dxpDocument must not be null. A path the client does not resolve
            // to a document returns null before any module lookup.
            if (client?.GetDocumentByPath(dxpDocument.DM_FullPath()) == null)
            {
                return null;
            }

            var wmServerModule = client?.GetServerModuleByName(WorkspaceManagerModuuleName);

            if (wmServerModule == null)
            {
                return null;
            }

            // The document count is read once. The first svndblib document whose working folders
            // contain the DXP document wins, so the module's document order decides between
            // several matches.
            for (int i = 0, count = wmServerModule.GetDocumentCount(); i < count; i++)
            {
                var document = wmServerModule.GetDocuments(i);

                if (document is IDXPSVNDatabaseLibDocument svnDbLibDocument && SVNDblibDoc_IsDocInSVNDBlibWorkingFolder(dxpDocument, svnDbLibDocument))
                {
                    return svnDbLibDocument;
                }
            }

            return null;
        }

        /// <summary>
        /// Verify if document is in directory specified by working directory folder and repository URL folder (both properties of svndblib document)
        /// </summary>
        /// <param name="document">DXP document to check</param>
        /// <param name="svnDbLibDocument">Svndblib document for specified dxp document</param>
        /// <returns>True if dxp document is in directory specified by working directory folder and repository URL folder</returns>
        public bool SVNDblibDoc_IsDocInSVNDBlibWorkingFolder(IDXPDocument document, IDXPSVNDatabaseLibDocument svnDbLibDocument)
        {
            var repositoryURL = svnDbLibDocument.GetRepositoryURL();

            var librarySearchPlace = GetLibrarySearchPath(svnDbLibDocument);

            // An empty working folder preference makes every document fail this test, whatever the
            // search places are.
            if (string.IsNullOrEmpty(vcsPreferences.SvnDbLibRepositoryWorkingFolder))
            {
                return false;
            }

            foreach (var searchPlace in librarySearchPlace)
            {
                var repositoryWorkingDirectoryName = SVNDblibDoc_GetWorkingDirectoryNameFromRepositoryPath(searchPlace, repositoryURL);

                if (string.IsNullOrEmpty(repositoryWorkingDirectoryName))
                {
                    continue;
                }

                var localWorkingDirectoryName = Path.Combine(vcsPreferences.SvnDbLibRepositoryWorkingFolder, repositoryWorkingDirectoryName);

                // This is a case-sensitive substring test, not a prefix test. The trailing
                // separator added by the helper keeps folder Parts from matching Parts2.
                if (document.DM_FullPath().Contains(localWorkingDirectoryName))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the part of repositoryPath after the URL as a relative directory with a trailing
        /// separator. Returns empty when either input is empty or the path does not contain the
        /// URL.
        /// </summary>
        public string SVNDblibDoc_GetWorkingDirectoryNameFromRepositoryPath(string repositoryPath, string repositoryURL)
        {
            if (string.IsNullOrEmpty(repositoryPath) ||
                string.IsNullOrEmpty(repositoryURL) ||
                !repositoryPath.Contains(repositoryURL))
            {
                return string.Empty;
            }

            // The number of characters dropped from the start of the path equals the URL's length,
            // which removes the URL when the path begins with it.
            var workingDirectoryName = repositoryPath.Substring(repositoryURL.Length);

            // Decoding turns %20 into spaces and forward slashes become the platform separator.
            // Leading separators are trimmed so the name combines as a relative path.
            workingDirectoryName = HttpUtility.UrlDecode(workingDirectoryName).Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar)
                .TrimStart(Path.DirectorySeparatorChar);

            // A path equal to the URL leaves an empty remainder, which becomes a single separator
            // here.
            if (!workingDirectoryName.EndsWith($"{Path.DirectorySeparatorChar}"))
            {
                workingDirectoryName = $"{workingDirectoryName}{Path.DirectorySeparatorChar}";
            }

            return workingDirectoryName;
        }

        /// <summary>
        /// Returns directory names of all the subfolders in the working folder path.
        /// Or empty list if we can't evaluate working folder path.
        /// </summary>
        public IEnumerable<string> GetCurrentSvnDbLibTopLevelFolders()
        {
            // Works from the owner document of the client's current view. With no view, or an
            // owner that is not an svndblib document, the result is empty.
            var svnDbLibDoc = client.GetCurrentView()?.GetOwnerDocument() as IDXPSVNDatabaseLibDocument;

            if (svnDbLibDoc == null)
            {
                return Enumerable.Empty<string>();
            }

            string defaultWorkingFolder = vcsPreferences.SvnDbLibRepositoryWorkingFolder;

            if (string.IsNullOrEmpty(defaultWorkingFolder))
            {
                return Enumerable.Empty<string>();
            }

            string repositoryUrl = svnDbLibDoc.GetRepositoryURL();

            return GetLibrarySearchPath(svnDbLibDoc)
                .Select(searchPlace =>
                {
                    // Here the URL is matched without case and stripped only when it leads. Places
                    // not under the URL are kept whole before being combined with the working
                    // folder.
                    if (searchPlace.StartsWith(repositoryUrl, StringComparison.InvariantCultureIgnoreCase))
                    {
                        searchPlace = searchPlace.Substring(repositoryUrl.Length).TrimStart(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
                    }

                    // The projection is deferred, so this decoding and the Uri conversion below
                    // run again each time the result is enumerated.
                    searchPlace = HttpUtility.UrlDecode(searchPlace).Replace('/', '\\');

                    var folderPath = Path.Combine(defaultWorkingFolder, searchPlace);

                    // Uri.LocalPath gives the combined path back in local form, resolving segments
                    // such as "..".
                    return new Uri(folderPath).LocalPath;
                });
        }

        /// <summary>
        /// Gets the list of library search path from input parameter
        /// </summary>
        public IEnumerable<string> GetLibrarySearchPath(IDXPSVNDatabaseLibDocument svnDbLibDocument)
        {            
            var repositoryURL = svnDbLibDocument.GetRepositoryURL();

            var librarySearchPlace = svnDbLibDocument.GetLibrarySearchPath();

            // Both the search path and the URL must be non-empty; if either is missing, no places
            // are returned.
            if (string.IsNullOrEmpty(librarySearchPlace) || string.IsNullOrEmpty(repositoryURL))
            {
                return Enumerable.Empty<string>();
            }

            // Path.PathSeparator is ';' on Windows. Empty segments from ";;" stay as empty
            // strings, which SVNDblibDoc_IsDocInSVNDBlibWorkingFolder skips.
            return librarySearchPlace.Split(Path.PathSeparator);
        }

        public bool IsSvnDblibPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            // A .svndblib extension qualifies wherever the file lies. Otherwise the path must
            // start with the working folder text, compared without case.
            if (string.Equals(Path.GetExtension(path), ".svndblib", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            var workingFolder = vcsPreferences.SvnDbLibRepositoryWorkingFolder;

            if (string.IsNullOrEmpty(workingFolder))
            {
                return false;
            }

            return path.StartsWith(workingFolder, StringComparison.OrdinalIgnoreCase);
        }

        public IVcsProject GetWorkingFolderVCSProject()
        {
            return vcsPreferences.SVNDbLibWorkingFolderVCSProject;
        }
    }
}
