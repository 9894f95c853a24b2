/*
 * Base for the defaults adapters. It keeps the defaults object being edited, of whatever type T
 * the subclass binds, together with the options page params, and SetModified raises the page's
 * shared modified flag.
 */
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using RT_ClientServerInterface;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.PrimitiveDefaults
{
    public abstract class PrimitiveDefaultsAdapter<T>
    {
        private readonly IDefaultPrimitivesOptionsPageParams optionsPageParams;

        protected T DocumentDefaults { get; }

        protected PrimitiveDefaultsAdapter(T documentDefaults, IDefaultPrimitivesOptionsPageParams optionPageParams)
        {
            DocumentDefaults = documentDefaults;
            optionsPageParams = optionPageParams;
        }

        protected void SetModified()
        {
            optionsPageParams.SetIsModified(true);
        }
    }
}
