/*
 * Defines a closed family of places an application can point to: netlist elements, BSDL, code, LDD
 * and PDD files, help topics, built-in functions, buses, config variables, and a Null object.
 * CreateFromLink turns a link into one of these, falling back to Null for link kinds it does not
 * know. File kinds share FileBase, which compares the exact runtime type and the Location. Bus and
 * ConfigVariable compare the device file path through PathUtils and the name with ordinal string
 * equality. NetlistElement compares its descriptor. Help, BuiltinFunction and Null keep reference
 * equality.
 */
using System;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.Help;
using MELMELIA.IO;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    public abstract class ApplicationLocation
    {
        /// <summary>
        /// Shared singleton returned for unknown links; since NullImplementation does not override
        /// Equals, callers can test for it by reference.
        /// </summary>
        public static ApplicationLocation Null { get; } = new NullImplementation();

        public static ApplicationLocation CreateFromLink(LinkableItemBase linkObject)
        {
            // Case order matters: the BSDL guard must come before the plain FileLocationLink case,
            // or every file link would become a CodeFile. A null linkObject matches no type
            // pattern and yields Null.
            switch (linkObject)
            {
                case DescriptorLink descriptorLink:
                    return new NetlistElement(descriptorLink.Descriptor);
                
                case FileLocationLink fileLocationLink when MelmeliaFile.IsType(fileLocationLink.Location.FileName, MelmeliaFileType.Bsdl):
                    return new BsdlFile(fileLocationLink.Location);

                case FileLocationLink fileLocationLink:
                    return new CodeFile(fileLocationLink.Location);

                case HelpLink helpLink:
                    return new Help(helpLink.Topic);

                case BuiltinFunctionLink builtinFunctionLink:
                    return new BuiltinFunction(builtinFunctionLink.Name);

                default:
                    return Null;
            }
        }

        public sealed class BsdlFile : FileBase
        {
            public BsdlFile(FileLocation location) : base(location)
            { }

            /// <summary>
            /// Convenience overload that wraps a bare filename in a FileLocation.
            /// </summary>
            public BsdlFile(string filename) : this(new FileLocation(filename))
            { }
        }

        /// <summary>
        /// Has no Equals override, so two instances with the same Name are not equal.
        /// </summary>
        public sealed class BuiltinFunction : ApplicationLocation
        {
            public string Name { get; }

            public BuiltinFunction(string name)
            {
                Name = name;
            }
        }

        public sealed class Bus : ApplicationLocation, IEquatable<Bus>
        {
            public string DeviceFilename { get; }

            public string Name { get; }

            public Bus(string filename, string name)
            {
                DeviceFilename = filename;
                Name = name;
            }

            public bool Equals(Bus other)
            {
                if (other == null)
                {
                    return false;
                }

                // The device path is compared through PathUtils.PathsEqual, while the name uses
                // case-sensitive ordinal ==.
                return PathUtils.PathsEqual(DeviceFilename, other.DeviceFilename) && Name == other.Name;
            }

            public override bool Equals(object obj)
            {
                return Equals(obj as Bus);
            }

            public override int GetHashCode()
            {
                var code = new HashCode();
                // Hashes the path with PathUtils.PathComparer rather than the default string hash,
                // keeping the hash in step with the path comparison used by Equals.
                code.Add(DeviceFilename, PathUtils.PathComparer);
                code.Add(Name);
                return code.ToHashCode();
            }

            public override string ToString()
            {
                return $"{DeviceFilename} / {Name}";
            }
        }

        public sealed class CodeFile : FileBase
        {
            public CodeFile(FileLocation location) : base(location)
            { }
        }

        /// <summary>
        /// Same shape and equality rules as Bus, but a Bus and a ConfigVariable with identical
        /// values are never equal because each Equals casts to its own type.
        /// </summary>
        public sealed class ConfigVariable : ApplicationLocation, IEquatable<ConfigVariable>
        {
            public string DeviceFilename { get; }

            public string Name { get; }

            public ConfigVariable(string filename, string name)
            {
                DeviceFilename = filename;
                Name = name;
            }

            public bool Equals(ConfigVariable other)
            {
                if (other == null)
                {
                    return false;
                }

                return PathUtils.PathsEqual(DeviceFilename, other.DeviceFilename) && Name == other.Name;
            }

            public override bool Equals(object obj)
            {
                return Equals(obj as ConfigVariable);
            }

            public override int GetHashCode()
            {
                var code = new HashCode();
                code.Add(DeviceFilename, PathUtils.PathComparer);
                code.Add(Name);
                return code.ToHashCode();
            }

            public override string ToString()
            {
                return $"{DeviceFilename} / {Name}";
            }
        }

        /// <summary>
        /// Private, so the only way to obtain it is the Null property.
        /// </summary>
        private sealed class NullImplementation : ApplicationLocation
        { }

        public abstract class FileBase : ApplicationLocation, IEquatable<FileBase>
        {
            public FileLocation Location { get; }

            protected FileBase(FileLocation location)
            {
                Location = location;
            }

            public bool Equals(FileBase other)
            {
                if (other == null)
                {
                    return false;
                }

                // The exact-type check keeps a CodeFile and a BsdlFile at the same location from
                // comparing equal.
                if (GetType() != other.GetType())
                {
                    return false;
                }

                return Location.Equals(other.Location);
            }

            public override bool Equals(object obj)
            {
                return Equals(obj as FileBase);
            }

            public override int GetHashCode()
            {
                // Different file kinds at one location get the same hash; Equals still separates
                // them by type.
                return Location.GetHashCode();
            }

            public override string ToString()
            {
                return Location.ToString();
            }
        }

        public sealed class Help : ApplicationLocation
        {
            public HelpTopic Topic { get; }

            public Help(HelpTopic topic)
            {
                Topic = topic;
            }
        }

        /// <summary>
        /// CreateFromLink never produces LddFile or PddFile; they are only built directly from a
        /// FileLocation.
        /// </summary>
        public sealed class LddFile : FileBase
        {
            public LddFile(FileLocation location) : base(location)
            { }
        }

        public sealed class NetlistElement : ApplicationLocation, IEquatable<NetlistElement>
        {
            public IDescriptor Element { get; }

            public NetlistElement(IDescriptor descriptor)
            {
                Element = descriptor;
            }

            public bool Equals(NetlistElement other)
            {
                // A null other yields false through the null-conditional, and otherwise equality
                // is delegated to the descriptor's Equals.
                return other?.Element.Equals(Element) ?? false;
            }

            public override bool Equals(object obj)
            {
                return Equals(obj as NetlistElement);
            }

            public override int GetHashCode()
            {
                return Element.GetHashCode();
            }
        }

        public sealed class PddFile : FileBase
        {
            public PddFile(FileLocation location) : base(location)
            { }
        }
    }
}
