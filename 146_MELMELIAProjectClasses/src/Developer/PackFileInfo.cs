/*
 * Settings for pack-file version numbers, compared by value. The copy constructors build a new
 * PackFileVersionInfo, so a clone can be incremented without changing the original. Equals and
 * GetHashCode use the same fields in both classes, and the outer hash relies on the inner one.
 */
namespace MELMELIA.ProjectClasses.Developer
{
    using System;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    /// <summary>
    /// Class that contains settings for dealing with pack file version numbers
    /// </summary>
    public class PackFileInfo : IEquatable<PackFileInfo>
    {
        [XmlElement("Version")]
        public PackFileVersionInfo Version { get; set; }

        [XmlElement("ForceBasicUser")]
        public bool ForceBasicUser { get; set; }

        public PackFileInfo()
        {
            this.Version = new PackFileVersionInfo();
        }

        public PackFileInfo(PackFileInfo other)
        {
            // A new Version instance keeps this copy separate from other.Version.
            this.Version = new PackFileVersionInfo(other.Version);
            this.ForceBasicUser = other.ForceBasicUser;
        }

        public PackFileInfo Clone()
        {
            return new PackFileInfo(this);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as PackFileInfo);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(this.Version, this.ForceBasicUser);
        }

        public bool Equals(PackFileInfo other)
        {
            if (other == null)
            {
                return false;
            }

            return this.Version.Equals(other.Version)
                && this.ForceBasicUser == other.ForceBasicUser;
        }
    }

    /// <summary>
    /// Class that contains settings to do with pack file version numbers
    /// </summary>
    public class PackFileVersionInfo : IEquatable<PackFileVersionInfo>
    {
        /// <summary>
        /// The lazy prefix and the digit-free suffix make group 2 the last run of digits, for
        /// example "v1.2.9-beta" gives "v1.2.", "9" and "-beta".
        /// </summary>
        public const string VersionNumberRegex = @"^(.*?)(\d+)([^\d]*)$";

        [XmlAttribute, DefaultValue(false)]
        public bool Enabled { get; set; }

        [XmlElement]
        public string NextVersion { get; set; }

        [XmlAttribute, DefaultValue(false)]
        public bool AutoIncrement { get; set; }

        public PackFileVersionInfo()
        {
        }

        public PackFileVersionInfo(PackFileVersionInfo other)
        {
            this.Enabled = other.Enabled;
            this.NextVersion = other.NextVersion;
            this.AutoIncrement = other.AutoIncrement;
        }

        /// <summary>
        /// Changes NextVersion and returns true only when both flags are set and a number is found.
        /// A null NextVersion throws in Regex.Match.
        /// </summary>
        public bool Increment()
        {
            if (this.Enabled && this.AutoIncrement)
            {
                var match = System.Text.RegularExpressions.Regex.Match(this.NextVersion, VersionNumberRegex);
                // A run of digits too long for ulong fails TryParse, so NextVersion stays as it
                // was and the method returns false.
                if (match.Success && ulong.TryParse(match.Groups[2].Value, out var num))
                {
                    // "v1.2.9-beta" becomes "v1.2.10-beta". Leading zeros are lost, so "build007"
                    // becomes "build8".
                    this.NextVersion = string.Format("{0}{1}{2}", match.Groups[1].Value, num + 1, match.Groups[3].Value);
                    return true;
                }
            }

            return false;
        }

        public PackFileVersionInfo Clone()
        {
            return new PackFileVersionInfo(this);
        }

        public bool Equals(PackFileVersionInfo other)
        {
            if (other == null)
            {
                return false;
            }

            return this.Enabled == other.Enabled
                && this.NextVersion == other.NextVersion
                && this.AutoIncrement == other.AutoIncrement;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as PackFileVersionInfo);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(this.Enabled, this.NextVersion, this.AutoIncrement);
        }
    }
}
