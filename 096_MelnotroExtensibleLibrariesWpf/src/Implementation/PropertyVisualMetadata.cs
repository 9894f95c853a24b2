/*
 * Mutable visual settings for one property, keyed by its id. Nullable members may stay unset,
 * meaning no value was given.
 */
namespace Melnotro.ExtensibleLibraries.Wpf.Implementation
{
using DevExpress.Xpf.Grid;


public class PropertyVisualMetadata : IPropertyVisualMetadata
{
  public PropertyVisualMetadata(PropertyId id)
  {
    Id = id;
  }
        
  public PropertyId Id { get; }

  public double? Width { get; set; }

  public bool? IsVisible { get; set; }

  public int? Ordering { get; set; }

  public bool? CanChangeVisibility { get; set; }

  public FixedStyle Fixed { get; set; }

  /// <summary>
  /// Configurable unless explicitly turned off.
  /// </summary>
  public bool IsConfigurable { get; set; } = true;
}
}
