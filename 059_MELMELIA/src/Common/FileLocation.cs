using System;

namespace MELMELIA.Common
{
    /// <summary>
    /// A line in a file, optionally with the location it leads to inside an included file
    /// (<see cref="SubLocation"/>). The default value is the empty location.
    /// </summary>
    [Serializable]
    public struct FileLocation : IEquatable<FileLocation>, IFormattable
    {
        private readonly FileLocation[] m_sub;

        public static readonly FileLocation Empty = default;

        public FileLocation(string fileName)
            : this(fileName, 0)
        {
        }

        public FileLocation(string fileName, uint lineNumber)
        {
            FileName = fileName;
            LineNumber = lineNumber;
            m_sub = null;
        }

        public FileLocation(string fileName, FileLocation subLocation)
            : this(fileName, 0, subLocation)
        {
        }

        public FileLocation(string fileName, uint lineNumber, FileLocation subLocation)
        {
            FileName = fileName;
            LineNumber = lineNumber;
            m_sub = new[] { subLocation };
        }

        /// <summary>The same place as <paramref name="location"/> with the innermost line replaced.</summary>
        public FileLocation(FileLocation location, uint lineNumber)
        {
            FileName = location.FileName;
            if (location.HasSubLocation)
            {
                LineNumber = location.LineNumber;
                m_sub = new[] { new FileLocation(location.SubLocation, lineNumber) };
            }
            else
            {
                LineNumber = lineNumber;
                m_sub = null;
            }
        }

        public string FileName { get; }

        /// <summary>The file of the innermost location, the one the line refers to.</summary>
        public string Path => Innermost.FileName;

        /// <summary>1-based line; 0 when the location is the whole file.</summary>
        public uint LineNumber { get; }

        public bool IsEmpty => string.IsNullOrEmpty(FileName);

        public bool HasSubLocation => m_sub != null;

        public FileLocation SubLocation => m_sub != null ? m_sub[0] : Empty;

        /// <summary>The deepest sub-location (this location when it has none).</summary>
        public FileLocation Innermost => HasSubLocation ? SubLocation.Innermost : this;

        public FileLocation WithSubLocation(in FileLocation subLocation)
        {
            return new FileLocation(FileName, LineNumber, subLocation);
        }

        public bool Equals(FileLocation other)
        {
            return string.Equals(FileName, other.FileName, StringComparison.OrdinalIgnoreCase)
                && LineNumber == other.LineNumber
                && HasSubLocation == other.HasSubLocation
                && (!HasSubLocation || SubLocation.Equals(other.SubLocation));
        }

        public override bool Equals(object obj) => obj is FileLocation other && Equals(other);

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(FileName ?? "") ^ (int)LineNumber;
        }

        public static bool operator ==(FileLocation a, FileLocation b) => a.Equals(b);

        public static bool operator !=(FileLocation a, FileLocation b) => !a.Equals(b);

        /// <summary>"file(line)", or just the file when there is no line; sub-locations follow after " -> ".</summary>
        public override string ToString()
        {
            if (IsEmpty)
                return "";
            string text = LineNumber > 0 ? $"{FileName}({LineNumber})" : FileName;
            return HasSubLocation ? text + " -> " + SubLocation : text;
        }

        /// <summary>A location has one text form, so the format is not used.</summary>
        public string ToString(string format, IFormatProvider formatProvider) => ToString();
    }
}
