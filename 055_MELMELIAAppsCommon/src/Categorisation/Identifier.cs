using System;
using System.Collections.Immutable;
using System.Drawing;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.Categorisation
{
	/// <summary>
	/// Allows us to uniquely identify something e.g. a signature, project or a library item. While we
	/// now have inheritance-based rules in terms of what these objects are, we still have some
	/// kind of awkward distinction in that identifiers such as `XJEaseLibraryIdentifier` reference
	/// <see cref="MELMELIA.ProjectClasses.Library"/> while `FileIdentifier` refers to an
	/// <see cref="MELMELIA.ProjectClasses"/>. We use this interface to unify that.
	/// </summary>
	/// <remarks>
	/// We should get rid of the use of opaque strings where practical and find more specific typesafe ways of
	/// replacing the use of strings in the codebase for these strongly-typed concepts. The main thing that
	/// come into play are <see cref="MELMELIA.IO.MelmeliaFile"/>, classes containing such, and the enums where we
	/// define method overloads.
	///
	/// Awkward example: 2019.2 requires category history to also support identifying
	/// imported files from `Categorisation.xml` which are not directly part of the current project.
	/// This implies an <see cref="IIdentifier"/> may refer to an <see cref="MELMELIA.ProjectClasses"/> and a group of
	/// libraries - this should perhaps be explored as a target of interface segregation as the resulting interfaces
	/// would probably be quite substantial if they are OCP.
	/// </remarks>
	public interface IIdentifier : IEquatable<IIdentifier>
	{
		MelmeliaFile File { get; }

		string DisplayName { get; }
		
		/// <summary>
		/// Shortens DisplayName to fit widthAvailable with the given font, and returns through
		/// textHeight the height of the text it produced.
		/// </summary>
		string CompactText(int widthAvailable, int numChars, Font font, out int textHeight);
		
		/// <summary>
		/// Visitor dispatch; a new identifier type needs a new Visit method in IIdentifierVisitor.
		/// </summary>
		void Accept(IIdentifierVisitor visitor);

		/// <summary>
		/// Converts the identifier to a record for saving to settings.
		/// </summary>
		Settings.ICategorisationRecord ToCategorisationRecord();
	}

	public interface IIdentifierVisitor
	{
		void VisitFileIdentifier(FileIdentifier id);

		void VisitLogicIdentifier(LogicIdentifier id);

		void VisitLibraryIdentifier(XJEaseLibraryIdentifier id);
	}
}
