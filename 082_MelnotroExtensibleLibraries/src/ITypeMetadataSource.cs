namespace Melnotro.ExtensibleLibraries
{
	using System;

	/// <summary>
	/// Interface for type metadata sources.
	/// </summary>
	public interface ITypeMetadataSource
	{
		/// <summary>
		/// Whether type metadata really exist.
		/// </summary>
		/// <param name="typeId">metadata's id</param>
		bool IsTypeMetadataExist(Guid typeId);
	}
}
