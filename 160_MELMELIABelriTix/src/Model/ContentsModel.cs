/*
 * Finds the chain of table-of-contents nodes leading to a help URI, so an async tree view can
 * expand and select it. GetPathAsync splits the URI into an archive filename and an inner path. It
 * then puts in front of that path the names of the merge points through which the archive is
 * reached, which FindMergedFilePath collects by walking parent archives recursively.
 * FindNodePathAsync then descends from the root TOC, matching one part per level. When a part has
 * no matching child, matching stops and the nodes found so far are returned, so a partial path
 * comes back rather than an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using MELMELIA.Controls.Trees;
using MELMELIA.Help;
using MELMELIA.IO;
using MELMELIA.BelriTix.Business;

namespace MELMELIA.BelriTix.Model
{
    class ContentsModel : IAsyncTreeViewModel
    {
        static readonly char[] PathSeparators = new[] { '/' };

        readonly Toc m_root;
        readonly MergedFileCollection m_mergedFiles;
        readonly IHelpArchiveFactory m_archiveFactory;

        public IAsyncTreeViewNode Root => m_root;

        public Uri RootUri => m_root.Uri;

        public ContentsModel(Toc rootToc, MergedFileCollection mergedFiles, IHelpArchiveFactory archiveFactory)
        {
            m_root = rootToc;
            m_mergedFiles = mergedFiles;
            m_archiveFactory = archiveFactory;
        }

        public async Task<IEnumerable<IAsyncTreeViewNode>> GetPathAsync(Uri uri)
        {
            (string filename, string path) = BelriTixUri.Split(uri);
            // Example: if "b.chm" is merged under folder "Guide" in the root TOC, the parts become
            // ["Guide", "b.chm"] followed by the inner path segments. Split always yields at least
            // one element, so the list is never empty.
            var slashDelimitedPath = (await FindMergedFilePath(filename)).Concat(path.Split(PathSeparators)).ToList();
            var result = await FindNodePathAsync(slashDelimitedPath);
            return result;
        }

        /// <summary>
        /// Every part except the last is matched case-insensitively against ITocItem children by
        /// Name. The last part is looked up only among TocDocument children using
        /// PathUtils.PathsEqual.
        /// </summary>
        private async Task<List<IAsyncTreeViewNode>> FindNodePathAsync(IReadOnlyList<string> pathParts)
        {
            var result = new List<IAsyncTreeViewNode>();

            ITocItem treeItem = m_root;
            IEnumerable<IAsyncTreeViewNode> children = await treeItem.GetChildrenAsync(System.Threading.CancellationToken.None);
            // Stops one short of the end because the final part is resolved separately below, as a
            // document.
            for (int i = 0; i < pathParts.Count - 1; i++)
            {
                ITocItem child = children.OfType<ITocItem>().FirstOrDefault(n => string.Equals(n.Name, pathParts[i], StringComparison.OrdinalIgnoreCase));
                if (child == null)
                {
                    // A missing segment ends the walk early, and the caller gets the ancestors
                    // found so far.
                    return result;
                }

                result.Add(child);

                treeItem = child;
                children = await treeItem.GetChildrenAsync(System.Threading.CancellationToken.None);
            }

            // last part can be either a folder or a document
            string docName = pathParts.Last();
            TocDocument doc = children.OfType<TocDocument>().FirstOrDefault(d => PathUtils.PathsEqual(d.Name, docName));
            if (doc != null)
            {
                result.Add(doc);
            }

            return result;
        }

        /// <summary>
        /// Returns the names from the top of the merge hierarchy down to the merge element that
        /// includes filename. A file with no parent in m_mergedFiles yields an empty sequence, and
        /// that ends the recursion.
        /// </summary>
        private async Task<IEnumerable<string>> FindMergedFilePath(string filename)
        {
            // Try to get the parent of this document, return empty if not present, as it has no parents
            var parent = m_mergedFiles.GetParentOf(filename);
            if (parent == null)
            {
                return Enumerable.Empty<string>();
            }

            Toc toc;

            // The root TOC is reused when the parent is the root file. Any other parent archive is
            // opened and its TOC parsed anew on each call.
            if (PathUtils.PathsEqual(parent, m_root.Filename))
            {
                toc = m_root;
            }
            else
            {
                var tocStream = await m_archiveFactory.Open(parent).Contents;
                toc = new Toc(tocStream, parent, m_archiveFactory);
            }

            // The ancestors' path comes first, so the result reads from the root down to this
            // file.
            var tocPath = await FindMergedFilePath(parent);
            var tocPathInParent = FindMergedFilePathInToc(toc, filename);

            return tocPath.Concat(tocPathInParent);
        }

        /// <summary>
        /// Uses the first merge element whose file attribute matches. It yields the names of that
        /// element's ancestors and of the element itself, skipping elements that NameForElement
        /// maps to null.
        /// </summary>
        private IEnumerable<string> FindMergedFilePathInToc(Toc toc, string filename)
        {
            var element = toc.Xml.Descendants("merge").FirstOrDefault(m => PathUtils.PathsEqual(m.Attribute("file")?.Value, filename));
            if (element == null)
            {
                return Enumerable.Empty<string>();
            }

            return EnumerateParts(element);

            IEnumerable<string> EnumerateParts(XElement e)
            {
                // Recursion stops on reaching toc.Xml, which contributes no name itself, and
                // ancestors are yielded before the element.
                if (e != toc.Xml)
                {
                    foreach (var x in EnumerateParts(e.Parent))
                    {
                        yield return x;
                    }

                    var name = NameForElement(e);
                    if (name != null)
                    {
                        yield return name;
                    }
                }
            }
        }

        /// <summary>
        /// Folder and doc elements give their name attribute, merge elements give their file
        /// attribute lowercased, and all others give null. For example, &lt;folder
        /// name="Guide"&gt;&lt;merge file="B.chm"/&gt;&lt;/folder&gt; yields "Guide", then "b.chm".
        /// </summary>
        private static string NameForElement(XElement e)
        {
            var name = e.Attribute("name");
            switch (e.Name.LocalName)
            {
                case "folder":
                    if (name == null)
                    {
                        return null;
                    }
                    return e.Attribute("name").Value;

                case "merge":
                    var mergeFile = e.Attribute("file");
                    return mergeFile?.Value.ToLowerInvariant();

                case "doc":
                    if (name == null)
                    {
                        return null;
                    }
                    return name.Value;

                default:
                    return null;
            }
        }
    }
}
