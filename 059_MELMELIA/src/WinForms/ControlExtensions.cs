using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MELMELIA.Win32;

namespace MELMELIA.WinForms {
	/// <summary>
	/// Extensions to <see cref="Control"/>
	/// </summary>
	public static class ControlExtensions {
		/// <summary>
		/// An extension method which executes the supplied delegate on the UI thread asynchronously
		/// </summary>
		/// <param name="control">Control on which to marshal onto the UI thread</param>
		/// <param name="action">Delegate to run on the UI thread</param>
		public static IAsyncResult BeginInvoke (this Control control, Action action) {
			// This resolves to the instance Control.BeginInvoke(Delegate), because instance
			// methods win over extension methods. It does not call itself.
			return control.BeginInvoke (action);
		}

		/// <summary>
		/// An extension method which executes the supplied delegate on the UI thread asynchronously only when necessary
		/// </summary>
		/// <param name="control">Control on which to marshal onto the UI thread</param>
		/// <param name="action">Delegate to run on the UI thread</param>
		public static void BeginInvokeIfRequired (this Control control, Action action) {
			// On the UI thread the action runs at once, synchronously, before this method returns,
			// instead of being queued.
			if (control.InvokeRequired) {
				control.BeginInvoke(action);
			} else {
				action();
			}
		}

		/// <summary>
		/// An extension method which executes the supplied delegate on the UI thread
		/// </summary>
		/// <param name="control">Control on which to marshal onto the UI thread</param>
		/// <param name="action">Delegate to run on the UI thread</param>
		public static void Invoke (this Control control, Action action) {
			// This binds to the instance Control.Invoke(Delegate) and blocks until the UI thread
			// has run the action.
			control.Invoke (action);
		}

		/// <summary>
		/// An extension method which executes the supplied function delegate on the UI thread returning the result.
		/// </summary>
		/// <typeparam name="T">Return type of the function delegate</typeparam>
		/// <param name="control">Control on which to marshal onto the UI thread</param>
		/// <param name="function">Function delegate to execute on the UI thread</param>
		/// <returns>Result of the function being executed on the UI thread</returns>
		public static T Invoke<T> (this Control control, Func<T> function) {
			// Extension methods can be called on a null reference, so this is checked explicitly.
			if (control == null) {
				throw new ArgumentNullException (nameof (control), $"The control that this extension method is being called on should never be null");
			}

			if (control.InvokeRequired) {
				// Control.Invoke returns object, so the result is cast back to T.
				return (T)control.Invoke (function);
			} else {
				return function.Invoke ();
			}
		}

		/// <summary>
		/// Sets the disabled style of a control. This appears grayed out when true.
		/// </summary>
		/// <param name="control">The control to update</param>
		/// <param name="disabled">true to disable, false to enable</param>
		public static void SetStyleDisabled(this Control control, bool disabled) {
			// Read, modify and write back, so only the Disabled bit changes and all other style
			// bits are kept. Control.Enabled is not changed, and reading Handle creates the handle
			// if needed.
			var currentStyle = (WindowStyle)User.GetWindowLong(control.Handle, GetWindowLong.Style);
			if (disabled) {
				currentStyle |= WindowStyle.Disabled;
			} else {
				currentStyle &= ~WindowStyle.Disabled;
			}

			User.SetWindowLong(control.Handle, GetWindowLong.Style, (uint)currentStyle);
		}

		/// <summary>
		/// Yields all child controls of the current control.
		/// </summary>
		/// <param name="control">Control to yield children</param>
		/// <returns>Child controls of provided control parameter.</returns>
		public static IEnumerable<Control> AllChildren(this Control control) {
			// Depth-first pre-order: each child is yielded before its descendants. The walk is
			// lazy and uses nested iterators.
			foreach (Control child in control.Controls) {
				yield return child;

				foreach (var c in child.AllChildren()) {
					yield return c;
				}
			}
		}

		/// <summary>
		/// Determines the form a control is hosted in
		/// </summary>
		/// <param name="control">The control to serach for its hosting form</param>
		/// <returns>The form object hosting the control, if found; otherwise, null.</returns>
		/// <remarks>
		/// This function iterates over the entire chain from the control up to its top-most parent.
		/// Therefore, if the control is hosted in e.g. a <see cref="SplitContainer"/>, which is a child of a
		/// user control child of a form, the form object will be found correctly.
		/// </remarks>
		public static Form GetParentForm(this Control control) {
			Form result = null;

			while (control != null) {
				// The loop does not stop at the first Form. The last one found, the outermost in
				// the parent chain, is returned.
				if (control is Form hostForm) {
					result = hostForm;
				}

				control = control.Parent;
			}

			return result;
		}
	}
}
