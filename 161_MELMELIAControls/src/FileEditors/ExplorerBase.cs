/*
 * Provides an abstract dockable explorer panel that keeps the IFileEditor given to its constructor
 * and passes document-show requests to it. Subclasses fill the panel through Populate. They may
 * override SelectNode, which does nothing by default. The constructor sets HideOnClose after the
 * designer setup.
 */
using System.Windows.Forms;
using MELMELIA.Docking;

namespace MELMELIA.Controls.FileEditors
{
    [System.ComponentModel.TypeDescriptionProvider(typeof(ConcreteClassProvider))]
    [ConcreteClass(typeof(ConcreteExplorerBase))]
    public abstract class ExplorerBase : DockContent
    {
        public delegate DocumentBase ShowDocumentHandler(DocumentBase document, bool showOnScreen);

        protected IFileEditor m_parent;
        private System.ComponentModel.IContainer components;

        public ExplorerBase(IFileEditor parent)
        {
            m_parent = parent;

            InitializeComponent();

            HideOnClose = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected DocumentBase ShowDocument(DocumentBase doc, bool showOnScreen = true)
        {
            // Returns whatever the parent's ShowDocument returns; m_parent is null for
            // ConcreteExplorerBase, so this call would throw there.
            return m_parent.ShowDocument(doc, showOnScreen);
        }

        public abstract void Populate(bool clearEntries);

        public virtual void SelectNode(string key)
        {
        }

        #region Designer Code

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(408, 380);
            Name = "ExplorerBase";
            TabText = "Explorer";
            Text = "Explorer";
            ResumeLayout(false);
        }

        #endregion
    }

    internal class ConcreteExplorerBase : ExplorerBase
    {
        /// <summary>
        /// Passes a null parent, so this type has no IFileEditor to show documents through.
        /// </summary>
        public ConcreteExplorerBase() : base(null)
        {
        }

        public override void Populate(bool clearEntries)
        {
        }
    }
}
