namespace Melnotro.Designer.Templates
{
    using System.Windows;

    /// <summary>
    /// Represents sheet template primitive characteristics.
    /// </summary>
    public class SheetTemplatePrimitive
    {
        #region Public Properties

        /// <summary>
        /// Represents primitive rectangle.
        /// </summary>
        public Rect Rect { get; internal set; }

        /// <summary>
        /// Represents primitive location.
        /// </summary>
        public Point Location { get; internal set; }

        #endregion Public Properties
    }
}
