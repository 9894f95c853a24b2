/*
 * Hosts a NetlistElementComboBox inside a ToolStrip or StatusStrip item. Its properties and
 * methods pass straight through to the inner box, and the box's ItemSelected and TagChanged events
 * are raised again from this item so strip code can subscribe to it directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using MELMELIA.Common;
using MELMELIA.Controls.Controllers;

namespace MELMELIA.Controls
{
    /// <summary>
    /// Lets the designer offer this item in ToolStrip and StatusStrip only.
    /// </summary>
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
    public class NetlistElementComboBoxToolStripItem : ToolStripControlHost
    {
        private NetlistElementComboBox m_comboBox;
        private INetlistElementController m_controller;

        public event Action<IDescriptor> ItemSelected;

        public event Action<IDescriptor> TagChanged;

        public override string Text
        {
            get => m_comboBox.Text;
            set => m_comboBox.Text = value;
        }
        public FlatStyle FlatStyle
        {
            get => m_comboBox.FlatStyle;
            set => m_comboBox.FlatStyle = value;
        }

        public bool ShowRecentHistory
        {
            get => m_comboBox.ShowRecentHistory;
            set => m_comboBox.ShowRecentHistory = value;
        }

        public bool IncludeBoardNames
        {
            get => m_comboBox.IncludeBoardNames;
            set => m_comboBox.IncludeBoardNames = value;
        }

        public int RecentHistoryCount
        {
            get => m_comboBox.RecentHistoryCount;
            set => m_comboBox.RecentHistoryCount = value;
        }

        public int MaxItemCount
        {
            get => m_comboBox.MaxItemCount;
            set => m_comboBox.MaxItemCount = value;
        }

        public string Hint
        {
            get => m_comboBox.Hint;
            set => m_comboBox.Hint = value;
        }

        /// <summary>
        /// Re-raises the inner box's event with the same descriptor.
        /// </summary>
        private void TextBoxItemSelected(IDescriptor item)
        {
            if (ItemSelected != null)
            {
                ItemSelected(item);
            }
        }

        private void TextBoxTagChanged(IDescriptor item)
        {
            if (TagChanged != null)
            {
                TagChanged(item);
            }
        }

        /// <summary>
        /// The child comes from a static factory because the base constructor call cannot use
        /// instance members; Control is then cast back to reach the combo box.
        /// </summary>
        public NetlistElementComboBoxToolStripItem()
            : base(CreateChildControl())
        {
            m_comboBox = (NetlistElementComboBox) Control;
            m_comboBox.ItemSelected += TextBoxItemSelected;
            m_comboBox.TagChanged += TextBoxTagChanged;
        }

        /// <summary>
        /// The inner box throws on a second call or on null, so m_controller is assigned only after
        /// that check passes.
        /// </summary>
        public void SetController(INetlistElementController controller)
        {
            m_comboBox.SetController(controller);
            m_controller = controller;
        }

        public void ForceSubmit()
        {
            m_comboBox.ForceSubmit();
        }

        /// <summary>
        /// Popup style, the menu font and a height cap of 23 fit the box to a strip.
        /// </summary>
        private static Control CreateChildControl()
        {
            return new NetlistElementComboBox
            {
                Font = SystemFonts.MenuFont,
                FlatStyle = FlatStyle.Popup,
                MaximumSize = new Size(500, 23)
            };
        }
    }
}
