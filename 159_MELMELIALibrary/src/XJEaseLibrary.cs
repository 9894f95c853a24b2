using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Library.DataAccess;
using MELMELIA.ProjectClasses;

namespace MELMELIA.Library
{
    /// <summary>
    /// A library database opened for reading: its parameters, categories and files, read through
    /// the query layer as they are asked for.
    /// </summary>
    internal class XJEaseLibrary : IXJEaseLibrary
    {
        /// <summary>
        /// The schema new libraries are created with: the Parameter table holds the library id and
        /// description.
        /// </summary>
        public static readonly Version CurrentSchemaVersion = new Version(2, 0);

        private readonly IQueryDatabase m_db;
        private readonly Parameters m_parameters;
        private CategoryCache<FullCategory> m_categories;

        public XJEaseLibrary(IQueryDatabase db, string name)
        {
            m_db = db;
            Name = name;
            m_parameters = db.GetParameters() ?? throw new XJEaseLibraryException("The XJEase library has no parameters.");
        }

        public bool IsDisposed { get; private set; }

        public int BuildNumber => m_parameters.Build;

        public Guid Id => m_parameters.LibraryId ?? LibraryIds.Melmelia;

        public string Description => m_parameters.Description ?? "";

        public string Name { get; }

        public IEnumerable<Category> TopLevelCategories => Categories;

        private CategoryCache<FullCategory> Categories
        {
            get
            {
                if (m_categories == null)
                {
                    var categories = new CategoryCache<FullCategory>(m_db, name => new FullCategory(this, name));
                    foreach (var category in m_db.GetCategories().OrderBy(c => c.Path))
                    {
                        categories.Add(category.Path);
                    }
                    m_categories = categories;
                }
                return m_categories;
            }
        }

        /// <summary>
        /// NullLibraryFile.Instance when the library has no file of that name.
        /// </summary>
        public LibraryFile GetFile(string fileName)
        {
            var row = m_db.FindFileByName(fileName);
            return row == null ? NullLibraryFile.Instance : new LibraryFileImpl(this, row);
        }

        /// <summary>
        /// Files whose name, description or part numbers hold every word; with no types given,
        /// files of every type.
        /// </summary>
        public IEnumerable<LibraryFile> SearchFiles(string text, params FileType[] typesToFind)
        {
            return Types(typesToFind)
                .SelectMany(t => m_db.SearchFiles(text, t))
                .Distinct()
                .Select(r => (LibraryFile)new LibraryFileImpl(this, r))
                .ToList();
        }

        public IEnumerable<LibraryFile> SearchFiles(string text, LibraryFileProperty searchType, params FileType[] typesToFind)
        {
            if (searchType == LibraryFileProperty.PartNumber)
            {
                var types = Types(typesToFind);
                return SearchByPartNumber(text).Where(f => types.Contains(f.Type)).ToList();
            }

            var words = (text ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            return SearchFiles(text, typesToFind)
                .Where(f =>
                {
                    string field = searchType == LibraryFileProperty.FileName ? f.FileName : f.Description ?? "";
                    return words.All(w => field.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0);
                })
                .ToList();
        }

        /// <summary>
        /// The categories holding the given files, each with only those files.
        /// </summary>
        public IEnumerable<Category> MakeCategoryHierarchy(IEnumerable<LibraryFile> files)
        {
            var hierarchy = new CategoryCache<PartialCategory>(m_db, name => new PartialCategory(name, Id));
            var byPath = new Dictionary<string, PartialCategory>();
            foreach (var file in files)
            {
                string path = Categories[file.CategoryId]?.Path;
                if (path == null)
                {
                    continue;
                }
                if (!byPath.TryGetValue(path, out PartialCategory category))
                {
                    category = hierarchy.Add(path);
                    byPath.Add(path, category);
                }
                category.Add(file);
            }
            return hierarchy.ToList();
        }

        public IEnumerable<LibraryFile> SearchByPartNumber(string partNumber)
        {
            return m_db.SearchByPartNumber(partNumber).Select(r => (LibraryFile)new LibraryFileImpl(this, r)).ToList();
        }

        /// <summary>
        /// True when no file of the library needs a newer XJEase than <paramref name="version"/>.
        /// </summary>
        public bool CheckCompatibility(Version version)
        {
            return m_db.GetAllCompatVersions().All(v => v <= version);
        }

        /// <summary>
        /// The file name under its category path, such as "Memory/Flash/file.xje".
        /// </summary>
        public string GetFullFilename(LibraryFile file)
        {
            string path = Categories[file.CategoryId]?.Path;
            return string.IsNullOrEmpty(path) ? file.FileName : path + "/" + file.FileName;
        }

        internal IEnumerable<string> GetPartNumbers(long fileId) => m_db.GetPartNumbersForFile(fileId).Select(p => p.PartName).ToList();

        internal IEnumerable<LibraryFile> GetIncludeFiles(long fileId) => m_db.GetIncludeFiles(fileId).Select(r => (LibraryFile)new LibraryFileImpl(this, r)).ToList();

        internal byte[] GetFileContents(long fileId) => m_db.GetFileContents(fileId);

        internal IEnumerable<ChangeLogEntry> GetHistory(long fileId) => m_db.GetHistoryForFile(fileId).Select(r => new ChangeLogEntry(r)).ToList();

        internal IEnumerable<LibraryFile> GetFilesInCategory(long categoryId) => m_db.GetFilesInCategory(categoryId).Select(r => (LibraryFile)new LibraryFileImpl(this, r)).ToList();

        /// <summary>The types given, else every type once (the enum names some values twice).</summary>
        private static ICollection<FileType> Types(FileType[] typesToFind)
        {
            return typesToFind != null && typesToFind.Length > 0
                ? typesToFind
                : ((FileType[])Enum.GetValues(typeof(FileType))).Distinct().ToArray();
        }

        public void Dispose()
        {
            if (!IsDisposed)
            {
                (m_db as IDisposable)?.Dispose();
                IsDisposed = true;
            }
        }

        public override string ToString() => Name;
    }
}
