/*
 * Backs the library browser dialog when no project is open. It turns library search results into
 * category trees, list view rows and detail grid rows, and pulls code text out of library files
 * for preview. Searches go through the query service, and the library controller's current library
 * builds the category hierarchy. File details come from parsing each file's contents (device files
 * through the file parser, PDD files through PddParser), followed by the shared property rows from
 * GetFileProperties. The project-dependent members do nothing here: ProjectOpen is false,
 * AddFileToProject returns null and SaveLibraryIncludeFile returns false with an empty error list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MELMELIA.AppsCommon;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls.GridModel;
using MELMELIA.Controls.Trees.Model;
using MELMELIA.Controls.TreeModel;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.Library;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Parser;
using MELMELIA.XJEase;
using MELMELIA.XJEase.Compilation;

namespace MELMELIA.DeveloperCommon.BusinessLayer.Controllers
{
    [Lifetime(Lifetime.ExternallyOwned)]
    public class NoProjectLibraryBrowserDialogController : ILibraryBrowserDialogController
    {
        /// <summary>
        /// Counts the library metadata entries on every read, so one entry gives false and two or
        /// more give true.
        /// </summary>
        public bool HasUserLibraries => m_libraryController.LibraryMetadata.Count() > 1;
        /// <summary>
        /// GetListViewItemForFile uses these keys to pick each row's icon; AdditionalCode and
        /// Include files share the "Additional" key.
        /// </summary>
        public const string TestFileImageKey = "Test";
        public const string PassiveFileImageKey = "Passive";
        public const string AdditionalCodeFileImageKey = "Additional";

        private readonly IXJEaseLibraryController m_libraryController;
        private readonly ILibraryQueryService m_libraryQueryService;
        private readonly IIncludeFileService m_includeFileService;
        private readonly ILibraryFileParser m_libraryFileParser;

        public virtual bool ProjectOpen => false;
        /// <summary>
        /// Handlers are stored on the library controller, not here, so removal must pass the same
        /// delegate that was added.
        /// </summary>
        public event EventHandler LibraryChanged
        {
            add => m_libraryController.LibraryChanged += value;
            remove => m_libraryController.LibraryChanged -= value;
        }

        public NoProjectLibraryBrowserDialogController(IXJEaseLibraryController libraryController, ILibraryQueryService libraryQueryService, IIncludeFileService includeFileService, ILibraryFileParser libraryFileParser)
        {
            m_libraryController = libraryController;
            m_libraryQueryService = libraryQueryService;
            m_includeFileService = includeFileService;
            m_libraryFileParser = libraryFileParser;
        }

        /// <summary>
        /// Runs the search and builds a category hierarchy from the matching files. With a single
        /// library and no top-level library category, that library's categories are returned
        /// directly, with no library node above them. Otherwise each library metadata entry gets
        /// one node. A valid library's node takes its top-level category as Tag and its other root
        /// categories as children. An invalid library's node is flagged and left empty. For
        /// example, libraries with 3 and 2 matching categories give matchingCategories = 5.
        /// </summary>
        public IEnumerable<ITreeModel> CreateCategoriesTreeModel(string searchText, out int matchingCategories, params FileType[] typesToFind)
        {
            matchingCategories = 0;

            var files = m_libraryQueryService.FindFilesMatchingSearchCriteria(searchText, typesToFind);

            var categories = m_libraryController.Current.MakeCategoryHierarchy(files);

            var res = new List<ITreeModel>();

            // The early return also sets matchingCategories, through the out parameter of
            // CreateCategoriesTree.
            if (CheckOnlyOneRootLevel(categories))
                return CreateCategoriesTree(categories, out matchingCategories);

            foreach (var meta in m_libraryController.LibraryMetadata)
            {
                var libNode = new MultiLevelTree(meta.ShortName);
                if (meta.IsValid)
                {
                    // curCat can be null when the library has no top-level category, and then the
                    // node's Tag stays null.
                    var (curCat, subCats) = GetRootLevelCategoriesForLibrary(meta.Id);
                    libNode.Tag = curCat;

                    var subNodes = CreateCategoriesTree(subCats, out var subMatching);
                    matchingCategories += subMatching;

                    subNodes.ForEach(n => libNode.AddChild(n));
                }
                else
                {
                    libNode.Flagged = true;
                }

                res.Add(libNode);
            }

            return res;

            bool CheckOnlyOneRootLevel(IEnumerable<Category> cats)
            {
                return m_libraryController.LibraryMetadata.Count() == 1 && !cats.Any(x => x.IsTopLevelLibraryCategory);
            }

            IEnumerable<ITreeModel> CreateCategoriesTree(IEnumerable<Category> cats, out int matches)
            {
                // matches counts every category yielded by DepthFirstSearch that holds at least
                // one file, not just the root categories passed in.
                var matchedCategories = cats.DepthFirstSearch();
                matches = matchedCategories.Count(c => c.Files.Any());

                // Select is deferred, so tree nodes are only built when the caller enumerates the
                // result, and each enumeration builds new nodes.
                return cats.OrderBy(c => c.SortOrder)
                    .ToList()
                    .Select(CreateCategoryTree);

                ITreeModel CreateCategoryTree(Category cat)
                {
                    // The "this." prefix reaches the private recursive method; without it, this
                    // local function would call itself forever.
                    return this.CreateCategoryTree(cat);
                }
            }

            (Category curCat, IEnumerable<Category> subCats) GetRootLevelCategoriesForLibrary(Guid libraryId)
            {
                // Splits one library's root categories into the top-level library category and the
                // rest.
                var grouped = categories
                          .Where(c => c.LibraryId == libraryId)
                          .GroupBy(x => x.IsTopLevelLibraryCategory);

                // Gives null when the library has no top-level category; more than one top-level
                // category makes SingleOrDefault throw InvalidOperationException.
                var curCat = grouped.SingleOrDefault(x => x.Key)?.SingleOrDefault();
                // Falls back to an empty sequence when every category of the library is top-level.
                var subCats = grouped.SingleOrDefault(x => !x.Key)?.AsEnumerable() ?? Enumerable.Empty<Category>();
                return (curCat, subCats);
            }
        }
        
        /// <summary>
        /// Shows each file's full filename, drops files whose name comes back null or empty, and
        /// sorts by that displayed text.
        /// </summary>
        public IEnumerable<ListViewItem> GetFiles(string searchText, params FileType[] typesToFind)
        {
            var res = new List<ListViewItem>();
            var files = m_libraryQueryService.FindFilesMatchingSearchCriteria(searchText, typesToFind);

            res.AddRange(files.Select(file => new
                { file, lvi = GetListViewItemForFile(file, true) })
                              .Where(b => b.lvi != null)
                              .Select(b => b.lvi));

            return res.OrderBy(lvi => lvi.Text);
        }

        /// <summary>
        /// Uses the bare file name and keeps the category's own file order, unsorted; the result is
        /// evaluated lazily.
        /// </summary>
        public IEnumerable<ListViewItem> GetFilesInCategory(Category category)
        {
            return category.Files.Select(file => new { file, lvi = GetListViewItemForFile(file, false) })
                           .Where(b => b.lvi != null)
                           .Select(b => b.lvi);
        }

        /// <summary>
        /// Include files use the same layout as additional code files; any other type gives no
        /// rows.
        /// </summary>
        public IEnumerable<IEnumerable<IGridCell>> GetFileDetails(LibraryFile fileDetails, string currentSearchText) 
            => fileDetails.Type switch
               {
                   FileType.Test => GetTestFileDetails(fileDetails, currentSearchText),
                   FileType.PDD => GetPDDFileDetails(fileDetails, currentSearchText),
                   FileType.AdditionalCode => GetAdditionalCodeFileDetails(fileDetails, currentSearchText),
                   FileType.Include => GetAdditionalCodeFileDetails(fileDetails, currentSearchText),
                   _ => Enumerable.Empty<IEnumerable<IGridCell>>()
               };

        /// <summary>
        /// Builds a one-column table with an unnamed column and one row per history entry, holding
        /// that entry's ToString text.
        /// </summary>
        public DataTable GetHistoryTable(LibraryFile file)
        {
            var res = new DataTable();
            res.Columns.Add();

            foreach (var log in file.History)
                res.Rows.Add(log.ToString());

            return res;
        }

        public Stack<Category> FindCategoriesContainingFile(LibraryFile file)
        {
            return m_libraryQueryService.FindCategoriesContainingFile(file);
        }

        public string GetFullFilename(LibraryFile file) => m_libraryController.Current.GetFullFilename(file);

        /// <summary>
        /// For a device file, offset is the zero-based line where its code begins: a
        /// CodeStartLineNumber of 12 gives 11. PDD and other types leave code empty and offset
        /// zero.
        /// </summary>
        public void ParseAdditionalCodeOrDeviceFile(LibraryFile file, out string code, out int offset)
        {
            code = "";
            offset = 0;
            
            switch (file.Type)
            {
                case FileType.AdditionalCode:
                    code = file.GetText();
                    break;
                
                case FileType.Test:
                {
                    // The temporary directory only supplies an IO context for the file handle the
                    // parser needs; the content itself comes from file.Contents in memory. The
                    // directory is disposed when the case block ends.
                    using var tempDir = new TempDir(null, "");
                    var ioContext = tempDir.IoContext();
                    var deviceFile = ioContext.CreateFile(file.FileName, file.Type.Convert());

                    var parser = new StandaloneParser();
                    var devFile = parser.ParseDeviceFileFromMemory(deviceFile, file.Contents, false);
                    code = devFile.Code;
                    offset = devFile.CodeStartLineNumber - 1;
                    break;
                }
                
                case FileType.Include:
                    code = ParseModule(file);
                    break;
            }
        }

        /// <summary>
        /// Virtual hook that returns null here and does no work.
        /// </summary>
        public virtual string AddFileToProject(LibraryFile file) => null;

        /// <summary>
        /// Virtual hook that saves nothing here and always returns false with an empty error list.
        /// </summary>
        public virtual bool SaveLibraryIncludeFile(
            LibraryFile file,
            string fullPathToSaveTo,
            out List<Error> errors)
        {
            errors = new List<Error>();
            return false;
        }

        /// <summary>
        /// Returns null when the filename is null or empty, and both callers filter those nulls
        /// out. The row has two columns, filename and library short name. Tag holds the
        /// LibraryFile, so a selected row leads back to its file.
        /// </summary>
        private ListViewItem GetListViewItemForFile(LibraryFile file, bool showCategory)
        {
            string filePath;
            
            if (showCategory) 
                filePath = m_libraryController.Current.GetFullFilename(file);
            else
                filePath = file.FileName;

            if (string.IsNullOrEmpty(filePath))
                return null;

            // The metadata returned for the file's LibraryId is dereferenced directly, so it must
            // exist.
            var res = new ListViewItem(new[] { filePath, m_libraryQueryService.GetLibraryMetadataById(file.LibraryId).ShortName })
                      { Tag = file };

            // File types not listed here get no ImageKey.
            switch (file.Type)
            {
                case FileType.Test:
                    res.ImageKey = TestFileImageKey;
                    break;
                case FileType.PDD:
                    res.ImageKey = PassiveFileImageKey;
                    break;
                case FileType.AdditionalCode:
                case FileType.Include:
                    res.ImageKey = AdditionalCodeFileImageKey;
                    break;
            }

            return res;
        }

        /// <summary>
        /// Builds label/value rows. lastColumnSpan lets each value span the columns left over by
        /// the table that follows. With a span of 3, for example, a label plus a value cover four
        /// columns. Rows that are a single cell use lastColumnSpan + 1 to cover the full width. The
        /// list always ends with a blank full-width spacer row.
        /// </summary>
        private IEnumerable<IEnumerable<IGridCell>> GetFileProperties(LibraryFile fileDetails, int lastColumnSpan, string currentSearchText)
        {
            var res = new List<IEnumerable<IGridCell>>();
            // Additional code and include files never get a Device Name row.
            if (fileDetails.Type != FileType.AdditionalCode && fileDetails.Type != FileType.Include && fileDetails.Name != string.Empty)
                res.Add(GetTextBoxRow(lastColumnSpan, "Device Name", fileDetails.Name));

            if (fileDetails.Description != string.Empty)
                res.Add(GetTextBoxRow(lastColumnSpan, "Description", fileDetails.Description));

            if (fileDetails.PartNumbers.Any())
            {
                List<string> partNums;
                // currentSearchText must not be null here, because Trim is called on it before the
                // emptiness check.
                if (!string.IsNullOrEmpty(currentSearchText.Trim()))
                {
                    // Splitting on an empty separator array splits on any whitespace.
                    var searchTerms = currentSearchText.Split(Array.Empty<char>(), StringSplitOptions.RemoveEmptyEntries);
                    bool hitInMeta = true;
                    foreach (string term in searchTerms)
                    {
                        // A term counts as a metadata hit when the name or description contains
                        // it, or when the term contains a non-empty name or description. For
                        // example, the term "abc123x" hits the name "ABC123". If every term hits,
                        // all part numbers are shown unfiltered.
                        if (!fileDetails.Name.Contains(term, StringComparison.CurrentCultureIgnoreCase)
                            && !fileDetails.Description.Contains(term, StringComparison.CurrentCultureIgnoreCase)
                            && (string.IsNullOrEmpty(fileDetails.Name) || !term.Contains(fileDetails.Name,StringComparison.CurrentCultureIgnoreCase))
                            && (string.IsNullOrEmpty(fileDetails.Description) || !term.Contains(fileDetails.Description, StringComparison.CurrentCultureIgnoreCase)))
                        {
                            hitInMeta = false;
                            break;
                        }
                    }

                    if (hitInMeta)
                        partNums = fileDetails.PartNumbers.ToList();
                    else
                    {
                        // When some term misses the name and description, only the part numbers
                        // matching the search are shown, without duplicates and sorted.
                        partNums = FilterPartNumbers(fileDetails, currentSearchText);
                        partNums = partNums.Distinct()
                                           .ToList();
                        partNums.Sort();
                    }
                }
                else
                    partNums = fileDetails.PartNumbers.ToList();


                var pnText = string.Join(", ", partNums);
                // Caps the joined text at 500 characters: a 620-character list shows its first 500
                // characters followed by "...".
                if (pnText.Length > 500)
                    pnText = pnText.Substring(0, 500) + "...";

                res.Add(GetTextBoxRow(lastColumnSpan, "Part Numbers", pnText));
            }

            if (fileDetails.Version != null)
                res.Add(GetTextBoxRow(lastColumnSpan, "Version", fileDetails.Version.ToString()));

            if (fileDetails.CompatibilityVersion != null)
                res.Add(GetTextBoxRow(lastColumnSpan + 1, $"This file works with MELMELIA v{fileDetails.CompatibilityVersion.ToMelmeliaRelease().ToString()} onwards"));

            res.Add(new List<IGridCell>
            {
                new GridCellTextBox
                {
                    Text = " ",
                    ReadOnly = true,
                    ColumnSpan = lastColumnSpan + 1
                }
            });

            return res;
        }

        /// <summary>
        /// Filters in two stages. First it keeps part numbers that contain every space-separated
        /// term, ignoring case. If none match, it tries each string from GetPartNumberSearchStrings
        /// in order, skipping blank ones, and returns as soon as one string matches any part number
        /// by prefix. For example, "XJ100A" passes the first stage for the search "xj 100". If
        /// nothing matches, the result is an empty list.
        /// </summary>
        private List<string> FilterPartNumbers(LibraryFile fileDetails, string currentSearchText)
        {
            var matchingPartNumbers = new List<string>();
            var allPartNumbers = fileDetails.PartNumbers;

            // This split uses spaces only, unlike the whitespace split in GetFileProperties.
            var searchTerms = currentSearchText.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var partNumber in allPartNumbers)
            {
                var matchesTerms = true;
                foreach (var term in searchTerms)
                {
                    if (partNumber.IndexOf(term, StringComparison.CurrentCultureIgnoreCase) < 0)
                    {
                        matchesTerms = false;
                        break;
                    }
                }

                if (matchesTerms)
                    matchingPartNumbers.Add(partNumber);
                    
            }

            if (matchingPartNumbers.Any())
                return matchingPartNumbers.Distinct()
                                          .ToList();

            var partNumberSearchStrings = LibrarySearchMethods.GetPartNumberSearchStrings(currentSearchText);

            foreach (var partNumberSearchString in partNumberSearchStrings)
            {
                if (!string.IsNullOrWhiteSpace(partNumberSearchString))
                {
                    foreach (var allPartNumber in allPartNumbers)
                    {
                        // StartsWith without a comparison argument is culture-sensitive and
                        // case-sensitive, unlike the case-insensitive first stage.
                        if (allPartNumber.StartsWith(partNumberSearchString))
                            matchingPartNumbers.Add(allPartNumber);
                    }

                    if (matchingPartNumbers.Any())
                        return matchingPartNumbers.Distinct()
                                                  .ToList();
                }
            }

            return matchingPartNumbers.Distinct()
                                      .ToList();
        }

        /// <summary>
        /// The bus table has four columns, so when it is shown the property values span 3 columns
        /// and the rows line up. It is shown only when the device parsed and has at least one bus.
        /// Each bus row puts its pins, disable values and coverage after the bus name.
        /// </summary>
        private IEnumerable<IEnumerable<IGridCell>> GetTestFileDetails(LibraryFile libraryFile, string currentSearchText)
        {
            var device = m_libraryFileParser.ParseDeviceFile(libraryFile, false);
            bool showBusDetails = !device.ParseFailed && device.Busses.Any();

            int lastColumnSpan = showBusDetails ? 3 : 1;

            var res = new List<IEnumerable<IGridCell>>();

            res.AddRange(GetFileProperties(libraryFile, lastColumnSpan, currentSearchText));

            if (showBusDetails)
            {
                res.Add(GetColumnHeaderRow("Bus Name", "Pins", "Disable Values", "Test Coverage"));

                foreach (var bus in device.Busses)
                {
                    var disableStr = EnumStringAttribute.ToString(bus.Disable);
                    var coverageStr = bus.Coverage.GetDescription();
                    var pinsStr = string.Join(", ", bus.Pins.Select(p => p.DisplayName)
                                                       .ToArray());

                    res.Add(GetTextBoxRow(1, bus.Name, pinsStr, disableStr, coverageStr));
                }
            }

            // Include files are listed after the bus table. An extra spacer is added only when a
            // bus table comes before them, because GetFileProperties already ended with one.
            var includeFiles = m_includeFileService.GetAllIncludeFiles(libraryFile).ToList();

            if (includeFiles.Count > 0)
            {
                if (showBusDetails)
                {
                    res.Add(new List<IGridCell>
                    {
                        new GridCellTextBox { Text = " ", ReadOnly = true, ColumnSpan = lastColumnSpan + 1 }
                    });
                }
                var includeFileRows = GetTestFilesIncludeFilesDetails(includeFiles, lastColumnSpan);

                res.AddRange(includeFileRows);
            }
            return res;
        }

        /// <summary>
        /// The first row pairs a row header, spanning one row per include file, with the first
        /// link. Later rows put null in the header slot that the span covers. Each link carries its
        /// include file in Tag.
        /// </summary>
        private IEnumerable<IEnumerable<IGridCell>> GetTestFilesIncludeFilesDetails(IReadOnlyCollection<LibraryFile> includeFiles, int columnSpan)
        {
            if (includeFiles.Count > 0)
            {
                var header = new GridCellRowHeader
                {
                    Text = "Additional Code Files",
                    RowSpan = includeFiles.Count,
                    TextAlignment = DevAge.Drawing.ContentAlignment.TopLeft
                };

                IEnumerable<IGridCell> includeFileCells = includeFiles.Select(includeFile => (IGridCell)new GridCellLink(includeFile.FileName)
                {
                    Tag = includeFile, ColumnSpan = columnSpan
                });

                yield return new List<IGridCell> { header, includeFileCells.First() };
                foreach (var cell in includeFileCells.Skip(1))
                    yield return new List<IGridCell> { null, cell };
            }
        }

        /// <summary>
        /// The connection table has three columns, so property values span 2 columns when
        /// connections are shown.
        /// </summary>
        private IEnumerable<IEnumerable<IGridCell>> GetPDDFileDetails(LibraryFile libraryFile, string currentSearchText)
        {
            var res = new List<IEnumerable<IGridCell>>();

            PddParser parser = new PddParser();
            // Parses the PDD from its in-memory contents, using a file handle made through the
            // default IO context.
            PDDFile pdd = parser.Parse(BaseIoContext.Default.CreateFile(libraryFile.FileName, MelmeliaFileType.PDD), libraryFile.Contents);

            int lastCellColumnSpan = 1;

            if (!pdd.ParseFailed && pdd.Connections.Any())
                lastCellColumnSpan = 2;

            res.AddRange(GetFileProperties(libraryFile, lastCellColumnSpan, currentSearchText));

            if (!pdd.ParseFailed && pdd.Connections.Any())
            {
                res.Add(GetColumnHeaderRow("Connection Type", "From",
                    "To"));
                
                foreach (var conn in pdd.Connections)
                    res.Add(GetTextBoxRow(1, conn.ConnType.ToString(), conn.ConnectFrom, conn.ConnectTo));
            }
            return res;
        }

        private IEnumerable<IEnumerable<IGridCell>> GetAdditionalCodeFileDetails(LibraryFile libraryFile, string currentSearchText)
        {
            return GetFileProperties(libraryFile, 1, currentSearchText);
        }

        /// <summary>
        /// Builds the tree recursively. A category with subcategories becomes a MultiLevelTree
        /// whose children are sorted by SortOrder; any other category becomes a TreeLeaf. Tag holds
        /// the category in both cases.
        /// </summary>
        private ITreeModel CreateCategoryTree(Category cat)
        {
            if (cat.SubCategories.Any())
            {
                var tree = new MultiLevelTree(cat.Name)
                    { Tag = cat };

                var subCats = cat.SubCategories.OrderBy(c => c.SortOrder);
                foreach (var subCat in subCats)
                    tree.AddChild(CreateCategoryTree(subCat));

                return tree;
            }
            else
                return new TreeLeaf(cat.Name)
                    { Tag = cat };
        }

        /// <summary>
        /// Only the last cell takes lastCellColumnSpan, and only cells after the first wrap their
        /// text. For example, (3, "Version", "1.2") gives spans 1 and 3, while a single value puts
        /// that span on its only cell.
        /// </summary>
        private IEnumerable<IGridCell> GetTextBoxRow(int lastCellColumnSpan, params string[] textValues)
        {
            int columnCount = textValues.Count();
            for (int i = 0; i < columnCount; i++)
            {
                int colSpan = i == columnCount - 1 ? lastCellColumnSpan : 1;
                bool wordWrap = i > 0;

                yield return new GridCellTextBox
                {
                    Text = textValues.ElementAt(i),
                    ReadOnly = true,
                    ColumnSpan = colSpan,
                    WordWrap = wordWrap,
                    TextAlignment = DevAge.Drawing.ContentAlignment.TopLeft
                };
            }
        }

        /// <summary>
        /// Gives one column header cell per value, each with the default span.
        /// </summary>
        private IEnumerable<IGridCell> GetColumnHeaderRow(params string[] headerValues)
        {
            foreach (var h in headerValues)
            {
                yield return new GridCellColumnHeader
                {
                    Text = h
                };
            }
        }

        /// <summary>
        /// Writes the contents to a temporary file because XJModuleReader opens modules by name
        /// through an IO context. It returns the reader's Summary, or the IOException message in
        /// its place. Other exception types propagate, and the temporary directory is disposed
        /// either way.
        /// </summary>
        private string ParseModule(LibraryFile file)
        {
            var summary = "";
            using (var tempDir = new TempDir(null, ""))
            {
                var tempPath = tempDir.GetPath(file.FileName);
                var ioContext = tempDir.IoContext();
                System.IO.File.WriteAllBytes(tempPath, file.Contents);

                try
                {
                    using (var xjModuleReader = XJModuleReader.Open(ioContext, file.FileName))
                        summary = xjModuleReader.Summary;
                }
                catch (IOException ex)
                {
                    summary = ex.Message;
                }
            }
            return summary;
        }
    }
}
