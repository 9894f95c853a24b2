using Autofac;
using Autofac.Core;
using Autofac.Core.Registration;

namespace MELMELIA.Common.Container
{
	/// <summary>
	/// Determines whether a service at a lifetime scope is singleton resolved from the root scope,
	/// resolved from the scope, or always created.
	/// </summary>
	public enum Lifetime
	{
		/// <summary>
		/// One shared instance, resolved from the root scope.
		/// </summary>
		Singleton,
		/// <summary>
		/// One instance for each lifetime scope.
		/// </summary>
		Scope,
		/// <summary>
		/// A new instance on every resolve.
		/// </summary>
		AlwaysCreate
	}

	/// <summary>
	/// A delegate for static and instance builder functions to avoid redundancy.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="scope"></param>
	/// <returns></returns>
	public delegate T ResolverDelegate<T>(ILifetimeScope scope);
}
