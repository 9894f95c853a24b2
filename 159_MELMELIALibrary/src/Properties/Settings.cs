namespace MELMELIA.Library.Properties
{
    /// <summary>
    /// Connection string templates; the data source is filled in for each library file.
    /// </summary>
    internal sealed class Settings
    {
        public static Settings Default { get; } = new Settings();

        public string SQLiteConnectionString => "Version=3;FailIfMissing=True";
    }

    internal static class Resources
    {
        /// <summary>
        /// The tables of an empty library.
        /// </summary>
        internal static string CreateEmptyDatabase =>
            "CREATE TABLE Category ([Id] INTEGER PRIMARY KEY, [Path] TEXT NOT NULL, [SortOrder] INTEGER NULL);\n" +
            "CREATE TABLE ChangeLog ([FileId] INTEGER NOT NULL, [Version] TEXT NOT NULL, [Description] TEXT NOT NULL, PRIMARY KEY([FileId], [Version]));\n" +
            "CREATE TABLE File ([Id] INTEGER PRIMARY KEY, [FileName] TEXT NOT NULL, [DeviceName] TEXT NOT NULL, [CategoryId] INTEGER NOT NULL, " +
            "[Description] TEXT NOT NULL, [Version] TEXT NOT NULL, [Compatibility] TEXT NULL, [Content] BLOB NOT NULL, [Checksum] TEXT NOT NULL, [Type] INT NOT NULL);\n" +
            "CREATE TABLE IncludeMapping ([DeviceId] INTEGER NOT NULL, [IncludeId] INTEGER NOT NULL, [Order] INT NOT NULL, PRIMARY KEY([DeviceId], [IncludeId]));\n" +
            "CREATE TABLE Parameter ([Id] INTEGER PRIMARY KEY, [Version] TEXT NOT NULL, [Build] INT NOT NULL, [LibraryId] GUID NULL, [ReleaseDate] DATETIME NOT NULL, [Description] TEXT NULL);\n" +
            "CREATE TABLE Part ([PartName] TEXT NOT NULL, [FileId] INTEGER NOT NULL, PRIMARY KEY([PartName], [FileId]));\n";
    }
}
