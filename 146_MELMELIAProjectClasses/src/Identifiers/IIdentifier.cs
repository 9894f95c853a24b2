using System;
using System.Drawing;

using MELMELIA.Common;

namespace MELMELIA.ProjectClasses.Identifiers
{
    /// <summary>
    /// An abstract, serializable source of information in the project.
    /// </summary>
	public interface IIdentifier : IEquatable<IIdentifier>
    {
        /// <summary>
        /// May be null for an identifier read from XML before its files are created.
        /// </summary>
        MelmeliaFile File { get; }

        /// <summary>
        /// The name to display to the user in selection tabs
        /// </summary>
        string DisplayName { get; }

        string CompactText(int widthAvailable, int numChars, Font font, out int textHeight);
        /// <summary>
        /// Dispatches to the matching Visit method for the concrete type.
        /// </summary>
        void Accept(IIdentifierVisitor visitor);
    }
}
