using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.XJEase.Compilation.ExternalApi
{
	internal class ExternalApis : IDisposable
	{
		public const string RuntimeInterfaceTypeName = "XJEaseRuntimeInterface";
		public const string InitialisationMethodName = "InitialiseExternalApi";

		[NotNull] readonly ProjectClasses.ExternalApiCollection m_projectApiCollection;
		[NotNull] readonly RootIoContext m_projectIo;

		public TempDir ExtractedDllDir =>
			m_extractedDllDir ?? (m_extractedDllDir = new TempDir(SystemFolders.CompilationTemp, ""));

		[CanBeNull] ReflectionAppDomain m_reflectionAppDomain;

		// Here we make an AppDomain alternative to Assembly.ReflectionOnly which doesn't work across assemblies.
		// The basis of this is that appdomains can be configured to load assemblies for reflection only. This works
		// even across appdomain-to-appdomain proxies.
		public ReflectionAppDomain ReflectionAppDomain =>
			m_reflectionAppDomain ?? (m_reflectionAppDomain = new ReflectionAppDomain("ExternalApi: reflection only"));

		bool m_isDisposed;

		// All the dlls seen and added
		[NotNull] readonly List<ExternalApiDetails> m_dllList = new List<ExternalApiDetails>();

		public IEnumerable<ExternalApiDetails> DllList => m_dllList;

		[CanBeNull] TempDir m_extractedDllDir;
		int m_nextAliasIndex;

		public ExternalApis([NotNull] ProjectClasses.Project project)
		{
			m_projectApiCollection = project.ExternalApis;
			m_projectIo = project.Io;
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!m_isDisposed)
			{
				if (disposing)
				{
					CloseReflectionAppDomain();
					if (m_extractedDllDir != null)
						m_extractedDllDir.Dispose();
				}
			}

			// Set even when disposing is false, so a second call does nothing.
			m_isDisposed = true;
		}

		/// <summary>
		/// Finds the dll to use given the binary filename
		/// </summary>
		/// <param name="location">The location of the calling code, used to tell whether dll is in module</param>
		/// <param name="projectIo"></param>
		/// <param name="binary">file path of the binary</param>
		/// <returns>The path of the dll to use</returns>
		public ExternalApiDetails FindDll([NotNull] FileLocation location, [NotNull] IIoContext projectIo,
			[NotNull] string binary)
		{
			var resolver = new Resolver(this, location, projectIo);
			return resolver.Resolve(binary);
		}

		public ApiMethod Validate(Parser.FunctionDefinition definition, ExternalApiDetails dll,
			[NotNull] string methodName)
		{
			return new Validator(this).Validate(definition, dll, methodName);
		}

		/// <summary>
		/// Check whether a Dll with the same filename as this one is already known about and return it
		/// </summary>
		/// <returns>null if there is no other dll present</returns>
		/// <exception cref="ExternalApiCompileException">If versions there are two different versions of dll named with
		/// the same filename</exception>
		[CanBeNull]
		public ExternalApiDetails CheckDllAlreadyLoaded([NotNull] string fullPath)
		{
			string fileName = Path.GetFileName(fullPath);
			// Matches on file name only, ignoring directory. The first loaded match is compared by
			// version against the new path.
			var details = DllList.FirstOrDefault(dll => dll.IsLoaded &&
				PathUtils.PathsEqual(Path.GetFileName(dll.FullSpecifiedPath), fileName));

			if (details == null)
				return null;

			// This needs to be the specified path because that's where it will be loaded from/from packfile
			CheckDllVersionConflict(fullPath, details.FullSpecifiedPath);

			return details;
		}

		public void AddDll(ExternalApiDetails dll)
		{
			// Aliases are unique per instance and follow add order, e.g. api0, api1. Duplicates
			// also use up an index.
			dll.Alias = $"api{m_nextAliasIndex++}";
			m_dllList.Add(dll);

			// Only project-local files are tracked in the project; temp, GAC and bin-dir copies
			// are not.
			if (!dll.IsTemp && !dll.InGac && !dll.InBinDir)
				m_projectApiCollection.Add(m_projectIo.CreateFile(dll.FullSpecifiedPath, MelmeliaFileType.ApiBinary));
		}

		public void ExtractApiDllsFromModule(XJModuleReader reader, IEnumerable<string> filenames)
		{
			var extractPaths = new List<string>();

			foreach (string filename in filenames)
			{
				string extractPath = ExtractedDllDir.GetPath(Path.GetFileName(filename));
				// A file already loaded from this path is not extracted again. One whose name is
				// loaded from elsewhere is extracted so its version can be compared, then skipped.
				if (!DllList.Any(dll => dll.IsLoaded && PathUtils.PathsEqual(dll.FullSpecifiedPath, extractPath)))
					reader.Extract(filename, extractPath);
				if (CheckDllAlreadyLoaded(extractPath) == null)
				{
					extractPaths.Add(extractPath);
				}
			}

			try
			{
				// All files are extracted before any is inspected. Compile errors are rethrown as
				// IOException for module readers.
				foreach (string extraction in extractPaths)
				{
					// It is important that this is the extracted path and for that reason we must take the last write
					// time of what we extracted to check for overwriting
					DateTime lastWriteTime = File.GetLastWriteTime(extraction);

					ExternalApiInfo info = GetAssemblyInfo(extraction);

					var details = new ExternalApiDetails(extraction, extraction, lastWriteTime,
						ExternalApiOptions.IsUnpacked, info.RuntimeInterface);

					AddDll(details);
				}
			}
			catch (ExternalApiCompileException ex)
			{
				throw new IOException(ex.Message, ex);
			}
		}

		public void CloseReflectionAppDomain()
		{
			if (m_reflectionAppDomain != null)
			{
				m_reflectionAppDomain.Dispose();
				m_reflectionAppDomain = null;
			}
		}

		public ExternalApiInfo GetAssemblyInfo([NotNull] string dllPath, AssemblyLocator locator = null)
		{
			try
			{
				var inspector = ReflectionAppDomain.Instantiate<ExternalApiInspector>();

				// We need to be able to resolve all the API_BINARY's dependencies. There are situations where that
				// won't necessarily be possible, for example if it depends on XJPJ.dll and none of those are
				// available.
				if (locator != null)
					inspector.AssemblyNotFound += ExternalApiInspector.Wrap((sender, e) =>
						e.Path = locator(e.AssemblyFilename));

				return inspector.GetAssemblyInfo(dllPath);
			}
			catch (Exception ex) when (!(ex is ExternalApiCompileException))
			{
				throw new ExternalApiCompileException("Unable to load API_BINARY: '" + dllPath + "': " + ex.Message, ex);
			}
		}

		void CheckDllVersionConflict(string file1, string file2)
		{
			// The same path is never a conflict. Otherwise each file is opened for its assembly
			// version, and differing versions throw.
			if (PathUtils.PathsEqual(file1, file2))
				return;

			Version version1, version2;
			try
			{
				version1 = AssemblyName.GetAssemblyName(file1).Version;
				version2 = AssemblyName.GetAssemblyName(file2).Version;
			}
			catch (Exception)
			{
				throw new ExternalApiCompileException("Unable to inspect dll '" + Path.GetFileName(file1) + "'");
			}

			if (version1 != version2)
			{
				throw new ExternalApiCompileException("Found 2 different versions of the dll '" +
					Path.GetFileName(file1) + "'");
			}
		}

		public delegate string AssemblyLocator(string dllName);
	}
}
