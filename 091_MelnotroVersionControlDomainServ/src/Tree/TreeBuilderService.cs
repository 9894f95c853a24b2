/*
 * Builds a nested folder tree from relative path strings. Paths are grouped on their first
 * segment, and the remainders of each group are fed back into the same method, with the group's
 * full path as the new root.
 */
namespace Melnotro.VersionControl.DomainServices.Tree
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using Contracts.Interfaces.Tree;
    using Contracts.Models.Tree;

    public class TreeBuilderService : ITreeBuilderService<TreeItem>
    {
        /// <summary>
        /// Uses the platform directory separator, so on Windows the paths are expected to be
        /// backslash-separated.
        /// </summary>
        public ObservableCollection<TreeItem> BuildTree(IEnumerable<string> rawPaths, string rootPath)
        {
            return BuildTree(rawPaths, Path.DirectorySeparatorChar, rootPath);
        }

        /// <summary>
        /// Example: a\b\c and a\d under root R give item a (R\a) with children b (R\a\b, child c)
        /// and d. A lone "a" or "a\" becomes a leaf, because its remainder is filtered out.
        /// </summary>
        public ObservableCollection<TreeItem> BuildTree(IEnumerable<string> rawPaths, char folderSeparator, string rootPath)
        {
            // Grouping is case-sensitive and keeps first-seen order, and duplicate paths merge
            // into one item. A leading separator produces an item with an empty name. Recursion
            // stops when no path in a group is longer than its segment plus the separator, which
            // gives an empty child collection.
            return rawPaths
                .GroupBy(rawPath => rawPath.Split(folderSeparator).First())
                .Select(pathsGroup => new
                {
                    pathsGroup,
                    rootFolder = pathsGroup.Key
                })
                .Select(x => new
                {
                    x,
                    rootFolderLength = x.rootFolder.Length + 1 // folderSeparator between
                })
                .Select(x => new
                {
                    x,
                    fullPath = Path.Combine(rootPath, x.x.rootFolder)
                })
                .Select(x => new TreeItem
                {
                    Name       = x.x.x.rootFolder,
                    FullPath   = x.fullPath,
                    ChildItems = BuildTree(x.x.x.pathsGroup.Where(path => path.Length > x.x.rootFolderLength).Select(path => path.Substring(x.x.rootFolderLength)), folderSeparator, x.fullPath)
                })
                .ToObservableCollection();
        }
    }
}
