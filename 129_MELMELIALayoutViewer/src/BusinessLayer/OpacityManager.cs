/*
 * Links the form's net and component fade sliders to the renderer's opacity values. Slider drags
 * copy the new value into the renderer and request a fade redraw, and a mouse-up on a slider
 * requests a full redraw. The public opacity properties work the other way: they set the renderer
 * first, then move the matching form slider inside a ControlUpdater scope. RegisterEvents and
 * UnRegisterEvents must be paired, because each adds or removes the same four handlers.
 */
using System;
using System.Windows.Forms;
using Autofac;
using MELMELIA.Controls;
using MELMELIA.LayoutViewer.PresentationLayer;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>
    /// Class for dealing with net selection.
    /// </summary>
    [Lifetime(Lifetime.Scope, LifetimeScope.InstancePerMatchingLifetimeScope)]
    internal class OpacityManager : IOpacityManager
    {
        private readonly ILayoutForm m_layoutForm;
        private readonly IRenderer m_renderer;
        private IRenderTaskManager m_renderTaskManager;

        /// <summary>
        /// Initialises a new instance of the <see cref="OpacityManager" /> class.
        /// </summary>
        public OpacityManager(IRenderer renderer,
                              ILayoutForm layoutForm,
                              IRenderTaskManager renderTaskManager)
        {
            m_layoutForm = layoutForm;
            m_renderer = renderer;
            m_renderTaskManager = renderTaskManager;
        }

        /// <summary>
        /// Registers event handlers for events raised by the form.
        /// </summary>
        public void RegisterEvents()
        {
            // Calling this twice attaches each handler twice.
            m_layoutForm.NetFadeValueChangedEvent += NetSelectionFade_ValueChanged;
            m_layoutForm.NetFadeMouseUpEvent += NetFadeItem_MouseUp;
            m_layoutForm.ComponentFadeValueChangedEvent += ComponentSelectionFade_ValueChanged;
            m_layoutForm.ComponentFadeMouseUpEvent += ComponentFadeItem_MouseUp;
        }

        public void UnRegisterEvents()
        {
            m_layoutForm.NetFadeValueChangedEvent -= NetSelectionFade_ValueChanged;
            m_layoutForm.NetFadeMouseUpEvent -= NetFadeItem_MouseUp;
            m_layoutForm.ComponentFadeValueChangedEvent -= ComponentSelectionFade_ValueChanged;
            m_layoutForm.ComponentFadeMouseUpEvent -= ComponentFadeItem_MouseUp;
        }

        private void NetSelectionFade_ValueChanged(object sender, EventArgs e)
        {
            // The slider value is copied into the renderer before the redraw, so the fade redraw
            // uses the new opacity.
            m_renderer.NetOpacity = m_layoutForm.NetFaderValue;
            m_renderTaskManager.ReDrawFade();
        }

        private void NetFadeItem_MouseUp(object sender, MouseEventArgs e)
        {
            // The drag above only redraws the fade; releasing the mouse triggers the full redraw.
            m_renderTaskManager.Redraw();
        }

        private void ComponentSelectionFade_ValueChanged(object sender, EventArgs e)
        {
            m_renderer.ComponentOpacity = m_layoutForm.ComponentFaderValue;
            m_renderTaskManager.ReDrawFade();
        }

        private void ComponentFadeItem_MouseUp(object sender, MouseEventArgs e)
        {
            // On mouse-up the component fade redraws everything, like the net fade.
            m_renderTaskManager.Redraw();
        }

        public float ComponentOpacity
        {
            get
            {
                // Reads the renderer's value, not the slider's.
                return m_renderer.ComponentOpacity;
            }

            set
            {
                // The renderer is updated first, and then the form slider is moved to match inside
                // a ControlUpdater scope.
                m_renderer.ComponentOpacity = value;
                using (new ControlUpdater())
                {
                    m_layoutForm.ComponentFaderValue = value;
                }
            }
        }

        public float NetOpacity
        {
            get
            {
                return m_renderer.NetOpacity;
            }

            set
            {
                m_renderer.NetOpacity = value;
                using (new ControlUpdater())
                {
                    m_layoutForm.NetFaderValue = value;
                }
            }
        }
    }
}
