namespace Melnotro.LayerStackManager.DefaultComponents.GenericStackupTechnology
{
	/// <summary>
	/// Defines named implementations used in the component,
	/// where have multiple, so that a client can explicitly use not the default
	/// implementation.
	/// </summary>
	/// <remarks>
	/// Used if we have multiple implementations of an interface in the same container instance,
	/// and for some reason we need not the default(last registered one) implementation to be resolved.
	/// Such names may appear in CtorArgumentOverride arguments that are used when the particular type
	/// is resolved from the container.
	/// </remarks>
	internal class NamedImplementations
	{
		/// <summary>
		/// These names must match the strings used at registration and at resolution; a mismatch
		/// makes Resolve fail instead of silently picking the default registration.
		/// </summary>
		public const string GenericLayerSchemaProvider = "GenericLayerSchemaProvider";
		public const string GenericLayerSchemaExtensionProvider = "GenericLayerSchemaExtensionProvider";
	}
}
