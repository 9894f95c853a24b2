/*
 * Runs the compiled assembly's RuntimeServer in a separate AppDomain that has an unrestricted
 * permission set, and talks to it through a remoting proxy. The domain is created in the
 * constructor, the server is created inside it only by Initialise, and the domain is unloaded
 * after the base class has been disposed.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Security;
using System.Security.Permissions;
using MELMELIA.Common;
using MELMELIA.Hwif;
using MELMELIA.ProjectClasses.Dmi;
using MELMELIA.Runtime.Output;
using MELMELIA.Win32;
using MELMELIA.XJEase.Debugger;

namespace MELMELIA.XJEase.Runtime.Isolation
{
	/// <summary>
	/// A client that invokes <see cref="RuntimeServer"/> in a new application domain that has full trust.
	/// </summary>
	internal class AppDomainClient : RuntimeClient
	{
		private readonly Compilation.CompiledAssembly m_assembly;
		private readonly AppDomain m_appDomain;

		private static int m_idCounter;

		internal override IDebugEngine DebugEngine => NullDebugEngine.Instance;

		/// <summary>
		/// Create a new client in the specified assembly.
		/// </summary>
		/// <param name="assembly">The assembly to invoke</param>
		public AppDomainClient(Compilation.CompiledAssembly assembly, RuntimeStartup startup, IOutputHandler outputHandler,
			IXJEaseUserInteraction userInteraction)
			: base(startup, outputHandler, userInteraction)
		{
			m_assembly = assembly;
			// The domain exists from construction, but nothing runs in it until Initialise creates
			// the server.
			m_appDomain = CreateAppDomain();
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				base.Dispose(disposing);
			}
			finally
			{
				if (disposing)
				{
					try
					{
						// This runs in the finally, so the domain is unloaded even when base
						// disposal throws. A domain that refuses to unload is left loaded without
						// an error.
						AppDomain.Unload(m_appDomain);
					}
					catch (CannotUnloadAppDomainException)
					{
					}
				}
			}
		}

		/// <inheritdoc />
		public override void Initialise()
		{
			try
			{
				// The assembly path is passed to the RuntimeServer constructor inside the new
				// domain, and the result is a proxy to that server.
				m_server = m_appDomain.CreateInstanceAndUnwrap<RuntimeServer>(new object[] { m_assembly.AssemblyPath });

				CompleteInitialisation(Kernel.GetCurrentProcess());
			}
			catch (System.Reflection.TargetInvocationException exc1) when (exc1.InnerException is XJEaseException inner)
			{
				// Server constructor failures reach this domain wrapped in
				// TargetInvocationException. Only an inner XJEaseException is rewrapped, with its
				// message kept; anything else propagates unchanged.
				throw new XJEaseRuntimeException(inner.Message, exc1);
			}
		}

		private AppDomain CreateAppDomain()
		{
			var permissions = new PermissionSet(PermissionState.Unrestricted);
			var setup = new AppDomainSetup
			{
				ApplicationBase = Melmelia.BinDir,
				LoaderOptimization = LoaderOptimization.MultiDomain
			};

			// The counter is static, so the first domain is named "XJEase Runtime 0" and the next
			// "XJEase Runtime 1" until ResetAppDomainCounter sets it back to zero.
			string name = string.Format("XJEase Runtime {0}", m_idCounter++);
			var domain = AppDomain.CreateDomain(name, null, setup, permissions);
			Initialisation.OnAppDomainCreated(domain);

			return domain;
		}

		internal static void ResetAppDomainCounter()
		{
			m_idCounter = 0;
		}
	}
}
