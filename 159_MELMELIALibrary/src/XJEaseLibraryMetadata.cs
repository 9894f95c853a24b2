/*
 * XML-serializable description of a library whose identity rests only on Id. Equals, both
 * operators and GetHashCode all compare Id alone, while VersionEquals adds the BuildNumber check.
 */
using System;
using System.Xml.Serialization;

namespace MELMELIA.Library {
    public class XJEaseLibraryMetadata : IEquatable<XJEaseLibraryMetadata> {
        /// <summary>
        /// Distinguishes libraries
        /// </summary>
        [XmlAttribute()]
        public Guid Id { get; set; }

        /// <summary>
        /// For updating library for upgrades
        /// </summary>
        [XmlElement()]
        public int BuildNumber { get; set; }

        /// <summary>
        /// Description in language of creator
        /// </summary>
        [XmlElement()]
        public string Description { get; set; }

        /// <summary>
        /// Information only.  
        /// Path to library.
        /// </summary>
        [XmlElement()]
        public string Path { get; set; }

        /// <summary>
        /// User specified name
        /// </summary>
        [XmlElement()]
        public string ShortName { get; set; }

        public bool IsValid { get; set; }

        #region standard_overrides
        /// <summary>
        /// BuildNumber, Description, Path, ShortName and IsValid are ignored, so the same Id with
        /// different builds counts as equal.
        /// </summary>
        public bool Equals(XJEaseLibraryMetadata other) =>
              other != null
              && Id == other.Id;

        /// <summary>
        /// With the same Id and builds 3 and 4, Equals is true but this is false. A null other
        /// stops at Equals before BuildNumber is read.
        /// </summary>
        public bool VersionEquals(XJEaseLibraryMetadata other) =>
              Equals(other)
              && BuildNumber == other.BuildNumber;

        public override bool Equals(object obj) =>
              obj is XJEaseLibraryMetadata other
              && Equals(other);

        public override int GetHashCode() => Id.GetHashCode();

        /// <summary>
        /// Checking x first avoids calling Equals on null. Two nulls are equal, and a null y fails
        /// inside Equals.
        /// </summary>
        public static bool operator ==(XJEaseLibraryMetadata x, XJEaseLibraryMetadata y) {
            if (x is null) {
                return y is null;
            }

            return x.Equals(y);
        }

        public static bool operator !=(XJEaseLibraryMetadata x, XJEaseLibraryMetadata y) => !(x == y);
        #endregion


        public override string ToString() {
            // Doubled braces print literal braces around the hyphenated "D" form of the Guid.
            return $"{ShortName} - {{{Id.ToString("D")}}} (Build {BuildNumber})";
        }
    }
}
