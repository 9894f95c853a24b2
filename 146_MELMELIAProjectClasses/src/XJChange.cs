/*
 * Defines three unrelated types: an exception for unresolvable symbols that also carries an Error,
 * a preamble item pairing a bus name with test coverage, and a pack-list entry identified by its
 * on-disk and stored paths. PackFileEntry equality compares both paths through PathUtils after
 * turning forward slashes into backslashes, while its hash uses only the on-disk path.
 */
using System;
using System.IO;
using MELMELIA.NetClasses;
using MELMELIA.Common;
using MELMELIA.ProjectClasses.Common_Classes;

namespace MELMELIA.ProjectClasses
{
	/// <summary>		
	/// Thrown whenever a symbol does not resolve to anything we can use
	/// </summary>
	[Serializable]
	public class ResolveException : System.ApplicationException
	{
		public readonly Error Error;

		public ResolveException(string message) : base(message) { Error = new Error(message); }
		/// <summary>
		/// The Error keeps the unformatted message and its args, while the exception message is the
		/// String.Format result, so "Missing {0}" with "X" gives Missing X.
		/// </summary>
		public ResolveException(string message, params string[] args) : base(String.Format(message, args)) { Error = new Error(message, args); }
		public ResolveException(Error error) : base(error.BareMessage) { Error = error; }

		protected ResolveException(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Returns just the message, without the type name or stack trace.
		/// </summary>
		public override string ToString()
		{
			return Message;
		}
	}



	/// <summary>
	/// Used to hold details of a COVERAGE symbol in the scaffolding (benchtest)
	/// </summary>
	public class TestCoverage : IPreambleItem
	{
		private FileLocation	m_loc;
		public string			BusName;
		public NcTestCoverage	Coverage;

		public FileLocation Location
		{
			get { return m_loc; }
			set { m_loc = value; }
		}

		public TestCoverage(string busName, NcTestCoverage coverage)
		{
			BusName = busName;
			Coverage = coverage;
		}
	}



	/// <summary>
	/// Holds the identity of a file to be packed
	/// </summary>
	public class PackFileEntry : IEquatable<PackFileEntry>
	{
		public string PathOnDisk { get; private set; }
		public string StoredName { get; private set; }
		public MelmeliaFile File { get; private set; }


		/// <summary>
		/// Runs the single-argument constructor first, then replaces its default stored name with a
		/// canonicalised one.
		/// </summary>
		public PackFileEntry(MelmeliaFile file, string storedName) : this(file)
		{
			StoredName = PathUtils.Canonicalise(storedName);
		}

		public PackFileEntry(MelmeliaFile file)
		{
			File = file;
			// The project file name is resolved to a full path through the file's own IO context
			// and then canonicalised.
			PathOnDisk = PathUtils.Canonicalise(file.ProjectIoContext.GetFullPath(file.ProjectFileName));
			StoredName = file.ProjectFileName;
		}


		public override string ToString() => File.ToString();


		public bool Equals(PackFileEntry other) {
			if (PathComparison(PathOnDisk, other.PathOnDisk) != 0)
				return false;
			if (PathComparison(StoredName, other.StoredName) != 0)
				return false;
			return true;
		}


		public override int GetHashCode()
		{
			return PathOnDisk.ToUpperInvariant().GetHashCode();
		}


		private int PathComparison(string a, string b)
		{
			return PathUtils.ComparePaths(a.Replace('/', '\\'), b.Replace('/', '\\'));
		}

	}

}
