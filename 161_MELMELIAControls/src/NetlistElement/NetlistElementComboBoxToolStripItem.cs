/*
 * Hosts a NetlistElementComboBox in a tool strip or status strip. The constructor creates the
 * child, and this item forwards its settings and the SetController and ForceSubmit calls to it.
 * The child's ItemSelected and TagChanged events are raised again from this item with the same
 * descriptor, so handlers can attach to the tool strip item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using MELMELIA.Common;
using MELMELIA.Controls.ToolStrips;

namespace MELMELIA.Controls.NetlistElement {
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
    public class NetlistElementComboBoxToolStripItem : ToolStripControlHost, IStretchToolStripItem {
        private readonly NetlistElementComboBox m_comboBox;
        public event Action<IDescriptor> ItemSelected;

        public event Action<IDescriptor> TagChanged;

        /// <summary>
        /// The base constructor needs the control before any field is set, which is why a static
        /// factory builds it. The cast cannot yield null because the factory returns a
        /// NetlistElementComboBox.
        /// </summary>
        public NetlistElementComboBoxToolStripItem() : base(CreateChildControl()) {
            m_comboBox = Control as NetlistElementComboBox;
            m_comboBox.ItemSelected += TextBoxItemSelected;
            m_comboBox.TagChanged += TextBoxTagChanged;
        }

        public override string Text {
            get => m_comboBox.Text;
            set => m_comboBox.Text = value;
        }

        public FlatStyle FlatStyle {
            get => m_comboBox.FlatStyle;
            set => m_comboBox.FlatStyle = value;
        }

        public bool ShowRecentHistory {
            get => m_comboBox.ShowRecentHistory;
            set => m_comboBox.ShowRecentHistory = value;
        }

        public bool IncludeBoardNames {
            get => m_comboBox.IncludeBoardNames;
            set => m_comboBox.IncludeBoardNames = value;
        }

        public int RecentHistoryCount {
            get => m_comboBox.RecentHistoryCount;
            set => m_comboBox.RecentHistoryCount = value;
        }

        public int MaxItemCount {
            get => m_comboBox.MaxItemCount;
            set => m_comboBox.MaxItemCount = value;
        }

        public string Hint {
            get => m_comboBox.Hint;
            set => m_comboBox.Hint = value;
        }

        public bool ShowHintOnFocus {
            get => m_comboBox.ShowHintOnFocus;
            set => m_comboBox.ShowHintOnFocus = value;
        }

        private void TextBoxItemSelected(IDescriptor item) {
            ItemSelected?.Invoke(item);
        }

        private void TextBoxTagChanged(IDescriptor item) {
            TagChanged?.Invoke(item);
        }

        /// <summary>
        /// Stretch settings for IStretchToolStripItem; this class only stores them.
        /// </summary>
        public bool AutoStretch { get; set; }
        public int MinimumWidth { get; set; }

        /// <summary>
        /// Can succeed only once, because the combo box throws on a second controller.
        /// </summary>
        public void SetController(INetlistElementController controller) {
            m_comboBox.SetController(controller);
        }

        public void ForceSubmit() {
            m_comboBox.ForceSubmit();
        }

        private static Control CreateChildControl() {
            // The child uses the system menu font and the popup flat style.
            NetlistElementComboBox nlcb = new NetlistElementComboBox {Font = SystemFonts.MenuFont, FlatStyle = FlatStyle.Popup};
            return nlcb;
        }
    }
}
