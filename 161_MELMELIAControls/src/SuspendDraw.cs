/*
 * Scoped guard that suspends drawing and layout of a control and resumes them when disposed, with
 * nested guards on one control coordinated through a static per-control stack. Only the first
 * stacked guard asking for each kind calls SuspendDrawing or SuspendLayout; later ones see it
 * already held and skip. On Dispose the top entry is popped, and each kind is resumed only once no
 * remaining entry still holds it; when the stack empties the control is refreshed and its entry
 * removed. Guards created with addToStack false bypass the stack and resume and refresh
 * unconditionally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Controls
{
    /// <summary>
    /// Guard for suspending a control from drawing. In order to suspend layout use the SuspendLayout()
    /// and ResumeLayout() methods
    /// The value of overriding <see cref="Dispose"/> is to avoid NCrunch from hanging because of this
    /// class being used incorrectly and carrying on regardless
    /// </summary>
    public class SuspendDraw : IDisposable
    {
        private readonly Control m_parent;
        private readonly bool m_suspendDraw;
        private readonly bool m_suspendLayout;
        private readonly bool m_partOfStack;

        /// <summary>
        /// Shared by all instances and controls; created lazily by the first stacked guard.
        /// </summary>
        private static Dictionary<Control, Stack<SuspendDraw>> m_instances;
        private bool m_isDisposed;

        public SuspendDraw(Control parent, bool suspendDrawing = true, bool suspendLayout = true, bool addToStack = true)
        {
            m_parent = Guard.AgainstNull(parent);
            m_suspendLayout = suspendLayout;

            // For an already disposed control nothing is suspended or stacked, and m_partOfStack
            // stays false.
            if (m_parent.IsDisposed)
            {
                return;
            }

            // Drawing is only suspended for a control that has a handle and is visible; otherwise
            // m_suspendDraw is false and Dispose won't resume drawing.
            m_suspendDraw = suspendDrawing && parent.IsHandleCreated && parent.Visible;

            if (m_suspendDraw && !DrawingSuspended(parent))
            {
                parent.SuspendDrawing();
            }

            if (m_suspendLayout && !LayoutSuspended(parent))
            {
                parent.SuspendLayout();
            }

            m_partOfStack = addToStack;

            if (addToStack)
            {
                m_instances ??= [];

                if (!m_instances.TryGetValue(parent, out Stack<SuspendDraw> stack))
                {
                    m_instances[parent] = stack = new Stack<SuspendDraw>();
                }

                stack.Push(this);
            }
        }

        private static bool LayoutSuspended(Control parent)
        {
            // True when any guard still on this control's stack suspended layout; false when the
            // control has no stack.
            return m_instances?.TryGetValue(parent, out Stack<SuspendDraw> stack) ?? false
                ? stack?.Any(instance => instance.m_suspendLayout) ?? false
                : false;
        }

        private static bool DrawingSuspended(Control parent)
        {
            return m_instances?.TryGetValue(parent, out Stack<SuspendDraw> stack) ?? false
                ? stack?.Any(instance => instance.m_suspendDraw) ?? false
                : false;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed && disposing && !m_parent.IsDisposed)
            {
                if (m_partOfStack)
                {
                    // note "Stack<T>" - the FIRST in is the LAST out
                    m_instances[m_parent].Pop();
                    // Checked after the pop, so layout resumes only when no remaining guard holds
                    // it. Example: guards A then B both suspend layout; disposing B leaves A
                    // holding it, and disposing A resumes.
                    if (m_suspendLayout && !LayoutSuspended(m_parent))
                    {
                        m_parent.ResumeLayout();
                    }

                    if (m_suspendDraw && !DrawingSuspended(m_parent))
                    {
                        m_parent.ResumeDrawing();
                    }

                    if (!m_instances[m_parent].Any())
                    {
                        m_instances.Remove(m_parent);
                        m_parent.Refresh();
                    }
                }
                else
                {
                    if (m_suspendLayout)
                    {
                        m_parent.ResumeLayout();
                    }

                    if (m_suspendDraw)
                    {
                        m_parent.ResumeDrawing();
                    }

                    m_parent.Refresh();
                }
            }

            // A disposed control's entry is dropped whatever this guard did, so the static
            // dictionary doesn't keep holding it.
            if (m_parent.IsDisposed)
            {
                m_instances?.Remove(m_parent);
            }

            // Set on every path, so a second Dispose does nothing further.
            m_isDisposed = true;
        }
    }
}
