/*
 * Resolves the default library file path and builds library objects over a controller. It also
 * creates new library files through BsdlLibraryCreator. The default path is taken from a scoped
 * override if one is set, then an empty string in design mode, then the per-user registry value
 * LibraryFile, and finally BSDL\Library.bsdllib under the shared documents folder.
 */
using System;
using System.IO;
using Microsoft.Win32;
using MELMELIA.BsdlLibrary.Controllers;
using MELMELIA.Common;
using MELMELIA.DI;
using MELMELIA.IO;

namespace MELMELIA.BsdlLibrary
{
	[Lifetime(Lifetime.Shared)]
	public class BsdlLibraryFactory : IBsdlLibraryFactory
	{
		/// <summary>
		/// Static, so an override affects every caller in the process until its disposable is
		/// disposed.
		/// </summary>
		private static string m_overrideLibraryPath;

		public static string DefaultBsdlLibraryPath
		{
			get
			{
				if (m_overrideLibraryPath != null)
				{
					return m_overrideLibraryPath;
				}

				if (Melmelia.InDesignMode)
				{
					return "";
				}

				string path = null;

				using (RegistryKey xjaKey = Registry.CurrentUser.OpenSubKey(@"Software\MELMELIA\XJAnalyser", false))
				{
					path = xjaKey?.GetValue("LibraryFile") as string;
				}

				if (path == null)
				{
					/* Couldn't load the path correctly, just default to a default location. */
					path = Path.GetFullPath(Path.Combine(SystemFolders.SharedDocs, @"BSDL\Library.bsdllib"));
				}

				return path;
			}
		}

		/// <summary>
		/// Returns a disposable that restores the previous override, which may be null. Nested
		/// overrides unwind correctly when disposed in reverse order.
		/// </summary>
		public static IDisposable OverrideDefaultBsdlLibraryPath(string newPath)
		{
			string oldPath = m_overrideLibraryPath;
			m_overrideLibraryPath = newPath;
			return new ActionDisposable(() => { m_overrideLibraryPath = oldPath; });
		}

		/// <summary>
		/// Both Create overloads that take no IO context supply a BaseIoContext built from an empty
		/// string.
		/// </summary>
		public static IBsdlLibrary Create(string filename, IBsdlLibraryConnection connection)
		{
			var bsdlLibraryFactory = new BsdlLibraryFactory();
			return bsdlLibraryFactory.Create(filename, new BaseIoContext(string.Empty), connection);
		}

		IBsdlLibrary IBsdlLibraryFactory.Create(string filename, IBsdlLibraryConnection connection)
		{
			return Create(filename, new BaseIoContext(string.Empty), connection);
		}

		public IBsdlLibrary Create(string filename, RootIoContext ioContext, IBsdlLibraryConnection connection)
		{
			var controller = new BsdlLibraryController(filename, ioContext, connection);
			return new BsdlLibrary(controller);
		}

		/// <summary>
		/// The using block disposes the creator's connection whether or not creation succeeds.
		/// Failures are rethrown with a prefixed message.
		/// </summary>
		public void CreateNewLibrary(string filename)
		{
			try
			{
				using (var creator = new BsdlLibraryCreator(filename))
				{
					creator.CreateNew();
				}
			}
			catch (BsdlLibraryException e)
			{
				throw new BsdlLibraryException("Error creating new BSDL Library: " + e.Message);
			}
		}
	}
}
