using System;
using System.Linq;
using System.Runtime.Serialization;
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.Odb
{
    /// <summary>
    /// An ODB++ job that cannot be read, with the file and line where that was found when known.
    /// </summary>
    [Serializable]
    public class OdbException : Exception
    {
        public FileLocation Location { get; }

        public OdbException()
        {
        }

        public OdbException(string message) : base(message)
        {
        }

        public OdbException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public OdbException(FileLocation location, string message) : base(message)
        {
            Location = location;
        }

        public OdbException(FileLocation location, string message, Exception innerException) : base(message, innerException)
        {
            Location = location;
        }

        protected OdbException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override string ToString() => Location.IsEmpty ? Message : $"{Location}: {Message}";
    }

    /// <summary>
    /// The two ways lengths are given in a job; Imperial is another name for Inch.
    /// </summary>
    public enum Units
    {
        Inch,
        Imperial = Inch,
        Metric,
    }

    public enum Polarity
    {
        Invalid,
        Positive,
        Negative,
    }

    public enum LayerContext
    {
        None,
        Board,
        Misc,
    }

    /// <summary>
    /// A part of a job that reports what it could not read as warnings rather than failing.
    /// </summary>
    public interface IWarningsSource
    {
        IObservable<Warning> Warnings { get; }
    }

    internal static class OdbExtensions
    {
        /// <summary>
        /// Rethrows the first ODB++ error among those gathered, as it was thrown; the whole
        /// aggregate when there is none.
        /// </summary>
        public static void RethrowFirstOdbException(this AggregateException exception)
        {
            var first = exception.InnerExceptions.OfType<OdbException>().FirstOrDefault();
            if (first != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(first).Throw();
            }
            throw exception;
        }

        /// <summary>
        /// Passes on the source's warnings, changed by <paramref name="modify"/> when given;
        /// disposing the result stops them.
        /// </summary>
        public static IDisposable SubscribeTo(this IObserver<Warning> observer, IWarningsSource source, Func<Warning, Warning> modify = null)
        {
            return source.Warnings.Subscribe(
                w => observer.OnNext(modify == null ? w : modify(w)),
                observer.OnError);
        }
    }

    /// <summary>
    /// The type tag at the start of a line record, its one to four characters packed into one
    /// number, the first character in the lowest byte.
    /// </summary>
    public struct LineRecordType : IEquatable<LineRecordType>
    {
        public static readonly LineRecordType Null = default(LineRecordType);

        public uint Value { get; }

        public LineRecordType(byte c0) : this((uint)c0)
        {
        }

        public LineRecordType(byte c0, byte c1) : this(c0 | ((uint)c1 << 8))
        {
        }

        public LineRecordType(byte c0, byte c1, byte c2) : this(c0 | ((uint)c1 << 8) | ((uint)c2 << 16))
        {
        }

        public LineRecordType(byte c0, byte c1, byte c2, byte c3) : this(c0 | ((uint)c1 << 8) | ((uint)c2 << 16) | ((uint)c3 << 24))
        {
        }

        private LineRecordType(uint value)
        {
            Value = value;
        }

        public bool Equals(LineRecordType other) => Value == other.Value;

        public override bool Equals(object obj) => obj is LineRecordType other && Equals(other);

        public override int GetHashCode() => (int)Value;

        public static bool operator ==(LineRecordType a, LineRecordType b) => a.Value == b.Value;

        public static bool operator !=(LineRecordType a, LineRecordType b) => a.Value != b.Value;

        public override string ToString()
        {
            var chars = new char[4];
            int n = 0;
            for (uint v = Value; v != 0; v >>= 8)
            {
                chars[n++] = (char)(v & 0xFF);
            }
            return new string(chars, 0, n);
        }

        /// <summary>
        /// Record types of component files.
        /// </summary>
        public static class Values
        {
            public const uint Cmp = 'C' | ('M' << 8) | ('P' << 16);
            public const uint Top = 'T' | ('O' << 8) | ('P' << 16);
            public const uint Prp = 'P' | ('R' << 8) | ('P' << 16);
            public const uint Cpn = 'C' | ('P' << 8) | ('N' << 16);
            public const uint Pkg = 'P' | ('K' << 8) | ('G' << 16);
            public const uint Ipn = 'I' | ('P' << 8) | ('N' << 16);
            public const uint Dsc = 'D' | ('S' << 8) | ('C' << 16);
            public const uint Vnd = 'V' | ('N' << 8) | ('D' << 16);
            public const uint Mpn = 'M' | ('P' << 8) | ('N' << 16);
        }
    }

    /// <summary>
    /// Record types of feature files and EDA data.
    /// </summary>
    internal static class LineRecordTypes
    {
        public const uint Units = 'U';
        public const uint NumFeatures = 'F';
        public const uint Arc = 'A';
        public const uint Line = 'L';
        public const uint Pad = 'P';
        public const uint Text = 'T';
        public const uint Barcode = 'B';
        public const uint SurfaceStart = 'S';
        public const uint SurfaceEnd = 'S' | ('E' << 8);
        public const uint SurfaceCutout = 'O' | ('B' << 8);
        public const uint SurfaceLine = 'O' | ('S' << 8);
        public const uint SurfaceArc = 'O' | ('C' << 8);
        public const uint SurfaceConvolution = 'O' | ('E' << 8);

        public const uint Header = 'H' | ('D' << 8) | ('R' << 16);
        public const uint Layers = 'L' | ('Y' << 8) | ('R' << 16);
        public const uint Net = 'N' | ('E' << 8) | ('T' << 16);
        public const uint Subnet = 'S' | ('N' << 8) | ('T' << 16);
        public const uint FeatureId = 'F' | ('I' << 8) | ('D' << 16);
        public const uint Package = 'P' | ('K' << 8) | ('G' << 16);
        public const uint Pin = 'P' | ('I' << 8) | ('N' << 16);
    }
}

namespace MELMELIA.Odb.Features
{
    /// <summary>
    /// A pad, line or text shape, named in the feature file's symbol table.
    /// </summary>
    public interface ISymbol
    {
    }

    public enum LineStyle
    {
        Round,
        Square,
    }

    [Flags]
    public enum Corner
    {
        None = 0,
        TopRight = 1,
        TopLeft = 2,
        BottomLeft = 4,
        BottomRight = 8,
        All = TopRight | TopLeft | BottomLeft | BottomRight,
    }

    public enum CurveType
    {
        None,
        Clockwise,
        Anticlockwise,
    }

    public enum PolygonType
    {
        Island,
        Hole,
    }

    /// <summary>
    /// The symbols a job defines itself, under symbols/NAME/features.
    /// </summary>
    internal interface IUserDefinedSymbols : IWarningsSource
    {
        UserDefinedSymbol? this[string name] { get; }

        bool Exists(string name);

        System.Threading.Tasks.Task<UserDefinedSymbol> ParseAsync(string name, Units units, UserDefinedSymbolPath path);
    }
}

namespace MELMELIA.Odb.Features.Splitting
{
}

namespace MELMELIA.Odb.Images
{
    public enum ImageFormat
    {
        Bitmap,
        PNG,
        GIF,
        JPEG,
    }
}

namespace MELMELIA.Common.Reactive
{
}
