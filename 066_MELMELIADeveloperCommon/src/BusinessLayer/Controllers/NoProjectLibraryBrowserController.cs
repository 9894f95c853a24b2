/*
 * Lets a library browser search the current XJEase library when no project is open, and turns a
 * selected library file into grid rows that describe it. Search results come from
 * FindFilesMatchingSearchCriteria, which feeds both the category tree and the WinForms list items.
 * A file's category path comes from a depth-first walk that records the route in a stack. Detail
 * tables are built per file type, and their label/value rows span the label column plus the
 * table's value columns. The only state is the injected library controller; methods that read it
 * return empty, zero or null results when it is null, and the project operations return fixed null
 * or false results that a subclass can override.
 */
namespace MELMELIA.DeveloperCommon.BusinessLayer.Controllers
{
    using MELMELIA.Errors;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Data.Entity.Design.PluralizationServices;
    using global::System.Globalization;
    using global::System.Linq;
    using Autofac;
    using Controllers.Interfaces;
    using MELMELIA.AppsCommon;
    using MELMELIA.AppsCommon.Interfaces;
    using MELMELIA.Collections;
    using MELMELIA.Common;
    using Controls.GridModel;
    using Controls.TreeModel;
    using DeveloperCommon.BusinessLayer.Controllers.PreProcessing;
    using DeveloperCommon.BusinessLayer.Services.Library;
    using Library;
    using MELMELIA.NetClasses;
    using ProjectClasses;
    using ProjectClasses.Parser;
    using XJEase.Compilation;

    [Lifetime(Lifetime.Singleton)]
    public class NoProjectLibraryBrowserController : ILibraryBrowserController
    {
        /// <summary>
        /// Keys assigned to ListViewItem.ImageKey by GetListViewItemForFile; WinForms resolves each
        /// key against the list view's image list, so that list needs images stored under these
        /// same keys.
        /// </summary>
        public const string TestFileImageKey = "Test";
        public const string PassiveFileImageKey = "Passive";
        public const string AdditionalCodeFileImageKey = "Additional";

        /// <summary>
        /// May be null; every method that reads it checks first and returns an empty result, and
        /// HasLibrary exposes that same check.
        /// </summary>
        private readonly IXJEaseLibraryController m_library;

        /// <summary>
        /// Flag values tested, in this order, by GetCoverageText; other bits set in a bus's
        /// coverage are not shown.
        /// </summary>
        private static readonly NcTestCoverage[] m_coverageValues = new[]
        {
            NcTestCoverage.Stuck,
            NcTestCoverage.PropagationHigh,
            NcTestCoverage.PropagationLow
        };

        public NoProjectLibraryBrowserController(IXJEaseLibraryController library)
        {
            m_library = library;
        }

        /// <summary>
        /// Always false in this class; virtual so a project-aware subclass can report an open
        /// project.
        /// </summary>
        public virtual bool ProjectOpen => false;

        public IEnumerable<ITreeModel> GetCategories(string searchText, out int matchingCategories, params FileType[] typesToFind)
        {
            if (m_library != null)
            {
                IEnumerable<LibraryFile> files = this.FindFilesMatchingSearchCriteria(searchText, typesToFind);

                IEnumerable<Category> topLevelCategories = m_library.Current.MakeCategoryHierarchy(files);

                // Counts only those categories yielded by DepthFirstSearch over the filtered
                // hierarchy that directly contain at least one matching file.
                matchingCategories = topLevelCategories.DepthFirstSearch().Where(cat => cat.Files.Any()).Count();

                // ToList fixes the SortOrder ordering of the top level, while the deferred Select
                // builds the trees each time the result is enumerated; subcategories are sorted
                // the same way inside CreateCategoryTree.
                return topLevelCategories.OrderBy(c => c.SortOrder).ToList().Select(cat => this.CreateCategoryTree(cat));
            }
            else
            {
                // The out parameter must be set on every path, so with no library the caller gets
                // zero matches and no tree.
                matchingCategories = 0;
                return Enumerable.Empty<ITreeModel>();
            }
        }

        public IEnumerable<System.Windows.Forms.ListViewItem> GetFiles(string searchText, params FileType[] typesToFind)
        {
            // Each match becomes an item showing its full category-and-file name; items whose name
            // resolves to empty are dropped and the rest are sorted by that text. The query is
            // deferred, so the search runs when the caller enumerates it.
            return
                this.FindFilesMatchingSearchCriteria(searchText, typesToFind)
                    .Select(file => new { file, lvi = this.GetListViewItemForFile(file, true) })
                    .Where(b => b.lvi != null)
                    .Select(b => b.lvi)
                    .OrderBy(lvi => lvi.Text);
        }

        public IEnumerable<System.Windows.Forms.ListViewItem> GetFilesInCategory(Category category)
        {
            // Unlike GetFiles, items show only the bare file name and keep the category's own file
            // order; items are dropped only when the library is null or the file name is empty.
            return
                category.Files.Select(file => new { file, lvi = this.GetListViewItemForFile(file, false) })
                    .Where(b => b.lvi != null)
                    .Select(b => b.lvi);
        }

        /// <summary>
        /// Dispatches on file type to the table builder for tests, PDDs, or additional-code and
        /// module files; any other type gets no rows. Each result is a list of grid rows, and each
        /// row is a sequence of cells.
        /// </summary>
        public IEnumerable<IEnumerable<IGridCell>> GetFileDetails(LibraryFile fileDetails, string currentSearchText)
        {
            if (fileDetails.Type == FileType.Test)
            {
                return this.GetTestFileDetails(fileDetails, currentSearchText);
            }
            else if (fileDetails.Type == FileType.PDD)
            {
                return this.GetPDDFileDetails(fileDetails, currentSearchText);
            }
            else if (fileDetails.Type == FileType.AdditionalCode || fileDetails.Type == FileType.Module)
            {
                return this.GetAdditionalCodeFileDetails(fileDetails, currentSearchText);
            }
            else
            {
                return Enumerable.Empty<IEnumerable<IGridCell>>();
            }
        }

        public bool HasLibrary => m_library != null;

        /// <summary>
        /// Returns the chain of categories from a top-level category down to the first category
        /// holding a file with the same FileName. Stack enumeration yields the deepest category
        /// first and the top-level one last. The stack is empty if no category holds the file or
        /// there is no library.
        /// </summary>
        public Stack<Category> FindCategoriesContainingFile(LibraryFile file)
        {
            var categoriesSoFar = new Stack<Category>();

            if (this.m_library == null)
            {
                return categoriesSoFar;
            }

            // Each failed top-level search pops everything it pushed, so the stack is empty again
            // before the next top-level category is tried.
            foreach (Category category in m_library.Current.TopLevelCategories)
            {
                if (this.FindCategoriesContainingFile(category, categoriesSoFar, file))
                {
                    return categoriesSoFar;
                }
            }

            return categoriesSoFar;
        }

        public string GetFullFilename(LibraryFile file)
        {
            if (m_library != null)
            {
                return m_library.Current.GetFullFilename(file);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Parse a library device file, library include file or module file to give the code it contains.
        /// </summary>
        public void ParseAdditionalCodeOrDeviceFile(LibraryFile file, out string code, out int offset)
        {
            // These defaults, empty code and offset 0, are what PDD files and any other unhandled
            // type get back.
            code = "";
            offset = 0;
            switch (file.Type)
            {
                case FileType.AdditionalCode:
                    // Additional code is plain text, so it needs no parsing and the offset stays
                    // 0.
                    code = file.GetText();
                    break;

                case FileType.Test:
                    // Test files are parsed as device files, but only the preamble is parsed,
                    // which separates the code from the header. Offset receives the line on which
                    // the code starts within the whole file. The temporary directory gives the IO
                    // context a path for the created file, and it is disposed once parsing ends.
                    using (var tempDir = new TempDir())
                    {
                        var devFile = MELMELIA.XJEase.XJEEngine.ParseDeviceFilePreamble(new BaseIoContext(tempDir.Path).CreateFile(file.FileName, file.GetCorrespondingFileType()), null, file.Contents);
                        code = devFile.Code;
                        offset = devFile.CodeStartLineNumber;
                    }

                    break;

                case FileType.Module:
                    // For modules the code is the summary text from ParseModule, which may instead
                    // hold an IO error message.
                    code = ParseModule(file);
                    break;
            }
        }

        /// <summary>
        /// There is no project to add to, so null is returned; a subclass can override this.
        /// </summary>
        public virtual string AddFileToProject(LibraryFile file)
        {
            return null;
        }

        /// <summary>
        /// Always reports failure with an empty error list here; a subclass can override this to
        /// actually save.
        /// </summary>
        public virtual bool SaveLibraryIncludeFile(LibraryFile file, string fullPathToSaveTo, out List<Error> errors)
        {
            errors = new List<Error>();
            return false;
        }

        /// <summary>
        /// Suggests a test group name from a device file name. It finds the first test file
        /// matching the name, by search text or part number, and singularises that file's top-level
        /// category name: a category "Resistors" gives "Resistor Tests". Returns null for an empty
        /// name, when no file matches, or when the file is in no category.
        /// </summary>
        public string GetDefaultTestGroupName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }

            var matchingFile = this.FindFilesMatchingSearchCriteria(fileName, FileType.Test).FirstOrDefault();
            if (matchingFile is null)
            {
                return null;
            }

            // Stack enumeration runs deepest first, so LastOrDefault picks the top-level category
            // where the search path began.
            var category = this.FindCategoriesContainingFile(matchingFile).LastOrDefault();
            if (category != null)
            {
                return $@"{this.SingulariseCategory(category.Name)} Tests";
            }

            return null;
        }

        /// <summary>
        /// Singularises each space-separated word with the English pluralization service, keeps a
        /// trailing comma and drops words that end in ')'. For "Resistors, Capacitors (Legacy)" the
        /// words become "Resistor," and "Capacitor", giving "Resistor, Capacitor". "Miscellaneous"
        /// is returned unchanged.
        /// </summary>
        private string SingulariseCategory(string categoryName)
        {
            if (categoryName == "Miscellaneous")
            {
                return categoryName;
            }

            var ps = PluralizationService.CreateService(new CultureInfo("en"));

            var singulariseWordsSn = categoryName.Split(' ')
                .Aggregate(new List<string>(), (alreadyDone, word) =>
                {
                    // The comma is removed before singularising so that it does not affect the
                    // word, then added back after it.
                    var isLastProcessed = word.EndsWith(",");
                    var wordToProcess = isLastProcessed ? word.Substring(0, word.Length - 1) : word;

                    // A word ending in ')' adds nothing to the list, so it vanishes from the
                    // result.
                    var isInBrackets = wordToProcess.EndsWith(")");
                    if (!isInBrackets)
                    {
                        alreadyDone.Add(ps.Singularize(wordToProcess) + (isLastProcessed ? "," : ""));
                    }

                    return alreadyDone;
                });

            return string.Join(" ", singulariseWordsSn);
        }

        /// <summary>
        /// Returns null when there is no library or the display text is empty, and callers filter
        /// those nulls out. The LibraryFile is kept in Tag, so the item can be mapped back to its
        /// file.
        /// </summary>
        private System.Windows.Forms.ListViewItem GetListViewItemForFile(LibraryFile file, bool showCategory)
        {
            if (m_library == null)
            {
                return null;
            }

            string itemText;

            if (showCategory)
            {
                // Pass in the full category + filename of the file
                itemText = m_library.Current.GetFullFilename(file);
            }
            else
            {
                // Pass in just the filename of the file
                itemText = file.FileName;
            }

            if (string.IsNullOrEmpty(itemText))
            {
                // If the category and file name prefix is empty, don't include this file
                return null;
            }

            var listItem = new System.Windows.Forms.ListViewItem(itemText) { Tag = file };
            // Types other than Test, PDD, AdditionalCode and Module get no image key.
            if (file.Type == FileType.Test)
            {
                listItem.ImageKey = TestFileImageKey;
            }
            else if (file.Type == FileType.PDD)
            {
                listItem.ImageKey = PassiveFileImageKey;
            }
            else if (file.Type == FileType.AdditionalCode || file.Type == FileType.Module)
            {
                listItem.ImageKey = AdditionalCodeFileImageKey;
            }

            return listItem;
        }

        /// <summary>
        /// Runs the library's text search for the requested types. When text is given and tests are
        /// among those types, files with a matching part number are merged in, and
        /// LibraryFileComparer removes files that both searches found.
        /// </summary>
        private IEnumerable<LibraryFile> FindFilesMatchingSearchCriteria(string searchText, params FileType[] typesToFind)
        {
            if (m_library == null)
            {
                return Enumerable.Empty<LibraryFile>();
            }

            var libraryFiles = m_library.Current.SearchFiles(searchText, typesToFind);

            if (!string.IsNullOrEmpty(searchText) && typesToFind.Contains(FileType.Test))
            {
                // As part of the search, we should also include any files that have a matching part number
                libraryFiles = libraryFiles.Union(m_library.Current.SearchByPartNumber(searchText), LibraryFileComparer.Instance);
            }

            return libraryFiles;
        }

        /// <summary>
        /// Depth-first search that pushes each visited category and pops it again when nothing
        /// below it matches. On success the stack therefore holds exactly the path down to the
        /// containing category. Files match on ordinal, case-sensitive FileName equality, and the
        /// first match in pre-order wins.
        /// </summary>
        private bool FindCategoriesContainingFile(Category thisCatgeory, Stack<Category> categoriesSoFar, LibraryFile file)
        {
            categoriesSoFar.Push(thisCatgeory);

            if (thisCatgeory.Files.Any(f => f.FileName.Equals(file.FileName)))
            {
                return true;
            }

            foreach (var cat in thisCatgeory.SubCategories)
            {
                if (this.FindCategoriesContainingFile(cat, categoriesSoFar, file))
                {
                    return true;
                }
            }

            categoriesSoFar.Pop();
            return false;
        }

        /// <summary>
        /// Builds the label/value rows that every file type shares. lastColumnSpan is the number of
        /// value columns in the table, so each two-cell row spans 1 + lastColumnSpan: 4 columns for
        /// a test file with a bus table, where lastColumnSpan is 3. Device name is skipped for
        /// additional code and modules, and an empty name or description gets no row.
        /// </summary>
        private IEnumerable<IEnumerable<IGridCell>> GetFileProperties(LibraryFile fileDetails, int lastColumnSpan, string currentSearchText)
        {
            var cells = new List<IEnumerable<IGridCell>>();

            if ((fileDetails.Type != FileType.AdditionalCode) && (fileDetails.Type != FileType.Module) && (fileDetails.Name != string.Empty))
            {
                cells.Add(this.GetTextBoxRow(lastColumnSpan, "Device Name", fileDetails.Name));
            }

            if (fileDetails.Description != string.Empty)
            {
                cells.Add(this.GetTextBoxRow(lastColumnSpan, "Description", fileDetails.Description));
            }

            if (fileDetails.PartNumbers.Any())
            {
                List<string> partNumbers = new List<string>();

                // Here the search words are split on any whitespace. If every word occurs in the
                // name or description, or contains one of them, all part numbers are shown
                // unfiltered; otherwise only part numbers that match the query are kept,
                // deduplicated and sorted.
                if (!string.IsNullOrEmpty(currentSearchText.Trim()))
                {
                    var currentSearchWords = currentSearchText.Split(new char[0], System.StringSplitOptions.RemoveEmptyEntries);

                    var allWordsInFileDetails = true;
                    foreach (var word in currentSearchWords)
                    {
                        if (!fileDetails.Name.Contains(word, System.StringComparison.CurrentCultureIgnoreCase)
                            && !fileDetails.Description.Contains(word, System.StringComparison.CurrentCultureIgnoreCase)
                            && !word.Contains(fileDetails.Name, System.StringComparison.CurrentCultureIgnoreCase)
                            && !word.Contains(fileDetails.Description, System.StringComparison.CurrentCultureIgnoreCase))
                        {
                            allWordsInFileDetails = false;
                            break;
                        }
                    }

                    if (allWordsInFileDetails)
                    {
                        partNumbers = fileDetails.PartNumbers.ToList();
                    }
                    else
                    {
                        // Only display part numbers which match or sound close to the query
                        partNumbers = this.FilterPartNumbers(fileDetails, currentSearchText);

                        // Remove duplicate part numbers
                        partNumbers = partNumbers.Distinct().ToList();

                        // Display part numbers alphabetically
                        partNumbers.Sort();
                    }
                }
                else
                {
                    // Display all part numbers
                    partNumbers = fileDetails.PartNumbers.ToList();
                }

                // A joined list longer than 500 characters is cut to its first 500 and followed by
                // "...", so a 620-character list loses its last 120.
                var partNumberTxt = string.Join(", ", partNumbers);

                if (partNumberTxt.Length > 500)
                {
                    partNumberTxt = partNumberTxt.Substring(0, 500) + "...";
                }

                cells.Add(this.GetTextBoxRow(lastColumnSpan, "Part Numbers", partNumberTxt));
            }

            if (fileDetails.Version != null)
            {
                cells.Add(this.GetTextBoxRow(lastColumnSpan, "Version", fileDetails.Version.ToString()));
            }

            if (fileDetails.CompatibilityVersion != null)
            {
                // A single cell spans lastColumnSpan + 1, which also covers the label column,
                // because this row is a sentence and not a label/value pair.
                cells.Add(this.GetTextBoxRow(lastColumnSpan + 1, string.Format("This file works with MELMELIA v{0} onwards", fileDetails.CompatibilityVersion.ToMelmeliaRelease().ToString())));
            }

            // A blank read-only spacer spanning the full width is always added last, setting the
            // properties apart from whatever follows.
            cells.Add(
                new List<IGridCell>
                {
                    new GridCellTextBox
                    { Text = " ", ReadOnly =
                    true, ColumnSpan = lastColumnSpan + 1 }
                });

            return cells;
        }

        //Filter out part numbers which don't match the search query (the query may contain several words/part numbers)
        //To do this, we:
        // 1. try matching the whole query with part numbers by checking if each part number contains all the words in the query
        // 2. try matching the start of each part number with the part number search strings built from the query
        public List<string> FilterPartNumbers(LibraryFile fileDetails, string currentSearchText)
        {
            var partNumbers = new List<string>();

            // Check if the whole query matches a part number by checking if each part number contains all the words in the query
            var allPartNumbersInDetails = fileDetails.PartNumbers;
            // Splits on spaces only. A part number is kept when it contains every word, ignoring
            // case, so "74 hc" keeps "SN74HC00" but not "74LS00". A blank query has no words, so
            // every part number is kept.
            var currentSearchWords = currentSearchText.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);

            foreach (var partNumberInDetails in allPartNumbersInDetails)
            {
                var goodMatch = true;

                foreach (var word in currentSearchWords)
                {
                    if (partNumberInDetails.IndexOf(word, System.StringComparison.CurrentCultureIgnoreCase) < 0)
                    {
                        goodMatch = false;
                        break;
                    }
                }

                if (goodMatch)
                {
                    partNumbers.Add(partNumberInDetails);
                }
            }

            // Duplicates in PartNumbers are removed before returning.
            if (partNumbers.Any())
            {
                return partNumbers.Distinct().ToList();
            }

            // Check if a part number starts with any of the part number search strings
            var searchStrings = LibrarySearchMethods.GetPartNumberSearchStrings(currentSearchText);

            // Returns at the first search string that yields any prefix match, so later strings
            // are tried only when earlier ones found nothing. StartsWith uses the default
            // culture-sensitive, case-sensitive comparison. Blank strings are skipped because
            // every part number starts with an empty string.
            foreach (var searchString in searchStrings)
            {
                if (string.IsNullOrWhiteSpace(searchString))
                {
                    continue;
                }

                foreach (var partNumberInDetails in allPartNumbersInDetails)
                {
                    if (partNumberInDetails.StartsWith(searchString))
                    {
                        partNumbers.Add(partNumberInDetails);
                    }
                }

                if (partNumbers.Any())
                {
                    return partNumbers.Distinct().ToList();
                }
            }

            // Reached only when no search string produced a match, so the list returned here is
            // empty.
            return partNumbers.Distinct().ToList();
        }

        /// <summary>
        /// Parses the test file's device preamble with an empty-path IO context to read its bus
        /// list. When buses exist the table has three value columns beside the label column. A
        /// failed parse or a bus-free file gives a properties-only table with one value column.
        /// </summary>
        private IEnumerable<IEnumerable<IGridCell>> GetTestFileDetails(LibraryFile libraryFile, string currentSearchText)
        {
            var devFile = MELMELIA.XJEase.XJEEngine.ParseDeviceFilePreamble(new MelmeliaFile(libraryFile.FileName, MelmeliaFileType.Device, new BaseIoContext(string.Empty)), null, libraryFile.Contents);

            bool hasBusses = !devFile.ParseFailed && devFile.Busses.Any();

            // 1 or 3 columns will be used (depending on whether a Bus table exists)
            int columnCount = hasBusses ? 3 : 1;

            var tableRows = new List<IEnumerable<IGridCell>>();

            tableRows.AddRange(GetFileProperties(libraryFile, columnCount, currentSearchText));

            if (hasBusses)
            {
                // Add Bus Header Row
                tableRows.Add(this.GetColumnHeaderRow("Bus Name", "Pins", "Disable Values", "Test Coverage"));

                foreach (var bus in devFile.Busses)
                {
                    // Each bus row is four single-span cells: name, pins, disable values and
                    // coverage, which together match the label column plus the three value
                    // columns.
                    var disableText = EnumStringAttribute.ToString(bus.Disable);
                    var coverageText = this.GetCoverageText(bus.Coverage);
                    var pinsText = string.Join(", ", bus.Pins.Select(p => p.DisplayName).ToArray());

                    tableRows.Add(this.GetTextBoxRow(1, bus.Name, pinsText, disableText, coverageText));
                }
            }

            // A spacer separates the bus table from the include list; without buses the property
            // block already ends with a spacer.
            if (libraryFile.IncludeFiles.Any())
            {
                if (hasBusses)
                {
                    tableRows.Add(
                        new List<IGridCell>
                        {
                            new GridCellTextBox
                            { Text = " ", ReadOnly =
                            true, ColumnSpan = columnCount + 1 }
                        });
                }

                tableRows.AddRange(this.GetTestFilesIncludeFilesDetails(libraryFile, columnCount));
            }

            return tableRows;
        }

        /// <summary>
        /// Yields the include-file link rows. The first row carries a header whose RowSpan equals
        /// the file count, and each later row puts null in that column because the spanning header
        /// already fills it. Each link spans columnSpan, so these rows are as wide as the property
        /// rows. The count check protects First(), which throws on an empty sequence.
        /// </summary>
        private IEnumerable<IEnumerable<IGridCell>> GetTestFilesIncludeFilesDetails(LibraryFile parentFile, int columnSpan)
        {
            var includeFiles = parentFile.IncludeFiles.Count();

            if (includeFiles > 0)
            {
                var header = new GridCellRowHeader { Text = "Additional Code Files", RowSpan = includeFiles, TextAlignment = DevAge.Drawing.ContentAlignment.TopLeft };

                var includeFileCells = parentFile.IncludeFiles.Select(
                    f => new GridCellLink(f.FileName) { Tag = f, ColumnSpan = columnSpan });

                yield return new List<IGridCell> { header, includeFileCells.First() };

                foreach (var link in includeFileCells.Skip(1))
                {
                    yield return new List<IGridCell> { null, link };
                }
            }
        }

        /// <summary>
        /// Parses the PDD contents to list its connections. A successful parse with at least one
        /// connection gives two value columns, for the From and To cells beside the connection
        /// type. Otherwise only the properties are shown.
        /// </summary>
        private IEnumerable<IEnumerable<IGridCell>> GetPDDFileDetails(LibraryFile libraryFile, string currentSearchText)
        {
            var tableRows = new List<IEnumerable<IGridCell>>();
            var pddFile = new PddParser().Parse(libraryFile.Contents, new BaseIoContext(string.Empty), libraryFile.FileName);

            int columnCount = 1;

            // If the PDD didn't fail to parse, and it has some connections, display the connections
            if (!pddFile.ParseFailed && pddFile.Connections.Any())
            {
                columnCount = 2;
            }

            tableRows.AddRange(this.GetFileProperties(libraryFile, columnCount, currentSearchText));

            if (!pddFile.ParseFailed && pddFile.Connections.Any())
            {
                // Add Connection Header Row
                tableRows.Add(this.GetColumnHeaderRow("Connection Type", "From", "To"));

                // Add each connection to the file details
                foreach (var pddConn in pddFile.Connections)
                {
                    tableRows.Add(this.GetTextBoxRow(1, pddConn.ConnType.ToString(), pddConn.ConnectFrom, pddConn.ConnectTo));
                }
            }

            return tableRows;
        }

        private IEnumerable<IEnumerable<IGridCell>> GetAdditionalCodeFileDetails(LibraryFile libraryFile, string currentSearchText)
        {
            return this.GetFileProperties(libraryFile, 1, currentSearchText);
        }

        /// <summary>
        /// A category with subcategories becomes a branch whose children are built recursively in
        /// SortOrder; a category without them becomes a leaf. Both kinds of node keep the Category
        /// in Tag.
        /// </summary>
        private ITreeModel CreateCategoryTree(Category cat)
        {
            if (cat.SubCategories.Any())
            {
                var category = new MultiLevelTree(cat.Name) { Tag = cat };

                // Order the subcategories
                foreach (Category subCategory in cat.SubCategories.OrderBy(c => c.SortOrder))
                {
                    category.AddChild(this.CreateCategoryTree(subCategory));
                }

                return category;
            }
            else
            {
                return new TreeLeaf(cat.Name) { Tag = cat };
            }
        }

        /// <summary>
        /// Makes one read-only row from the given texts. Only the last cell takes
        /// lastCellColumnSpan, and the rest span 1. The first cell, the label, does not wrap while
        /// the value cells do: ("Version", "2.1") with span 3 gives a one-column label and a
        /// three-column value.
        /// </summary>
        private IEnumerable<IGridCell> GetTextBoxRow(int lastCellColumnSpan, params string[] textValues)
        {
            var columnCount = textValues.Count();

            for (var i = 0; i < columnCount; i++)
            {
                var colSpan = (i == columnCount - 1) ? lastCellColumnSpan : 1;
                var allowWordWrap = i > 0;

                yield return new GridCellTextBox
                {
                    Text = textValues.ElementAt(i),
                    ReadOnly = true,
                    ColumnSpan = colSpan,
                    WordWrap = allowWordWrap,
                    TextAlignment = DevAge.Drawing.ContentAlignment.TopLeft
                };
            }
        }

        /// <summary>
        /// One column header cell per value, in the order given.
        /// </summary>
        private IEnumerable<IGridCell> GetColumnHeaderRow(params string[] headerValues)
        {
            foreach (var headerValue in headerValues)
            {
                yield return new GridCellColumnHeader() { Text = headerValue };
            }
        }

        /// <summary>
        /// Takes the display strings of the tracked flags that are set in coverage, in array order,
        /// and joins them with ", " using StringJoin. With Stuck and PropagationLow set, two
        /// strings are joined. With none of the three set, the result is "None".
        /// </summary>
        private string GetCoverageText(NcTestCoverage coverage)
        {
            string tmp = m_coverageValues.Where(c => (c & coverage) != 0).Select(c => EnumStringAttribute.ToString(c)).StringJoin(", ");
            return tmp.Length == 0 ? "None" : tmp;
        }

        /// <summary>
        /// Writes the module bytes into a temporary directory so that XJModuleReader can open the
        /// file by name through an IO context rooted there, and returns the reader's summary. An
        /// IOException while reading becomes the summary as its message; any other exception
        /// propagates.
        /// </summary>
        private string ParseModule(LibraryFile file)
        {
            // Create the required files in a temporary directory, to prevent them from clogging up the user's library directory
            var moduleSummary = "";
            using (var tempDir = new TempDir())
            {
                var pathAssume = tempDir.GetPath(file.FileName);
                var ioc = new BaseIoContext(tempDir.Path);
                System.IO.File.WriteAllBytes(pathAssume, file.Contents);

                try
                {
                    using (var xjModuleReader = XJModuleReader.Open(ioc, file.FileName))
                    {
                        moduleSummary = xjModuleReader.Summary;
                    }
                }
                catch (System.IO.IOException ioEx)
                {
                    // Failed to read/parse the module file successfully
                    moduleSummary = ioEx.Message;
                }
            }

            return moduleSummary;
        }
    }
}
