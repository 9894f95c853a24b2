using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.XJEase.Compilation.ExternalApi
{
	/// <summary>
	/// Maps an API_BINARY reference to ExternalApiDetails. Module copies come first, then project
	/// or pack paths, then dependencies recursively.
	/// </summary>
	class Resolver
	{
		[NotNull] readonly ExternalApis m_apis;
		[NotNull] readonly FileLocation m_location;

		[NotNull] readonly IIoContext m_ioContext;

		// Paths whose dependencies are currently being resolved.
		[NotNull] readonly List<string> m_resolving = new List<string>();

		// XJJI-1956: This is a workaround. When we extract an API_BINARY from an XJPack, we need to inspect references
		// using the GetDependencies stage, but the DLL might be locked by the CLR when assembly files aren't copied
		// when shadow copying is disabled (the default). To avoid this, we only extract the API_BINARY to the temp
		// directory if its dependencies are available. If they're not, we examine its dependencies directly from the
		// XJPack and look for the dependencies in the current directory.
		bool m_unpackedToTempDir;

		public Resolver(ExternalApis externalApis, FileLocation location, IIoContext projectIo)
		{
			m_apis = externalApis;
			m_location = location;
			m_ioContext = projectIo;
		}

		public ExternalApiDetails Resolve(string binary)
		{
			if (m_location.InModule())
			{
				ExternalApiDetails dllInModule = ResolveDllInModule(binary);
				if (dllInModule != null)
					return dllInModule;
			}

			// Resolve what the given API_BINARY filepath means
			//   if inside the project expand to full path on the project filing system
			//   otherwise assume relative to the system and add that as is
			//   also add to the projectTracker either way
			string resolvedPath = GetDllFullPath(binary);

			return GetDllPathToLoad(resolvedPath);
		}

		// helper function to check whether the module owns the api
		[CanBeNull]
		ExternalApiDetails ResolveDllInModule(string binary)
		{
			// Looks by file name only in the shared extraction directory. A file that exists there
			// but is not in the list yields null, and resolution then continues as normal.
			string extractedDllPath = m_apis.ExtractedDllDir.GetPath(Path.GetFileName(binary));

			// already extracted so, check it's a dll we have from the module
			if (File.Exists(extractedDllPath))
			{
				ExternalApiDetails dllInModule = m_apis.DllList.FirstOrDefault(
					a => PathUtils.PathsEqual(a.LoadPath, extractedDllPath));

				// if module (un)packing messes with creation times of dlls be wary of relying on
				// checking if we already loaded a different version with the same name

				return dllInModule;
			}

			return null;
		}

		// helper function to get full path of the dll
		string GetDllFullPath([NotNull] string binary)
		{
			string dllPath = PathUtils.Canonicalise(m_ioContext.GetFullPath(binary));

			// Outside a pack file the canonical project path is used as it stands.
			var root = m_ioContext.Root as PackFileIoContext;
			if (root == null)
				return dllPath;

			string dllRelativePath = m_ioContext.GetPathRelativeToProject(dllPath);
			string unpackedTempPath = m_apis.ExtractedDllDir.GetPath(Path.GetFileName(binary));

			// The dll may have previously been extracted. If so, we don't want to extract it again
			if (File.Exists(unpackedTempPath))
				return unpackedTempPath;

			// It's possible that we didn't reference the API_BINARY relative to the project root - take the filename
			// from the given path and update it to be relative to the xjpack
			PackFile rootPackFile = root.PackFile;
			if (rootPackFile.Contains(dllRelativePath))
			{
				m_unpackedToTempDir = true;
				ExtractAssembly(rootPackFile, dllRelativePath, unpackedTempPath);
				return unpackedTempPath;
			}

			// It's also possible for the dll to be stored in the XJPack at the 'wrong' location. We extract it to the
			// directory that the XJPack is in. This maintains prior behaviour (prior to XJJI-1956). Workaround for
			// XJJI-1992.

			// The idea is that there could be a bug causing the relative path to be in a bad state (saving with the wrong relative path separator,
			// or possibley wrong prefix), new XJEJ projects that are symlinks could be what is causing this

			return Path.Combine(Path.GetDirectoryName(rootPackFile.Filename), Path.GetFileName(binary));
		}

		static void ExtractAssembly(PackFile packFile, string srcFilename, string destPath)
		{
			try
			{
				packFile.Extract(srcFilename, destPath);
			}
			catch (IOException ex)
			{
				throw new ExternalApiCompileException("Error extracting external API " +
					Path.GetFileName(srcFilename) + " from XJPack file: " + ex.Message);
			}
		}

		ExternalApiDetails GetDllPathToLoad(string dllPath, DependencyLocation location = DependencyLocation.Local)
		{
			// XJJI-1956 #2

			// We follow a model here where each time we reference a dll as a dependency, we add it to the list of
			// dlls if there isn't already a dll with the same filename. We check the version of the dlls however and
			// will make an error if there are 2 DLLs with the same filename but different versions.

			// A limitaion of this is that if the project upgrades from version 1 to 2 in a new location, the dependency
			// analysis won't happen and we'll simply use the reference to version 1 in the cache. There is no fix for
			// this.

			// Using this model, we can import an xpack file, use its compiled cache and all external dlls there in. We
			// rely on the xp accurately describing its dependencies - this is hard to check!

			// The alternative model is to attempt to build a dependency graph that resolves all the references to their
			// optimum. This is not possible in general since the same dll may be referenced from different dlls possibly
			// resulting in frustrating errors where a dll has been dismissed as 'already loaded'. This policy is only
			// sufficient since version 1.2. I have an alternative patch for this if we're not prepared to call that
			// feature obsolete.

			// helper function for check for an ApiDetails which has a dll with same file & directory
			ExternalApiDetails CheckDllLoaded() =>
				m_apis.DllList.FirstOrDefault(dll => dll.IsLoaded && PathUtils.PathsEqual(dllPath, dll.FullSpecifiedPath));

			// An exact path match returns the existing entry without a version check.
			ExternalApiDetails dllAlreadyLoaded = CheckDllLoaded();
			if (dllAlreadyLoaded != null)
			{
				return dllAlreadyLoaded;
			}

			// check whether the dll has already been used
			if (location == DependencyLocation.Local)
			{
				// GAC and bin-dir dependencies skip the same-name version check.
				dllAlreadyLoaded = m_apis.CheckDllAlreadyLoaded(dllPath);
				if (dllAlreadyLoaded != null)
				{
					// This API_BINARY include points to an API_BINARY we have already loaded.
					// It could be in a different location in the filing system - which could be
					// tracked if really needed, might be temporarily in a different location when being
					// overwritten for example so that's not super informative
					// We may have also tried to extract it to a temp file but it's only a temp file
					// so we don't keep it

					// If the dll was extracted to the TEMP directory this is not necessary because
					// the file already exists there

					if (!m_unpackedToTempDir)
					{
						// temp dlls have unreliable data about update time so we need to reload that
						DateTime lastWriteTime = File.GetLastWriteTime(dllPath);

						// Records the alternate path with its own timestamp so CheckTimestamp
						// notices edits, while loading from the first copy.
						var duplicate = new ExternalApiDetails(dllPath, dllAlreadyLoaded.LoadPath,
							lastWriteTime, ExternalApiOptions.IsDuplicate);

						m_apis.AddDll(duplicate);
					}
					return dllAlreadyLoaded;
				}
			}

			// This is pretty ugly
			ExternalApiInfo info = m_apis.GetAssemblyInfo(dllPath, LocatePackedDependencies);

			// Recursive. Cycles among local dlls are cut by skipping a dependency whose own
			// resolution is already under way further up the stack.
			m_resolving.Add(dllPath);
			List<ExternalApiDetails> dependencies;
			try
			{
				dependencies = info.Dependencies
					.Where(dep => !m_resolving.Any(p => PathUtils.PathsEqual(p, dep.Path)))
					.Select(dep => GetDllPathToLoad(dep.Path, dep.Location)).ToList();
			}
			finally
			{
				m_resolving.Remove(dllPath);
			}

			// Time stamp needs to refer to the dll from which we will load
			DateTime lastWrite = File.GetLastWriteTime(dllPath);
			var api = new ExternalApiDetails(dllPath, dllPath, lastWrite, GetOptions(), info.RuntimeInterface, dependencies);

			m_apis.AddDll(api);

			return api;

			ExternalApiOptions GetOptions()
			{
				var options = ExternalApiOptions.None;

				if (m_unpackedToTempDir)
					options |= ExternalApiOptions.IsUnpacked;

				switch (location)
				{
					case DependencyLocation.Gac:
						options |= ExternalApiOptions.InGac;
						break;
					case DependencyLocation.BinDir:
						options |= ExternalApiOptions.InBinDir;
						break;
				}

				return options;
			}
		}

		/// <summary>
		/// Used as the AssemblyNotFound locator. It only looks inside the pack when the root was
		/// unpacked, and otherwise leaves the lookup failing.
		/// </summary>
		string LocatePackedDependencies(string filename)
		{
			// XJJI-1956: Here we try to locate dependencies of this API_BINARY, if it could've packed, from the
			// XJPack file. This is a workaround until we decide on a proper fix.

			if (!m_unpackedToTempDir)
				return null;

			return GetDllFullPath(filename);
		}
	}
}
