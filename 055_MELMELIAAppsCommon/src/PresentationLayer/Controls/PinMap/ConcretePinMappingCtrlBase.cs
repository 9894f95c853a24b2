/*
 * Gives the abstract pin-mapping control a minimal concrete form: the constructor calls the base
 * with true and keeps the base drawing and details panel under its own fields, while the overrides
 * return fixed values (black text and borders, the text "None") and add nothing to the context
 * menu.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MELMELIA.Controls;
using MELMELIA.PinMap;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
    /// <summary>
    /// Implementation for testing abstract class
    /// </summary>
    class ConcretePinMappingCtrlBase : PinMappingCtrlBase
    {
        #region Attributes

        protected PictureBox m_pinDrawing;
        protected XJPanel m_panelPinDetails;

        #endregion

        public ConcretePinMappingCtrlBase()
            : base(true)
        {
            // Initialise member references
            m_pinDrawing = m_drawing;
            m_panelPinDetails = m_panelDetails;
        }

        protected override void PopulateContextMenu(int pinIndex, CancelEventArgs e)
        {
        }

        public override Color GetPinTextColour(int pinIndex)
        {
            return Color.Black;
        }

        public override Color GetPinBorderColour(int pinIndex)
        {
            return Color.Black;
        }

        public override string GetPinText(int pinIndex, bool includeSecondaryUsage = false)
        {
            return "None";
        }
    }
}
