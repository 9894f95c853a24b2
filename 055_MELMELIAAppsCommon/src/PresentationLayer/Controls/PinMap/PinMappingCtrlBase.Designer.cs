using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
    partial class PinMappingCtrlBase
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.m_pinDrawing = new System.Windows.Forms.PictureBox();
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.m_panelPinDetails = new MELMELIA.Controls.XJPanel();
            this.m_detailsTable = new PinDetailsTable();
            ((System.ComponentModel.ISupportInitialize)(this.m_pinDrawing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            this.m_panelPinDetails.SuspendLayout();
            this.SuspendLayout();

            //
            // m_pinDetailsTable
            //
            this.m_detailsTable.IsAdvanced = false;
            this.m_detailsTable.IsInput = false;
            this.m_detailsTable.IsOutput = false;
            this.m_detailsTable.Bank = 1;
            this.m_detailsTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_detailsTable.Location = new System.Drawing.Point(0, 0);
            this.m_detailsTable.Name = "m_pinDetailsTable";
            this.m_detailsTable.Size = new System.Drawing.Size(200, 200);
            this.m_detailsTable.TabIndex = 0;

            // 
            // m_pinDrawing
            //
            this.m_pinDrawing.Location = new System.Drawing.Point(258, 16);
            this.m_pinDrawing.Name = "m_pinDrawing";
            this.m_pinDrawing.Size = new System.Drawing.Size(233, 285);
            this.m_pinDrawing.TabIndex = 1;
            this.m_pinDrawing.TabStop = false;

            // 
            // errorProvider
            //
            this.m_errorProvider.ContainerControl = this;
            this.m_errorProvider.Icon = Properties.Resources.IconErrors;

            //
            // m_panelPinDetails
            //
            this.m_panelPinDetails.ContentPanel.Controls.Add(this.m_detailsTable);
            this.m_panelPinDetails.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelPinDetails.ContentPanel.Location = new System.Drawing.Point(0, 22);
            this.m_panelPinDetails.ContentPanel.Name = "ContentPanel";
            this.m_panelPinDetails.ContentPanel.TabIndex = 1;
            this.m_panelPinDetails.ContentPanel.Padding = new System.Windows.Forms.Padding(4);
            this.m_panelPinDetails.ContentPanel.Size = new System.Drawing.Size(200, 100);
            this.m_panelPinDetails.HeaderStyle = HeaderStripStyle.Highlight;
            this.m_panelPinDetails.Location = new System.Drawing.Point(497, 16);
            this.m_panelPinDetails.Margin = new System.Windows.Forms.Padding(4);
            this.m_panelPinDetails.Name = "m_panelPinDetails";
            this.m_panelPinDetails.HeaderText = "Pin Details";
            this.m_panelPinDetails.Size = new System.Drawing.Size(290, 285);
            this.m_panelPinDetails.TabIndex = 2;

            // 
            // PinMappingCtrlBase
            // 

            this.Controls.Add(this.m_pinDrawing);
            this.Controls.Add(this.m_panelPinDetails);
            this.Name = "PinMappingCtrlBase";
            this.Size = new System.Drawing.Size(745, 319);

            ((System.ComponentModel.ISupportInitialize)(this.m_pinDrawing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            this.m_panelPinDetails.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        protected System.Windows.Forms.PictureBox m_pinDrawing;
        protected PinDetailsTable m_detailsTable;
        protected XJPanel m_panelPinDetails;
        private ErrorProvider m_errorProvider;
        private ToolTip m_tooltip;
    }
}
