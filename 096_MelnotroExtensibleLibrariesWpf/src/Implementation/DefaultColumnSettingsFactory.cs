namespace Melnotro.ExtensibleLibraries.Wpf.Implementation
{
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Melnotro;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Settings;
using Melnotro.Infrastructure.Validation;


/// <summary>
/// Builds the default visibility and width of a grid column from the properties that share it, or
/// of a single property.
/// </summary>
internal class DefaultColumnSettingsFactory : IDefaultColumnSettingsFactory
{
	/// <summary>
	/// Columns whose visual metadata is null count as neither visible nor restricted, so only
	/// source and optionality can make them visible.
	/// </summary>
	public ColumnSettings CreateDefaultColumnSettings(IReadOnlyHashedCollection<PropertyId, PropertyMetadataEx> columnProperties, string defaultSourceName)
	{
		bool hasVisibleProperty = columnProperties.Any(
			pe => pe.VisuaMetadata?.IsVisible == true);
		bool hasNonVisibleModifiableProperty = columnProperties.Any(
			pe => pe.VisuaMetadata?.IsVisible == true && pe.VisuaMetadata?.CanChangeVisibility == false);
		bool hasNonVisibleNonModifiableProperty = columnProperties.Any(
			pe => pe.VisuaMetadata?.IsVisible == false && pe.VisuaMetadata?.CanChangeVisibility == false);
		bool hasNonOptionalProperty = columnProperties.Any(
			pe => pe.Metadata.IsOptional == false && pe.VisuaMetadata?.CanChangeVisibility == null);
		bool hasDefaultSourceProperty = columnProperties.Any(
			pe => pe.Metadata.Source == defaultSourceName);

		var columnSettings = new ColumnSettings
		{
			IsVisible = hasNonVisibleModifiableProperty					// a visible property whose visibility cannot be changed makes the column visible
						|| !hasNonVisibleNonModifiableProperty			// otherwise a hidden property whose visibility cannot be changed hides the column
						&& (hasVisibleProperty							// otherwise any visible property makes the column visible
							|| hasNonOptionalProperty					// so does any non-optional property without a visibility restriction
							|| hasDefaultSourceProperty),				// so does any property added from the default data source
		};

		// take the maximum width so all properties columns can fit
		columnSettings.Width = columnProperties.Max(pe => pe.VisuaMetadata?.Width) ?? 100.0;

		return columnSettings;
	}

	/// <summary>
	/// The definition, visual and source name are not consulted; every single property column
	/// starts visible at width 100.
	/// </summary>
	public ColumnSettings CreateDefaultColumnSettings(IPropertyDefinition propertyDefinition, IPropertyVisualMetadata propertyVisual, string defaultSourceName)
	{
		var columnSettings = new ColumnSettings
		{
			IsVisible = true,
			Width = 100
		};

		return columnSettings;
	}
}
}
