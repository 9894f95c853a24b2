/*
 * Runs in a reflection-only AppDomain and reports, for one assembly file, its non-framework
 * references and the features of its runtime interface type. GetAssemblyInfo loads the file, walks
 * references breadth-first through GetDependencies and LoadAssembly, and combines the flags from
 * the Has* probes. When a reference can't be found, AssemblyNotFound lets the caller supply a
 * path. Wrap gives that handler a MarshalByRefObject target so it can be subscribed through the
 * AppDomain proxy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.XJEase.Compilation.ExternalApi
{
	// This is a MarshalByRefObject class, and is used by a private AppDomain to create AppDomain-to-AppDomain proxies of
	// itself. Each of these proxies has the private AppDomain configured in such a way that loaded assemblies are
	// loaded for reflection-only. Using this scheme, we can load multiple versions of the same assembly for
	// reflection-only at the same time, each from an AppDomain-private directory.

	internal class ExternalApiInspector : MarshalByRefObject
	{
		public ExternalApiInfo GetAssemblyInfo([NotNull] string path)
		{
			var assembly = Assembly.ReflectionOnlyLoadFrom(path);

			// The dependency sequence is lazy and is only walked by the ToList below, on this same
			// load.
			var dependencies = GetDependencies(assembly);
			var runtimeInterface = GetRuntimeInterface(assembly);

			return new ExternalApiInfo(runtimeInterface, dependencies.ToList());
		}

		[NotNull, ItemNotNull]
		IEnumerable<Dependency> GetDependencies([NotNull] Assembly assembly)
		{
			// Don't analyse dependencies of GAC assemblies. We don't need this information, and it means appending lots
			// of AssemblyResolve handlers.

			if (GetDependencyLocation(assembly) != DependencyLocation.Local)
				yield break;

			// Referenced dlls are looked for beside the root assembly, not beside the assembly
			// that references them.
			var assemblyDir = Path.GetDirectoryName(assembly.Location);

			var seen = new HashSet<Dependency>();
			var queue = new Queue<Assembly>();
			queue.Enqueue(assembly);

			// Only Local dependencies are enqueued, so references of GAC and bin-directory
			// assemblies are recorded but not followed.
			while (queue.TryDequeue(out var current))
			{
				foreach (AssemblyName dependent in current.GetReferencedAssemblies())
				{
					string assemblyPath = Path.Combine(assemblyDir, dependent.Name + ".dll");
					Assembly dependentAssembly = LoadAssembly(dependent, assemblyPath);

					// GAC framework assemblies named in the link list are dropped and never
					// reported.
					if (IsStandardFrameworkAssembly(dependentAssembly))
						continue;

					var dependency = new Dependency(
						dependentAssembly.GetName().Name,
						dependentAssembly.Location,
						GetDependencyLocation(dependentAssembly));

					// The seen set reports each dependency once and keeps cycles among local
					// assemblies from looping.
					if (seen.Contains(dependency))
						continue;

					if (dependency.Location == DependencyLocation.Local)
						queue.Enqueue(dependentAssembly);

					seen.Add(dependency);
					yield return dependency;
				}
			}
		}

		[NotNull]
		Assembly LoadAssembly([NotNull] AssemblyName assemblyName, [NotNull] string path)
		{
			try
			{
				// A file beside the root wins; otherwise the full name goes through normal
				// reflection-only probing.
				if (File.Exists(path))
					return Assembly.ReflectionOnlyLoadFrom(path);
				return Assembly.ReflectionOnlyLoad(assemblyName.FullName);
			}
			catch (FileNotFoundException)
			{
				// Subscribers may set Path. If loading from it also fails, that error is swallowed
				// so the rethrow keeps the original FileNotFoundException.
				var args = new AssemblyNotFoundEventArgs(assemblyName.Name + ".dll");
				AssemblyNotFound?.Invoke(this, args);

				if (args.Path != null)
				{
					try
					{
						return Assembly.ReflectionOnlyLoadFrom(args.Path);
					}
					catch
					{
						// I want the inner exception to be the FileNotFoundException
					}
				}

				throw;
			}
		}

		static bool IsStandardFrameworkAssembly([NotNull] Assembly assem)
		{
			// Both must hold: a GAC assembly missing from the link list is still treated as a
			// dependency.
			return assem.GlobalAssemblyCache && CompileUnit.FrameworkLinkAssemblies.Contains(
				Path.GetFileName(assem.Location), PathUtils.PathComparer);
		}

		[NotNull]
		static RuntimeInterface GetRuntimeInterface([NotNull] Assembly assembly)
		{
			// The type must be public, abstract and sealed (a static class) and be named exactly
			// RuntimeInterfaceTypeName. The first match is used.
			bool IsRuntimeInterfaceType(Type type) =>
				type.IsPublic && type.IsAbstract && type.IsSealed && type.Name == ExternalApis.RuntimeInterfaceTypeName;

			Type runtimeInterface =
				Array.Find(assembly.GetTypes(), IsRuntimeInterfaceType);

			if (runtimeInterface == null)
				return RuntimeInterface.Null;

			// Each probe returns its flag or None, so OR gives exactly what is present. Example:
			// valid Finished and Version only gives FinishedMethod | VersionProperty.
			RuntimeInterfaceFlags features =
				HasFinishedMethod(runtimeInterface) |
				HasStopMethod(runtimeInterface) |
				HasVersionProperty(runtimeInterface) |
				HasPrivateProperty(runtimeInterface);

			return new RuntimeInterface(runtimeInterface.FullName, features);
		}

		static RuntimeInterfaceFlags HasFinishedMethod(Type type)
		{
			const BindingFlags memberFlags = BindingFlags.Static | BindingFlags.Public;

			MethodInfo method = type.GetMethod("Finished", memberFlags);

			// Only a public static method that returns void and takes no parameters counts.
			if (method != null && IsParameterlessVoidMethod(method))
				return RuntimeInterfaceFlags.FinishedMethod;

			return RuntimeInterfaceFlags.None;
		}

		static RuntimeInterfaceFlags HasStopMethod(Type type)
		{
			const BindingFlags memberFlags = BindingFlags.Static | BindingFlags.Public;

			MethodInfo method = type.GetMethod("Stop", memberFlags);

			if (method != null && IsParameterlessVoidMethod(method))
				return RuntimeInterfaceFlags.StopMethod;

			return RuntimeInterfaceFlags.None;
		}

		static RuntimeInterfaceFlags HasVersionProperty(Type type)
		{
			const BindingFlags memberFlags = BindingFlags.Static | BindingFlags.Public;

			PropertyInfo property = type.GetProperty("Version", memberFlags);

			// The property must be static, readable, writable and exactly System.Version, since
			// generated code assigns it.
			if (property != null && property.CanRead && property.CanWrite && property.PropertyType == typeof(Version))
				return RuntimeInterfaceFlags.VersionProperty;

			return RuntimeInterfaceFlags.None;
		}

		static RuntimeInterfaceFlags HasPrivateProperty(Type type)
		{
			const BindingFlags memberFlags = BindingFlags.Static | BindingFlags.Public;

			PropertyInfo property = type.GetProperty("Private", memberFlags);

			// Private must be exactly object-typed, because generated code assigns it a new
			// instance.
			if (property != null && property.CanRead && property.CanWrite && property.PropertyType == typeof(object))
				return RuntimeInterfaceFlags.PrivateProperty;

			return RuntimeInterfaceFlags.None;
		}

		static bool IsParameterlessVoidMethod([NotNull] MethodInfo method)
		{
			return method.ReturnType == typeof(void) && method.GetParameters().Length == 0;
		}

		public event EventHandler<AssemblyNotFoundEventArgs> AssemblyNotFound;

		public static EventHandler<AssemblyNotFoundEventArgs> Wrap(EventHandler<AssemblyNotFoundEventArgs> handler)
		{
			// The stub forwards to the handler, passing itself as sender in place of the original.
			var stub = new MarshallingStub(handler);
			return stub.OnAssemblyNotFound;
		}

		class MarshallingStub : MarshalByRefObject
		{
			[NotNull] readonly EventHandler<AssemblyNotFoundEventArgs> m_handler;

			public MarshallingStub(EventHandler<AssemblyNotFoundEventArgs> handler)
			{
				m_handler = handler;
			}

			// Typed with object because EventHandler ain't MBRO
			public void OnAssemblyNotFound(object a, AssemblyNotFoundEventArgs e)
			{
				m_handler.Invoke(this, e);
			}
		}

		internal static DependencyLocation GetDependencyLocation([CanBeNull] Assembly assem)
		{
			// GAC is checked first. An assembly in the bin directory is BinDir, and anything else
			// is Local.
			if (assem?.GlobalAssemblyCache == true)
				return DependencyLocation.Gac;

			if (PathUtils.PathsEqual(Melmelia.BinDir, Path.GetDirectoryName(assem.Location)))
				return DependencyLocation.BinDir;

			return DependencyLocation.Local;
		}
	}
}
