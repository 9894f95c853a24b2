using Newtonsoft.Json;

namespace CSharpPlugin
{
	/// <summary>
	/// Version stamp saved with the document, checked against the constants below.
	/// </summary>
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

		public void Normalize()
		{
			Version = CurrentVersion;
			Subversion = CurrentSubversion;
		}

		/// <summary>
		/// Compares sums, not pairs: version 1.6 sums to 7 and reads as NeedRollback against 2.3,
		/// and 3.2 sums to 5 and reads as Matched.
		/// </summary>
		public DocumentVersion.Quality CheckVersion()
		{
			long num = 2 + 3;
			long num2 = Version + Subversion;
			if (num > num2)
			{
				return DocumentVersion.Quality.NeedUpgrade;
			}
			if (num < num2)
			{
				return DocumentVersion.Quality.NeedRollback;
			}
			return DocumentVersion.Quality.Matched;
		}
	}
}
