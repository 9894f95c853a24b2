/*
 * Maps the Parameter table row holding a library's schema version, build number, library id,
 * release date and description.
 */
using System;
using Dapper.Contrib.Extensions;
using MELMELIA.ProjectClasses;

namespace MELMELIA.Library.DataAccess
{
    [Table("Parameter")]
    class Parameters
    {
        /// <summary>
        /// Key that Dapper.Contrib's Update matches on when DatabaseEditor writes this row back.
        /// </summary>
        [Key]
        public long Id { get; set; }

        public Version Version { get; set; }

        public int Build { get; set; }

        public Guid? LibraryId { get; set; }

        public DateTime ReleaseDate { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// When no id is given, the library id falls back to LibraryIds.Melmelia.
        /// </summary>
        public static Parameters Create(int build = 0, Guid? libraryId = null)
        {
            // ReleaseDate is today's local date at midnight, and Description stays null until a
            // caller sets it.
            var parameters = new Parameters
            {
                Version = XJEaseLibrary.CurrentSchemaVersion,
                Build = build,
                LibraryId = libraryId ?? LibraryIds.Melmelia,
                ReleaseDate = DateTime.Today
            };
            return parameters;
        }
    }
}
