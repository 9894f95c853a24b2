/*
 * Bundles a column's property name, the property entries it shows and its settings, and picks
 * which entry applies to a given row type.
 */
namespace Melnotro.ExtensibleLibraries.Wpf.Implementation
{
  using System.Linq;
  using Melnotro.Infrastructure.Collections;

  public class ColumnInfo : IColumnInfo
  {
    public ColumnInfo(
      string propertyName, 
      IReadOnlyHashedList<PropertyId, PropertyMetadataEx> properties, 
      ColumnSettings settings)
    {
      this.PropertyName = propertyName;
      this.Properties = properties;
      this.Settings = settings;      
    }

    public string PropertyName { get; }

    public IReadOnlyHashedList<PropertyId, PropertyMetadataEx> Properties { get; }

    public ColumnSettings Settings { get; }

    public PropertyMetadataEx GetExtendedPropertyForType(ITypeMetadata type)
    {
      if (type == null)
        return null;

      // Scans from the last entry backwards, so later entries take precedence. An entry with an
      // empty type id matches every type, and the result is null when nothing matches.
      return Properties.Reverse().Where(ep =>
        ep.PropertyId.TypeId.Equals(System.Guid.Empty) || type.IsOfType(ep.PropertyId.TypeId)).FirstOrDefault();
    }
  }
}
