/*
 * Describes what a go-to or peek definition resolves to, as a closed set of nested kinds under one
 * abstract base, from no target to several at once. Each kind defines its own value equality and
 * hash, and the object-typed Equals forwards to the typed one. Code, bus and config-variable
 * targets can be turned into an ApplicationLocation for navigation, while None is a shared
 * singleton for "nothing found".
 */
using System;
using System.Linq;
using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.DeveloperCommon.BusinessLayer.FileEditors
{
    public abstract class GotoDefinitionTarget : IEquatable<GotoDefinitionTarget>
    {
        public static GotoDefinitionTarget None { get; } = new Null();

        /// <summary>
        /// Being private, this constructor lets only the nested classes derive, so the set of
        /// target kinds cannot grow from outside.
        /// </summary>
        private GotoDefinitionTarget()
        {
        }

        /// <summary>
        /// The 'target' of a 'peek definition' that provides no targets at all.
        /// </summary>
        private sealed class Null : GotoDefinitionTarget
        {
            /// <summary>
            /// Equality is by kind alone, so any two Null instances are equal, and the constant
            /// hash agrees with that.
            /// </summary>
            public override bool Equals(GotoDefinitionTarget obj) => obj is Null;
            public override int GetHashCode() => 1;
        }

        public sealed class Keyword : GotoDefinitionTarget
        {
            public string Name { get; }
            public string DescriptionFragment { get; }

            public Keyword(string name, string descriptionFragment = "an XJEase keyword")
            {
                Name = name;
                DescriptionFragment = descriptionFragment;
            }

            /// <summary>
            /// Only Name is compared, so two keywords with different DescriptionFragment values are
            /// still equal.
            /// </summary>
            public override bool Equals(GotoDefinitionTarget obj)
            {
                if (obj is Keyword k)
                {
                    return Name == k.Name;
                }
                else
                {
                    return false;
                }
            }

            public override int GetHashCode() => Name.GetHashCode();

            public override string ToString() => Name;
        }

        public sealed class CodeLocation : GotoDefinitionTarget
        {
            public FileLocation Location { get; }

            public CodeLocation(FileLocation location)
            {
                // The location is sanitised once here, so every later comparison and conversion
                // uses the sanitised form.
                Location = location.Sanitise();
            }

            public ApplicationLocation ToApplicationLocation()
                => new ApplicationLocation.CodeFile(Location);

            /// <summary>
            /// Only the innermost part of each location is compared, so two locations that differ
            /// only in their outer parts count as the same target.
            /// </summary>
            public override bool Equals(GotoDefinitionTarget obj)
            {
                if (obj is CodeLocation cl)
                {
                    return Location.Innermost.Equals(cl.Location.Innermost);
                }
                else
                {
                    return false;
                }
            }

            public override int GetHashCode() => Location.Innermost.GetHashCode();

            public override string ToString() => Location.ToString();
        }

        public sealed class Bus : GotoDefinitionTarget
        {
            public string DeviceFilename { get; }
            public string Name { get; }

            public Bus(string filename, string name)
            {
                DeviceFilename = filename;
                Name = name;
            }

            public ApplicationLocation ToApplicationLocation()
                => new ApplicationLocation.Bus(DeviceFilename, Name);

            /// <summary>
            /// The file path goes through PathUtils.PathsEqual while the name is compared ordinally
            /// and case-sensitively. A ConfigVariable with the same file and name is never equal to
            /// a Bus, because the type test fails.
            /// </summary>
            public override bool Equals(GotoDefinitionTarget obj)
            {
                if (obj is Bus b)
                {
                    return PathUtils.PathsEqual(DeviceFilename, b.DeviceFilename)
                        && Name == b.Name;
                }
                else
                {
                    return false;
                }
            }

            public override int GetHashCode()
            {
                var hashCode = new HashCode();
                // The path is hashed with the same comparer that Equals uses, so paths that
                // PathsEqual treats as equal also give equal hashes.
                hashCode.Add(DeviceFilename, PathUtils.PathComparer);
                hashCode.Add(Name);
                return hashCode.ToHashCode();
            }

            public override string ToString() => $"{Name} in {DeviceFilename}";
        }

        public sealed class ConfigVariable : GotoDefinitionTarget
        {
            public string DeviceFilename { get; }
            public string Name { get; }

            public ConfigVariable(string filename, string name)
            {
                DeviceFilename = filename;
                Name = name;
            }

            public ApplicationLocation ToApplicationLocation()
                => new ApplicationLocation.ConfigVariable(DeviceFilename, Name);

            public override bool Equals(GotoDefinitionTarget obj)
            {
                if (obj is ConfigVariable cv)
                {
                    return PathUtils.PathsEqual(DeviceFilename, cv.DeviceFilename)
                        && Name == cv.Name;
                }
                else
                {
                    return false;
                }
            }

            public override int GetHashCode()
            {
                var hashCode = new HashCode();
                hashCode.Add(DeviceFilename, PathUtils.PathComparer);
                hashCode.Add(Name);
                return hashCode.ToHashCode();
            }

            public override string ToString() => $"{Name} in {DeviceFilename}";
        }

        public sealed class Multiple : GotoDefinitionTarget
        {
            public System.Collections.Generic.IEnumerable<GotoDefinitionTarget> Targets { get; }

            public Multiple(System.Collections.Generic.IEnumerable<GotoDefinitionTarget> targets)
            {
                Targets = targets;
            }

            /// <summary>
            /// SequenceEqual is order-sensitive and uses each element's own Equals, so [A, B] and
            /// [B, A] are different targets.
            /// </summary>
            public override bool Equals(GotoDefinitionTarget obj)
            {
                if (obj is Multiple m)
                {
                    return Targets.SequenceEqual(m.Targets);
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Elements are added in order, so the hash follows the same order rule as Equals.
            /// Targets is enumerated again on every call here, in Equals and in ToString.
            /// </summary>
            public override int GetHashCode()
            {
                var hashCode = new HashCode();
                foreach (var t in Targets)
                {
                    hashCode.Add(t);
                }
                return hashCode.ToHashCode();
            }

            public override string ToString() => $"{Targets.Count()} items";
        }

        public abstract bool Equals(GotoDefinitionTarget obj);
        public abstract override int GetHashCode();
        /// <summary>
        /// For a non-target argument, `as` yields null, and every typed override rejects null
        /// through its type test, so the result is false.
        /// </summary>
        public override bool Equals(object obj)=> Equals(obj as GotoDefinitionTarget);
    }
}
