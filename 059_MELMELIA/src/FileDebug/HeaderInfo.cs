using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.FileDebug
{
	/// <summary>Version/binary-compatibility metadata scraped from the .dbg file header.</summary>
	public class HeaderInfo
	{
		/// <summary>The maximum length of the command line that can be recorded.</summary>
		const int MaxCommandLineLength = 1024;

		/// <summary>The length of the "magic word" on the first line of the file.</summary>
		public const int MagicWordSize = 4;

		/// <summary>Total length of the header.</summary>
		public uint Length { get; init; }

		/// <summary>File version.</summary>
		public uint FileVersion { get; init; }

		/// <summary>System version (numeric representation).</summary>
		public Version SystemVersion { get; init; }

		/// <summary>System hash.</summary>
		public string SystemHash { get; init; }

		/// <summary>Build platform.</summary>
		public BuildPlatform Platform { get; init; }

		/// <summary>Command line.</summary>
		public string CommandLine { get; private set; }

		/// <summary>Thread count.</summary>
		public uint ThreadCount { get; init; }

		/// <summary>Warnings.</summary>
		public IEnumerable<string> Warnings
		{
			get
			{
				return m_warnings;
			}
		}

		/// <summary>Parse a header out of a record file.</summary>
		/// <param name="file">The stream to parse the header of, pointing to the start of the file.</param>
		/// <returns>The parsed header.</returns>
		public static HeaderInfo Parse(Stream file)
		{
			file.Position = 0;

			var magicWord = file.ReadUint();

			if (magicWord != FileDebugSystem.MagicHeader)
				throw new IOException("Invalid MELMELIA record file.");

			// The length counts the bytes after itself, so the header ends at length + 4 from the
			// start of the file.
			var length = file.ReadUint();
			var fileVersion = file.ReadUint();

			// A file version above 256 together with a short header means this word is the packed
			// major/minor version of a very old layout, not a format version.
			if ((fileVersion > 256) && (length < 22))
			{
				var versionMajMin = fileVersion;
				var versionBuild = file.ReadUint();
				var systemVersion = MelmeliaVersion.Unpack(versionMajMin, versionBuild);
				throw new IOException($"Recording file is too old: recorded in {systemVersion}.");
			}
			else
			{
				var versionMajMin = file.ReadUint();
				var versionBuild = file.ReadUint();
				var commandLine = file.ReadString();
				var systemHash = file.ReadString();
				var threadCount = file.ReadUint();
				var platform = 0;

				// Older files have no platform byte
				if ((ulong)file.Position < length + 4)
				{
					platform = file.ReadByte();
				}

				var info = new HeaderInfo()
				{
					Length = length,
					FileVersion = fileVersion,
					SystemVersion = MelmeliaVersion.Unpack(versionMajMin, versionBuild),
					CommandLine = commandLine,
					SystemHash = systemHash,
					ThreadCount = threadCount,
					Platform = (BuildPlatform)platform
				};

				// Validation only records warnings; it never rejects the header.
				info.Validate();

				// This skips any header fields this reader does not know, so reading always
				// continues from the first byte after the header.
				file.Position = length + 4;

				return info;
			}
		}

		/// <summary>Check file version and compatibility, add warnings.</summary>
		private void Validate()
		{
			if (FileVersion != FileDebugSystem.Version)
			{
				AddWarning($"Invalid record file version: {FileVersion}");
			}

			if (CommandLine.Length > MaxCommandLineLength)
			{
				AddWarning($"Command line length is {CommandLine.Length}, truncated to {MaxCommandLineLength}");

				CommandLine = CommandLine.Substring(0, MaxCommandLineLength);
			}

			if (SystemHash.Length > 40)
			{
				AddWarning($"Build hash is invalid: its length exceeds 40 characters: " + SystemHash.Substring(0, 40));
			}
			else if (!Regex.IsMatch(SystemHash, "[0-9a-fA-F]+$"))
			{
				AddWarning("Build hash is invalid: " + SystemHash);
			}

			if (SystemVersion < FileDebugSystem.CompatVersion)
			{
				AddWarning($"The recorded version is too old to work with this version of MELMELIA: {SystemVersion}.");
			}
			else if (SystemHash != MelmeliaVersion.Hash && SystemVersion != MelmeliaVersion.Current)
			{
				AddWarning($"Version does not match.\r\n" +
					$"  Current version:  {MelmeliaVersion.Current}-{MelmeliaVersion.Hash}\r\n" +
					$"  Recorded version: {SystemVersion}-{SystemHash}");
			}

			// A missing platform byte is taken to mean an x86 recording, so it warns only when
			// running on a different platform.
			if ((Platform == BuildPlatform.Unknown && MelmeliaVersion.Platform != BuildPlatform.X86)
				|| (Platform != BuildPlatform.Unknown && Platform != MelmeliaVersion.Platform))
			{
				AddWarning($"Platform does not match: this platform is {rs(MelmeliaVersion.Platform)}, recorded on {rs(Platform)}.");
			}
		}

		/// <summary>Add a warning message.</summary>
		/// <param name="text">Warning message.</param>
		public void AddWarning(string text)
		{
			m_warnings.Add(text);
		}

		/// <summary>Get platform as string.</summary>
		/// <param name="platform">Platform.</param>
		/// <returns>Platform as string.</returns>
		internal static string rs(BuildPlatform platform)
		{
			return platform.ToString().ToLower();
		}

		/// <summary>Accumulated warnings.</summary>
		private readonly List<string> m_warnings = new List<string>();
	}
}
