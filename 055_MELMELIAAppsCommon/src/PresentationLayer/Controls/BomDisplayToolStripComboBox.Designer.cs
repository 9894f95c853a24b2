namespace MELMELIA.AppsCommon.PresentationLayer.Controls
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using DI;
    using NetClasses;
    using MELMELIA.Collections;

    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
    public class BomDisplayToolStripComboBox : ToolStripComboBox
    {
        [Autowire] private readonly IBomController m_bomController;

        private IContainer components;

        public BomField SelectedField
        {
            get { return ((this.SelectedItem as TypedControlItem<BomField>)?.Tag); }
            set
            {
                TypedControlItem<BomField> item = this.Items.OfType<TypedControlItem<BomField>>().FirstOrDefault(x => x.Tag == value);

                if (item != null)
                {
                    this.SelectedItem = item;
                }
            }
        }

        public BomDisplayToolStripComboBox()
        {
            this.InitializeComponent();
        }

        [PostAutowire]
        private void PostAutowire()
        {
            this.BeginUpdate();

            IEnumerable<BomField> fields = this.m_bomController.GetAvailableBomFields().Concat(new[] { BomField.None });

            fields.Select(CreateComboBoxEntry).ForEach(i => this.Items.Add(i));

            this.EndUpdate();
        }

        private static TypedControlItem<BomField> CreateComboBoxEntry(BomField field)
        {
            string name = $"BOM {field.Name}";

            if (field.Equals(BomField.None))
            {
                name = field.Name;
            }

            return new TypedControlItem<BomField>(name, field, null);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        #endregion
    }
}
