/*
 * Holds one property's definition and metadata as settable members that callers fill after
 * construction, exposed through IAttachedPropertyMetadata. The explicit interface members give
 * read-only views of the two collections. They also supply a dimension that can differ from the
 * stored one.
 */
namespace Melnotro.ExtensibleLibraries.Wpf.Implementation
{
using System;
using System.Collections.Generic;
using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Globalization;


public class AttachedPropertyMetadata : IAttachedPropertyMetadata
{
  #region IPropertyDefinition

  public List<IEnumValue> EnumValues { get; } = new List<IEnumValue>();

  #endregion

  #region IAttachedPropertyMetadata

  public Dictionary<string, Object> LinkedObjects { get; } = new Dictionary<string, object>();

  #endregion

  public AttachedPropertyMetadata(PropertyId id)
  {
    this.Id = id;
    // PropertyName starts as the id's name but has a setter, so it can later differ from Id.Name.
    this.PropertyName = id.Name;
  }

  #region IPropertyMetadata

  public PropertyId Id { get; }

  public string Source { get; set; } 

  public bool IsMetadataReadOnly { get; set; }

  #endregion

  #region IPropertyDefinition

  public string PropertyName { get; set; }
        
  public LString DisplayName { get; set; }        

  public LString Description { get; set; }

  public int DefaultOrdering { get; set; }

  public Type PropertyType { get; set; }

  public bool IsEnum { get; set; }

  public bool IsOptional { get; set; }

  public bool IsCollection { get; set; }

  public bool IsSet { get; set; }

  public bool IsReadOnly { get; set; }

  public bool AllowFreeText { get; set; }


  public Guid? ExtensibleTypeId { get; set; }

  public Dimension? Dimension { get; set; }

  public IDimUnitPreferences DimUnitPreferences { get; set; }

  public DimValue? MinValue { get; set; }

  public DimValue? MaxValue { get; set; }

  public object DefaultValue { get; set; }

  /// <summary>
  /// Resolves the text through LString's conversion to string.
  /// </summary>
  public string ActualDisplayName => (string)this.DisplayName;

  #endregion

  #region Explicit interface members

  IReadOnlyDictionary<string, object> IPropertyMetadata.LinkedObjects => LinkedObjects;

  IEnumerable<IEnumValue> IPropertyDefinition.EnumValues => EnumValues;

  Dimension? IPropertyDefinition.Dimension
  {
    get
    {
      // When PropertyType has a registered dim-unit descriptor, that descriptor's dimension wins
      // over the stored Dimension. Callers using the class type see the stored value, while
      // callers going through IPropertyDefinition see this derived one.
      var descriptor = DimUnitRepository.DescriptorsByType.GetOrDefault(PropertyType, null);
      return descriptor != null ? descriptor.Dimension : Dimension;
    }
  }

  #endregion
}
}
