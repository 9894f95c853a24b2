/*
 * View model for one row of the grid settings editor, wrapping a ColumnData entry. The row copies
 * visibility, property name and display name when created and edits those copies. Validation takes
 * the parent settings' annotations for the display name and re-targets them to this row.
 */
namespace Melnotro.ExtensibleLibraries.Wpf.Implementation
{
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Melnotro;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Validation;
using Melnotro.Infrastructure.Wpf;


[SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
public class EntityGridSettingsRow : ViewModelBase
{
private bool isVisible;

public EntityGridSettingsRow(EntityGridSettings gridSettings, ColumnData columnData)
{
	GridSettings = gridSettings;
	ColumnData = columnData;

	// Values are copied once; later edits change only this row's fields, not ColumnData.
	IsVisible = ColumnSettings.IsVisible;
	PropertyName = Property.PropertyName;
	DisplayName = Property.ActualDisplayName;
}

private ColumnData ColumnData { get; }

private EntityGridSettings GridSettings { get; }

public string OriginalPropertyName => ColumnData.OriginalPropertyName;

private ColumnSettings ColumnSettings => ColumnData.Settings;

private ObservablePropertyDefinition Property => ColumnData.PropertyDefinition;

private IPropertyVisualMetadata PropertyVisual => ColumnData.VisualMetadata;


public bool CanEdit => !ColumnData.IsMetadataReadOnly;

public bool CanDelete => !ColumnData.IsMetadataReadOnly;

/// <summary>
/// Visibility may be changed unless visual metadata explicitly forbids it; missing metadata or a
/// null flag allow it.
/// </summary>
public bool CanChangeVisibility => PropertyVisual?.CanChangeVisibility != false;

public bool IsVisible
{
	get { return isVisible; }
	set { SetAndNotify(ref isVisible, value); }
}

private string propertyName;
public string PropertyName
{
	get { return propertyName; }
	// Surrounding whitespace is removed before storing; the value must not be null because Trim is
	// called on it.
	set { SetAndNotify(ref propertyName, value.Trim()); }
}

private string displayName;
public string DisplayName
{
	get { return displayName; }
	set { SetAndNotify(ref displayName, value.Trim()); }
}

protected override IValidationResult ValidateCore()
{
	var validationResult = new ValidationResult();

	// Only annotations recorded against this property definition's ActualDisplayName are copied.
	// Each keeps its content and severity but is rebound to this row and DisplayName.
	foreach (var validationAnnotation in GridSettings.ValidationResult.GetAnnotationsForTarget(ColumnData.PropertyDefinition)
		.Where(a => a.PropertyName == nameof(Property.ActualDisplayName)))
	{
		validationResult.Annotations.Add(new ValidationAnnotation(this, nameof(DisplayName), validationAnnotation.Content, validationAnnotation.Severity));
	}
	return validationResult;
}
}
}
