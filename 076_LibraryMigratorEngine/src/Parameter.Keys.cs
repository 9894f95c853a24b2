namespace LibraryMigrator.Engine
{
    public partial class Parameter
    {
        /// <summary>
        /// Names of the source parameters the category recognizers read.
        /// </summary>
        public static class Keys
        {
            public const string Comment = "Comment";
            public const string Description = "Description";
            public const string PartDescription = "Part Description";
        }
    }
}
