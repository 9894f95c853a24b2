/*
 * Records a document's version and subversion and compares them with the constants 2.3. Normalize
 * stamps the current numbers onto the record, and CheckVersion classifies a stored pair as older,
 * newer or equal.
 */
using Newtonsoft.Json;

namespace CSharpPlugin
{
	public class DocumentVersion
	{
		public enum Quality
		{
			NotPresent,
			NeedUpgrade,
			NeedRollback,
			Matched
		}

		public const int CurrentVersion = 2;

		public const int CurrentSubversion = 3;

		public int Version { get; set; }

		public int Subversion { get; set; }

		/// <summary>
		/// This overwrites whatever was stored, including a newer version. A record that read
		/// NeedRollback therefore reads Matched afterwards.
		/// </summary>
		public void Normalize()
		{
			Version = CurrentVersion;
			Subversion = CurrentSubversion;
		}

		/// <summary>
		/// Compares the version first and the subversion second: 1.6 reads as NeedUpgrade against 2.3,
		/// and 3.2 reads as NeedRollback.
		/// </summary>
		public DocumentVersion.Quality CheckVersion()
		{
			if (CurrentVersion > Version || (CurrentVersion == Version && CurrentSubversion > Subversion))
			{
				return DocumentVersion.Quality.NeedUpgrade;
			}
			if (CurrentVersion < Version || (CurrentVersion == Version && CurrentSubversion < Subversion))
			{
				return DocumentVersion.Quality.NeedRollback;
			}
			// This is reached only when both the version and the subversion equal the constants.
			return DocumentVersion.Quality.Matched;
		}
	}
}
