/*
 * Joins the view-model, IEditableObject and user-control contracts, and adds a read-only modified
 * flag.
 */
using System.ComponentModel;

namespace Melnotro.Designer.SystemDesign.UI.ViewModels.PrimitiveDefaults
{
    public interface IPrimitivesDefaultsUserControl : IViewModel, IEditableObject, IUserControl
    {
        bool IsModified { get; }
    }

}
