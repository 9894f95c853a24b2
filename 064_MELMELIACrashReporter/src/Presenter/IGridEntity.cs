using MELMELIA.CrashReporter.Model;

namespace MELMELIA.CrashReporter.Presenter
{
    /// <summary>One row of the details view: a report file, its size and whether it is included.</summary>
    public interface IGridEntity
    {
        FileItem File { get; }
        string Name { get; }
        string Size { get; }
        bool Selected { get; set; }
    }

    public static class GridEntityFactory
    {
        public static IGridEntity MakeGridItem(FileItem file)
        {
            return new GridEntity(file);
        }

        private class GridEntity : IGridEntity
        {
            public GridEntity(FileItem file)
            {
                File = file;
            }

            public FileItem File { get; }

            public string Name => File.FileName;

            public string Size => File.Length.FormatSize();

            public bool Selected
            {
                get => File.Included;
                set => File.Included = value;
            }
        }
    }
}
