using System.IO;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.Library;

namespace MELMELIA.DeveloperCommon.BusinessLayer.Controllers
{
    /// <summary>
    /// The XJEase library installed with MELMELIA: the library database in the factory's installation folder (the
    /// first library file there, by name), opened once; where none can be opened, the null library, which finds no
    /// file. The libraries to choose from are that one library, with its metadata.
    /// </summary>
    [Lifetime(Lifetime.SingleInstance)]
    public class XJEaseLibraryController : IXJEaseLibraryController, IDisposable
    {
        /// <summary>The library files' extension, as the file dialogs name it.</summary>
        private const string LibraryFilePattern = "*.xjeaselib";

        private readonly XJEaseLibraryMetadata m_metadata;

        public XJEaseLibraryController(IXJEaseLibraryFactory factory)
        {
            string folder = factory.DefaultInstallationPath;
            string path = Directory.Exists(folder)
                ? Directory.GetFiles(folder, LibraryFilePattern).OrderBy(f => f, StringComparer.OrdinalIgnoreCase).FirstOrDefault()
                : null;
            bool opened = factory.TryOpenLibrary(path, Path.GetFileNameWithoutExtension(path), out IXJEaseLibrary library, out _);
            Current = library;
            m_metadata = new XJEaseLibraryMetadata
            {
                Id = library.Id,
                BuildNumber = library.BuildNumber,
                Description = library.Description,
                Path = path ?? folder,
                ShortName = library.Name,
                IsValid = opened,
            };
        }

        public IXJEaseLibrary Current { get; }

        public IEnumerable<XJEaseLibraryMetadata> LibraryMetadata => new[] { m_metadata };

#pragma warning disable CS0067 // The event 'XJEaseLibraryController.LibraryChanged' is never used
        /// <summary>
        /// The installed library is opened once, and nothing changes it while the application runs, so this is not
        /// raised.
        /// </summary>
        public event EventHandler LibraryChanged;
#pragma warning restore CS0067

        public void Dispose()
        {
            Current.Dispose();
        }
    }
}
