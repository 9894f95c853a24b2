using System;

namespace MELMELIA {
	/// <summary>
	/// Defines the lifetime of dependency injection components.
	/// </summary>
	[AttributeUsage (AttributeTargets.Class)]
	public sealed class LifetimeAttribute : Attribute {
		/// <summary>
		/// The lifetime of a component
		/// </summary>
		public Lifetime Lifetime { get; }

		/// <summary>
		/// Registers a service with the given scoping lifetime
		/// </summary>
		public object LifetimeScopeTag { get; }

		/// <summary>
		/// Initializes a new instance of LifetimeAttribute without a scope tag.
		/// </summary>
		/// <param name="lifetime">The lifetime of an instance created by the DI container.</param>
		public LifetimeAttribute (Lifetime lifetime)
			: this (lifetime, null) {
		}

		/// <summary>
		/// Initializes a new instance of LifetimeAttribute with the requested scope tag
		/// </summary>
		/// <param name="lifetime">The lifetime of an instance created by the DI container.</param>
		/// <param name="scopeTag">An optional scope tag for this component.</param>
		/// <exception cref="ArgumentException">If scopeTag is provided and Lifetime is Lifetime.NotRegistered</exception>
		public LifetimeAttribute (Lifetime lifetime, object scopeTag) {
			// A single instance with a scope tag is one instance per scope of that tag; a new instance per
			// dependency shares nothing, so its tag is dropped.
			if (scopeTag != null && lifetime == Lifetime.SingleInstance) {
				lifetime = Lifetime.Scope;
			} else if (lifetime == Lifetime.InstancePerDependency) {
				scopeTag = null;
			}
			// A scope tag only makes sense for scoped components, so any other lifetime with a tag
			// is rejected before any property is set.
			if (scopeTag != null && lifetime != Lifetime.Scope) {
				throw new ArgumentException ($"Specifying a {nameof (LifetimeScope)} tag is only valid if {nameof (Lifetime)} is '{nameof (Lifetime.Scope)}'");
			}

			Lifetime = lifetime;
			this.LifetimeScopeTag = scopeTag;

			// A LifetimeScope tag also sets the minimum lifetime scope of the component
			if (lifetime == Lifetime.Scope && scopeTag is LifetimeScope) {
				// Only a LifetimeScope tag sets the minimum scope; other tag objects leave
				// MinimumLifetimeScope at its default. A named MinimumLifetimeScope argument is
				// applied after the constructor, so it replaces this value.
				var requestedScope = (LifetimeScope)scopeTag;
				MinimumLifetimeScope = requestedScope;
			}
		}

		/// <summary>
		/// Defines the lifetime requirements of the decorated component.
		/// If specified, the component will at least be resolved in the designated lifetime scope. Deeper lifetime
		/// scopes are not overridden.
		/// Does not apply to components with a lifetime of <see cref="Lifetime.InstancePerDependency"/>.
		/// </summary>
		public LifetimeScope MinimumLifetimeScope { get; init; }

		/// <summary>
		/// Defines if the decorated component should be manually registered with the DI container, i.e. register
		/// the dedicated method to see the component resolvable.
		/// </summary>
		public bool ManualRegistration { get; init; }
	}
}
