using System;
using System.Runtime.CompilerServices;
using MELMELIA.DotNetPorts.Win32;
using MELMELIA.Win32;

namespace MELMELIA.DotNetPorts
{
    /// <summary>
    /// Base for objects placed on a TaskDialogPage. It tracks the page, guards changes by bound
    /// state, and forwards updates to the dialog through the page.
    /// </summary>
    public abstract class TaskDialogControl
    {
        /// <summary>
        /// True only when there is a page and that page has a dialog.
        /// </summary>
        internal bool IsBound => BoundPage?.BoundDialog is not null;

        /// <summary>
        ///     Represents the <see cref="TaskDialogPage" /> that this <see cref="TaskDialogControl" /> is bound to.
        /// </summary>
        public TaskDialogPage? BoundPage { get; private set; }

        /// <summary>
        ///     Gets or sets an object that contains data about the control.
        /// </summary>
        public object? Tag { get; set; }

        /// <summary>
        /// Binding again while bound throws, even to the same page. Passing null always clears the
        /// page.
        /// </summary>
        internal virtual void Bind(TaskDialogPage? page)
        {
            if (IsBound && page is not null)
            {
                throw new InvalidOperationException($"A {nameof(TaskDialogControl)} cannot be bound to more than one {nameof(TaskDialogPage)} at the same time.");
            }

            BoundPage = page;
        }

        /// <summary>
        /// Sends the control's current volatile state to the dialog. Subclasses decide what that
        /// state is.
        /// </summary>
        internal void InitialiseControl()
        {
            UpdateControlVolatileState();
        }

        /// <summary>
        ///     Update the dialog when a control object changes state
        /// </summary>
        protected virtual void UpdateControlVolatileState()
        {
        }

        /// <summary>
        ///     Helper to call TaskDialog to update state
        /// </summary>
        /// <param name="msg">The message</param>
        /// <param name="wParam">wParam of the message</param>
        /// <param name="lParam">lParam of the message</param>
        protected void UpdateDialogState(WindowsMessage msg, nint wParam, nint lParam)
        {
            // With no page, every dialog helper below does nothing.
            BoundPage?.UpdateDialogState(msg, wParam, lParam);
        }

        /// <summary>
        ///     Helper to call TaskDialog to update state
        /// </summary>
        /// <param name="msg">The message.</param>
        /// <param name="controlId">The unique identifier of the control.</param>
        /// <param name="state">State of the control.</param>
        protected void UpdateDialogState(WindowsMessage msg, int controlId, bool state)
        {
            BoundPage?.UpdateDialogState(msg, controlId, state);
        }

        protected void PerformDialogOperation(WindowsMessage msg, int controlID) {
            BoundPage?.PerformDialogOperation(msg, controlID);
        }

        protected void SetDialogElementText(TaskDialogElements element, string? newValue) {
            BoundPage?.SetDialogElementText(element, newValue);
        }

        /// <summary>
        ///     Helper to throw exceptions on property access when bound
        /// </summary>
        /// <param name="propertyName">Then name of the property being accessed</param>
        protected void ThrowIfBound([CallerMemberName] string propertyName = "<unknown>") {
            // When called from a property setter, CallerMemberName supplies the property name.
            if (IsBound) {
#pragma warning disable ERP022 // Unobserved exception in a generic exception handler
                throw new InvalidOperationException($"The property '{propertyName}' of a '{GetType().Name}' cannot be set while the control is bound to a TaskDialog.");

#pragma warning restore ERP022 // Unobserved exception in a generic exception handler
            }
        }

        /// <summary>
        ///     Helper to throw exceptions on method access unless bound
        /// </summary>
        /// <param name="methodName">Then name of the method being accessed</param>
        protected void ThrowIfNotBound([CallerMemberName] string methodName = "<unknown>") {
            if (!IsBound) {
#pragma warning disable ERP022 // Unobserved exception in a generic exception handler
                throw new InvalidOperationException($"The method '{methodName}' of a '{GetType().Name}' cannot be called unless the control is bound to a TaskDialog.");

#pragma warning restore ERP022 // Unobserved exception in a generic exception handler
            }
        }

        /// <summary>
        ///     Helper to throw exceptions on property access when the dialog was bound with invalid data
        /// </summary>
        /// <param name="propertyName">Then name of the property being accessed</param>
        protected void ThrowIfBoundAndInitialStateWasInvalid([CallerMemberName] string propertyName = "<unknown>")
        {
            // Throws only when both conditions hold. The same property stays settable while
            // unbound.
            if (InitialStateWasInvalid && IsBound)
            {
                throw new InvalidOperationException("The property '" + propertyName + "' cannot be modified because it was invalid when this " + GetType().Name + " was bound.");
            }
        }

        protected virtual bool InitialStateWasInvalid => false;

        protected void ThrowIfNavigating() {
            BoundPage?.ThrowIfNavigating();
        }

        /// <summary>
        ///     Converts a boolean value to an int pointer representing the BOOL required for TaskDialog API
        /// </summary>
        /// <param name="value">The value to convert</param>
        /// <returns>The resulting int pointer</returns>
        protected nint BoolToIntPtr(bool value) => value ? (nint)1 : default;
    }
}
