using MELMELIA.Common;

namespace MELMELIA.XJEase.Symbols;

/// <summary>
/// Location of symbol reference.
/// </summary>
public record ReferenceLocation
{
	/// <summary>
	/// File and line location.
	/// </summary>
	public FileLocation Location { get; init; }

	/// <summary>
	/// Type of scope.
	/// </summary>
	public ScopeType ScopeType { get; init; }

	/// <summary>
	/// Construct a default reference.
	/// </summary>
	public ReferenceLocation()
	{
	}
}
