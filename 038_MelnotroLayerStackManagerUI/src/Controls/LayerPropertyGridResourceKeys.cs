/*
 * Declares the ComponentResourceKey values that name the templates the layer property grid uses
 * for values of different kinds, such as text, bool, date, color, dimensioned values, entities and
 * enums. All of them pair typeof(LayerPropertyGrid) with a string id, so WPF resolves them from
 * the theme dictionaries of that type's assembly.
 */
using System.Windows;

namespace Melnotro.LayerStackManager.UI.Controls
{
    /// <summary>
    /// Resource keys for the layer-property grid template dictionary.
    /// </summary>
    public static class LayerPropertyGridResourceKeys
    {
        /// <summary>
        /// Each id matches its field name. Keys with equal type and id compare equal, so a XAML key
        /// built from the same pair finds the same template.
        /// </summary>
        public static readonly ComponentResourceKey EmptyTemplate = new ComponentResourceKey(typeof (LayerPropertyGrid), "EmptyTemplate");
        public static readonly ComponentResourceKey DefaultTemplate = new ComponentResourceKey(typeof (LayerPropertyGrid), "DefaultTemplate");
        public static readonly ComponentResourceKey TextTemplate = new ComponentResourceKey(typeof (LayerPropertyGrid), "TextTemplate");
        public static readonly ComponentResourceKey BoolTemplate = new ComponentResourceKey(typeof (LayerPropertyGrid), "BoolTemplate");
        public static readonly ComponentResourceKey DateTemplate = new ComponentResourceKey(typeof (LayerPropertyGrid), "DateTemplate");
        public static readonly ComponentResourceKey ColorTemplate = new ComponentResourceKey(typeof (LayerPropertyGrid), "ColorTemplate");
        public static readonly ComponentResourceKey DimValueTemplate = new ComponentResourceKey(typeof (LayerPropertyGrid), "DimValueTemplate");
        public static readonly ComponentResourceKey EntityValueTemplate = new ComponentResourceKey(typeof(LayerPropertyGrid), "EntityValueTemplate");
        public static readonly ComponentResourceKey EnumTemplate = new ComponentResourceKey(typeof (LayerPropertyGrid), "EnumTemplate");
        /// <summary>
        /// Its id differs from EnumTemplate's, so the two enum templates are stored and found as
        /// distinct resources.
        /// </summary>
        public static readonly ComponentResourceKey ClrEnumTemplate = new ComponentResourceKey(typeof (LayerPropertyGrid), "ClrEnumTemplate");
    }
}
