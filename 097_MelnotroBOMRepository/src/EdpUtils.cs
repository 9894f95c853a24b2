/*
 * Classifies library identifiers and rebuilds them from library paths, and hands out a vault
 * manager that is created once on first use. GetLibIdentifierKindFromIdentifier and
 * CalculateLibraryIdentifier work in opposite directions: the first strips a "/table" suffix
 * before classifying, and the second appends that suffix only for database libraries, which
 * IsDbLibrary decides.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melnotro.Dxp.Interfaces;
using Rt_EDMS;
using RT_Library;

namespace Melnotro.BOM.Repository
{
	internal static class EdpUtils
	{
		/// <summary>
		/// The Lazy is built with thread safety on, so GetVaultManager runs once even if several
		/// threads read VaultManager at the same time.
		/// </summary>
		private static readonly Lazy<IEDMS_VaultManager> vaultManager = new Lazy<IEDMS_VaultManager>(EDP.Utils.GetVaultManager, true);
		public static IEDMS_VaultManager VaultManager
		{
			get { return vaultManager.Value; }
		}

		public static TLibIdentifierKind GetLibIdentifierKindFromIdentifier(string identifier)
		{
			if (string.IsNullOrWhiteSpace(identifier) || !identifier.ContainsValidPath()) return TLibIdentifierKind.eLibIdentifierKindUndefined;
			int directoryIndex = identifier.IndexOf('/');
			// Anything from the first slash onward is dropped, so "Parts.DbLib/Resistors" is
			// classified as "Parts.DbLib". This matches the table suffix that
			// CalculateLibraryIdentifier appends.
			if (directoryIndex >= 0) identifier = identifier.Remove(directoryIndex);
			if (string.IsNullOrWhiteSpace(identifier)) return TLibIdentifierKind.eLibIdentifierKindUndefined;
			if (Path.IsPathRooted(identifier)) return TLibIdentifierKind.eLibIdentifierKindFullPath;
			// A relative identifier that the client maps to a known document kind is a relative
			// path. A kind starting with "UNKNOWN" means the text is only a library name.
			string documentKind = DXP.GlobalVars.Client.GetDocumentKindFromDocumentPath(identifier);
			return documentKind.StartsWith("UNKNOWN", StringComparison.OrdinalIgnoreCase)
				? TLibIdentifierKind.eLibIdentifierKindName
				: TLibIdentifierKind.eLibIdentifierKindRelativePath;
		}

		/// <summary>
		/// Name keeps the file name without its extension, so "C:\Lib\Parts.DbLib" becomes "Parts".
		/// RelativePath keeps "Parts.DbLib", FullPath and UNC keep the whole path, and any other
		/// kind yields an empty string.
		/// </summary>
		public static string CalculateLibraryIdentifier(TLibIdentifierKind kind, string libraryPath, string dbTableName = "")
		{
			string identifier;
			switch (kind)
			{
				case TLibIdentifierKind.eLibIdentifierKindName:
					identifier = Path.GetFileNameWithoutExtension(libraryPath);
					break;
				case TLibIdentifierKind.eLibIdentifierKindRelativePath:
					identifier = Path.GetFileName(libraryPath);
					break;
				case TLibIdentifierKind.eLibIdentifierKindFullPath:
				case TLibIdentifierKind.eLibIdentifierKindUNC:
					identifier = libraryPath;
					break;
				default:
					identifier = string.Empty;
					break;
			}
			// The table suffix is added only when the identifier is non-blank, a table name is
			// given and the path is a database library, so an undefined kind stays empty.
			if (!string.IsNullOrWhiteSpace(identifier) && !string.IsNullOrWhiteSpace(dbTableName) && IsDbLibrary(libraryPath))
			{
				identifier += $"/{dbTableName}";
			}
			return identifier;
		}

		public static bool IsDbLibrary(string libraryPath)
		{
			// The extension is checked only for a valid path. Otherwise the client's document kind
			// decides.
			if (libraryPath.ContainsValidPath() && string.Equals(Path.GetExtension(libraryPath), ".SVNDbLib", StringComparison.OrdinalIgnoreCase)) return true;
			string documentKind = DXP.GlobalVars.Client.GetDocumentKindFromDocumentPath(libraryPath);
			return string.Equals(documentKind, "DATABASELIB", StringComparison.OrdinalIgnoreCase) || string.Equals(documentKind, "SVNDATABASELIB", StringComparison.OrdinalIgnoreCase);
		}
	}
}
