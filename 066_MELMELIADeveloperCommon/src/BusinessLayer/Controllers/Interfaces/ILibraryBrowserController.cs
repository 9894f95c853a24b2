/*
 * Declares what a library browser needs from its controller. It searches categories and files by
 * text and file type, lists the files in a category and builds the grid cells that show a file's
 * details. It can also find the categories that hold a file, resolve a file's full name, add a
 * file to the open project, save an include file and parse additional code or device files.
 * HasLibrary and ProjectOpen let callers check beforehand whether these operations have anything
 * to work on.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using MELMELIA.Controls.GridModel;
using MELMELIA.Controls.TreeModel;
using MELMELIA.Errors;
using MELMELIA.Library;

namespace MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces
{
    public interface ILibraryBrowserController
    {
        [SuppressMessage("Design", "CA1021:Avoid out parameters", Justification = "See fogbugz case 6294")]
        [SuppressMessage("Usage", "CA2201:Do not raise reserved exception types", Justification = "See fogbugz case 6294")]
        IEnumerable<ITreeModel> GetCategories(string searchText, out int matchingCategories, params FileType[] typesToFind);

        IEnumerable<ListViewItem> GetFiles(string searchText, params FileType[] typesToFind);

        IEnumerable<ListViewItem> GetFilesInCategory(Category category);

        [SuppressMessage("Usage", "CA2201:Do not raise reserved exception types", Justification = "See fogbugz case 6294")]
        IEnumerable<IEnumerable<IGridCell>> GetFileDetails(LibraryFile fileDetails, string currentSearchText);

        bool HasLibrary { get; }

        Stack<Category> FindCategoriesContainingFile(LibraryFile file);

        string GetFullFilename(LibraryFile file);

        string AddFileToProject(LibraryFile file);

        /// <summary>
        /// Success is the return value, and any problems come back in the errors list.
        /// </summary>
        bool SaveLibraryIncludeFile(LibraryFile file, string fullPathToSaveTo, out List<Error> errors);

        [SuppressMessage("Design", "CA2201:Do not raise reserved exception types", Justification = "See fogbugz case 6294")]
        void ParseAdditionalCodeOrDeviceFile(LibraryFile file, out string code, out int offset);

        bool ProjectOpen { get; }

        /// <summary>
        /// Gets default test group name for a library file
        /// </summary>
        /// <param name="fileName">File name to get default test group name for</param>
        string GetDefaultTestGroupName(string fileName);
    }
}
