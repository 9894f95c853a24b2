/*
 * Holds a sheet template's properties, primitives and named string parameters, set only through
 * the constructor; the parameterless constructor leaves all three null.
 */
namespace Melnotro.Designer.Templates
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public class SheetTemplate
    {
        #region Public Constructors

        public SheetTemplate()
        {
        }

        public SheetTemplate(SheetTemplateProperties properties, IList<SheetTemplatePrimitive> primitives,
            Dictionary<string, string> templateParameters)
        {
            Properties = properties;
            TemplateParameters = templateParameters;
            // ReadOnlyCollection wraps the given list without copying, so later changes to that
            // list show through, and a null list throws ArgumentNullException. TemplateParameters
            // keeps the same mutable dictionary.
            Primitives = new ReadOnlyCollection<SheetTemplatePrimitive>(primitives);
        }

        #endregion Public Constructors

        #region Public Properties

        public SheetTemplateProperties Properties { get; }

        public IReadOnlyCollection<SheetTemplatePrimitive> Primitives { get; }

        public Dictionary<string, string> TemplateParameters { get; }

        #endregion Public Properties
    }
}
