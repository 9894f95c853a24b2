namespace Melnotro.Designer.Templates
{
    using System.Windows;

    using Melnotro.Designer.Templates.Primitives;

    /// <summary>
    /// Represents Sheet template characteristics.
    /// </summary>
    public class SheetTemplateProperties
    {
        #region Public Properties

        /// <summary>
        /// Represents measurement system that set for template.
        /// </summary>
        public TemplateMeasurementSystem MeasurementSystem { get; internal set; }

        /// <summary>
        /// Represents size of the sheet template.
        /// </summary>
        public Size Size { get; internal set; }

        /// <summary>
        /// Represents a margin of a template.
        /// </summary>
        public TemplateMargin Margin { get; internal set; }

        /// <summary>
        /// Represents quantity of horizontal zones on the template.
        /// </summary>
        public int HorizontalZoneCount { get; internal set; }

        /// <summary>
        /// Represents quantity of vertical zones on the template.
        /// </summary>
        public int VerticalZoneCount { get; internal set; }

        /// <summary>
        /// Represents visibility of the zones on the template.
        /// </summary>
        public bool ShowZones { get; internal set; }

        /// <summary>
        /// Represents a template file name.
        /// </summary>
        public string TemplateFileName { get; internal set; }

        /// <summary>
        /// Represents a template standard size name.
        /// </summary>
        public string StandardSizeName { get; internal set; }

        /// <summary>
        /// Represents a template reference zone style.
        /// </summary>
        public TemplateReferenceZoneStyle ReferenceZoneStyle { get; internal set; }

        #endregion Public Properties
    }
}
