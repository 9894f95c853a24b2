/*
 * A DevExpress grid control that draws a one-pixel border with the shared default border pen on
 * each paint and uses an ExGridView as its default view. RegisterAvailableViewsCore adds the
 * registrator for that view to the base list, which lets CreateDefaultView create it by the name
 * "ExGridView". Border drawing can be turned off and on by detaching and reattaching the Paint
 * handler.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Melnotro.Controls.Interfaces;

using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Melnotro.Controls.Grid
{
    [ToolboxItem(true)]
    public class ExGridControl : DevExpress.XtraGrid.GridControl, IMelnotroCustomControl
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;

        public ExGridControl()
        {
            this.EnableCustomDraw();
        }

        /// <summary>
        /// Each EnableCustomDraw call adds another subscription, and each call here removes only
        /// one of them.
        /// </summary>
        public void DisableCustomDraw()
        {
            this.Paint -= this.ExGridControl_Paint;
        }

        public void EnableCustomDraw()
        {
            this.Paint += this.ExGridControl_Paint;
        }

        protected override BaseView CreateDefaultView()
        {
            // The name must match the one provided by the registrator added in
            // RegisterAvailableViewsCore.
            return this.CreateView("ExGridView");
        }

        protected override void RegisterAvailableViewsCore(InfoCollection collection)
        {
            base.RegisterAvailableViewsCore(collection);
            collection.Add(new ExGridViewInfoRegistrator());
        }

        private void ExGridControl_Paint(object sender, PaintEventArgs e)
        {
            // Subtracting one from the width and height keeps the right and bottom edges inside
            // the client area.
            Rectangle borderRectangle = new Rectangle(0, 0, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);
            e.Graphics.DrawRectangle(Style.DefaultBorderPen, borderRectangle);
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this;
            this.gridView1.Name = "gridView1";
            // 
            // ExGridControl
            // 
            this.MainView = this.gridView1;
            this.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
