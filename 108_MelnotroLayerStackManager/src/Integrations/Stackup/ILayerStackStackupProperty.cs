/*
 * One layer property exposed for editing: its display name, metadata, edit flag, a settable
 * untyped value, untyped library-provider and UI-service objects, and its validation result.
 */
namespace Melnotro.LayerStackManager.Integrations.Stackup
{
    using System;
    using Melnotro.ExtensibleLibraries;
    using Melnotro.Infrastructure.Validation;

    public interface ILayerStackStackupProperty
    {
        string DisplayName { get; }
        IPropertyMetadata Property { get; }
        Boolean CanEdit { get; }
        Object PropertyValue { get; set; }
        Object EntityLibraryProvider { get; }
        Object UiService { get; }
        IValidationResult ValidationResult { get; }
    }
}
