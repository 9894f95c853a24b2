/*
 * Turns a flat list of paths into a tree of named items, each holding children of its own type.
 * One overload also takes the folder separator character. rootPath defaults to empty.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Melnotro.VersionControl.Contracts.Interfaces.Tree
{
    public interface ITreeBuilderItem<T>
    {
        string Name { get; set; }

        ObservableCollection<T> ChildItems { get; set; }
    }

    public interface ITreeBuilderService<T>
        where T : ITreeBuilderItem<T>
    {
        ObservableCollection<T> BuildTree(IEnumerable<string> rawPaths, string rootPath = "");
        ObservableCollection<T> BuildTree(IEnumerable<string> rawPaths, char folderSeparator, string rootPath = "");
    }
}
