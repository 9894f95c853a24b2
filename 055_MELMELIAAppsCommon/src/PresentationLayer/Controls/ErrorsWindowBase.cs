/*
 * Fixes ErrorListWindow to concrete Error items and overrides TooManyItems. Derived windows pass
 * their title, scope manager and item factory through the protected constructor.
 */
using MELMELIA.DI;
using MELMELIA.Controls;
using MELMELIA.Controls.ExtendedListBox;
using MELMELIA.Errors;
using MELMELIA.AppsCommon.PresentationLayer.Controls;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls
{
    /// <summary>
    /// Windows listing errors or informational items.
    /// </summary>
    [NonDesignable]
    public class ErrorsWindowBase : ErrorListWindow<Error>
    {
        /// <summary>
        /// This private constructor chains with a null scope manager and a null provider.
        /// </summary>
        private ErrorsWindowBase() : this("Errors", null, null)
        {
        }

        protected ErrorsWindowBase(string title, 
            IScopeManager projectScopeManager,
            ListBoxControlProvider<Error> provider)
            : base(title, projectScopeManager, provider)
        {
        }

        protected override Error TooManyItems => new Error($"");
    }    
}
