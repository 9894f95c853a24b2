// Exceptions and the file header data the System Design editor uses.
using System;

namespace Melnotro.Designer.SdDrawing.Implementation.UI
{
    /// <summary>An error whose message is meant for the user (shown as is, without a stack trace).</summary>
    public class InformationMessageException : Exception
    {
        public InformationMessageException(string message)
            : base(message)
        {
        }

        public InformationMessageException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}

namespace Melnotro.Designer.SystemDesign.Services.Serialization
{
    /// <summary>The document was written by a newer version than this one reads.</summary>
    public class VersionUnsupportedException : Exception
    {
        public VersionUnsupportedException(string message)
            : base(message)
        {
        }
    }

}

namespace Melnotro.Designer.SystemDesign.Services.Serialization.V1
{
    /// <summary>The header of a saved document ("core.json" in the archive): the format version.</summary>
    public class CoreData
    {
        public int Id { get; set; }

        public int Version { get; set; }

        public DateTime Modified { get; set; }
    }

    /// <summary>What a save stamps into the header: the format version the loader accepts and the save time.</summary>
    public static class CoreDataConverter
    {
        public const int CurrentVersion = 1;

        public static DateTime CurrentModified => DateTime.UtcNow;
    }
}
