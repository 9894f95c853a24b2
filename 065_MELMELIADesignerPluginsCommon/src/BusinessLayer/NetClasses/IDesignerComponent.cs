/*
 * A component with reference, description, value, logical reference and pins.
 * ProjectControllerBase resolves CategorisationString as a BSDL or PDD file path.
 */
using System.Collections.Generic;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses {
    public interface IDesignerComponent {
        string Reference { get; }
        string Description { get; }
        string Value { get; }
        string CategorisationString { get; }
        string LogicalReference { get; }

        IEnumerable<IDesignerPin> Pins { get; }

        IDesignerPin GetPin(string pinNumber);
    }
}
