/*
 * Protobuf surrogate for FileLocation, holding a file name, a line number and a nested
 * sub-location. Implicit conversions run in both directions. The sub-location is itself converted
 * through the same operators, so a chain of nested locations is written as nested messages and
 * rebuilt link by link.
 */
using ProtoBuf;

namespace MELMELIA.Common.Serialization
{
    [ProtoContract(SkipConstructor = true)]
    class FileLocationSurrogate
    {
        [ProtoMember(1)]
        public readonly string FileName;
        [ProtoMember(2)]
        public readonly uint LineNumber;
        [ProtoMember(3)]
        public readonly FileLocationSurrogate SubLocation;

        private FileLocationSurrogate(FileLocation loc)
        {
            // An empty location leaves every field at its default.
            if (!loc.IsEmpty)
            {
                FileName = loc.FileName;
                LineNumber = loc.LineNumber;
                // This assignment converts the sub-location recursively through the implicit
                // operator below.
                if (loc.HasSubLocation)
                    SubLocation = loc.SubLocation;
            }
        }

        public static implicit operator FileLocation(FileLocationSurrogate surrogate)
        {
            // A null surrogate, as for an absent field, becomes the default FileLocation.
            if (surrogate is null)
            {
                return default;
            }

            FileLocation result = new FileLocation(surrogate.FileName, surrogate.LineNumber);
            if (!(surrogate.SubLocation is null))
            {
                result = result.WithSubLocation(surrogate.SubLocation);
            }
            return result;
        }

        public static implicit operator FileLocationSurrogate(FileLocation loc)
        {
            return new FileLocationSurrogate(loc);
        }
    }
}
