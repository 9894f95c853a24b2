using System;
using System.Drawing;
using System.Xml.Serialization;

using MELMELIA.Common;
using MELMELIA.ProjectClasses.Developer;

namespace MELMELIA.ProjectClasses.Identifiers
{
    /// <summary>
    /// A single item in an IdentifierCollection
    /// </summary>
	public abstract class IdentifierBase : IIdentifier
	{
        //Identifiers point at specific files in the project - either Logic, Netlists or XJEase libraries.
        //
        //Identifiers are members of an IdentifierCollection, which implements
        //Xml.Serialization.IXmlSerializable, and uses a separate XmlSerializer for every kind of
        //identifier it holds.

        /// <summary>
        /// XML Serializable Marker for Identifier.File
        /// DON'T USE DIRECTLY - TO BE USED BY INTERNAL XML SERIALIZER ONLY!
        /// </summary>
        [XmlElement("File")]
        public SerializableMelmeliaFile _File
        {
            // Serialization wraps the live File on every read; for a null File, the wrapper
            // receives null.
            get { return new SerializableMelmeliaFile(this.File); }
            set
            {
                // Deserialization only stores the wrapper; File stays unset until
                // CreateMelmeliaFile runs with an IO context.
                m_deserializedFile = value;
            }
        }
        private SerializableMelmeliaFile m_deserializedFile;

        [XmlIgnore]
        public virtual MelmeliaFile File { get; set; }

        /// <summary>
        /// Must run after deserialization so that File is rebuilt against the project's IO context;
        /// nothing happens if no File element was read.
        /// </summary>
        internal void CreateMelmeliaFile(BaseIoContext ioc)
        {
            if (m_deserializedFile != null)
            {
                File = m_deserializedFile.ToMelmeliaFile(ioc);
            }
        }

        /// <summary>
        /// The name to display to the user in selection tabs
        /// </summary>
        [XmlIgnore]
		public abstract string DisplayName { get; }

        /// <summary>
        /// Returns display text fitted to widthAvailable pixels, starting from numChars characters,
        /// and reports the rendered height.
        /// </summary>
        public abstract string CompactText(int widthAvailable, int numChars, Font font, out int textHeight);

        #region IRichEquatable<Identifier> Members

        /// <summary>
        /// Returns a value indicating whether this instance is equal to another <see cref="IIdentifier"/> object.
        /// </summary>
        /// <param name="other">An object to compare to this instance.</param>
        /// <returns>true if this instance and other are equal; otherwise, false.</returns>
        public abstract bool Equals(IIdentifier other);

        #endregion

        #region IIdentifierVisitable Members

        /// <summary>
        /// Calls the appropriate type-handling method on the <see cref="IIdentifierVisitor"/>. Used to get around the
        /// lack of multiple dispatch in .Net.
        /// </summary>
        /// <param name="visitor">The <see cref="IIdentifierVisitor"/> to call back into once the type has been determined.</param>
        public abstract void Accept(IIdentifierVisitor visitor);

        #endregion
    }
}
