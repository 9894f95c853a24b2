/*
 * Forms an abstract dockable document with hidden menu and tool strips that a host merges into its
 * own, and tracks whether its source file changed outside the program. FilesModifiedOutside asks
 * the subclass, through DocumentSourcedFromFile, whether the changed files concern this document.
 * If they do, it sets a flag and prompts at once only when the document is active; otherwise the
 * prompt waits until OnDocumentActivated runs ForceDocumentActivated. By default, prompting just
 * reverts and clears the flag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using MELMELIA.Docking;
using MELMELIA.Collections;
using MELMELIA.Controls.ToolStrips;
using System.ComponentModel.Design;
using MELMELIA.Common;

namespace MELMELIA.Controls.FileEditors
{
    /// <summary>
    /// A minimal concrete subclass. It is never sourced from a file, so FilesModifiedOutside always
    /// returns early for it, and its empty Instantiate leaves Instantiated false.
    /// </summary>
    internal class ConcreteDocumentBase : DocumentBase
    {
        public override string DisplayName
        {
            get { return "DocumentBase"; }
        }

        public override string ExplorerDisplayName => DisplayName;
        public override string Key => DisplayName;
        public override void Instantiate() { }
        public override bool DocumentSourcedFromFile(List<string> filesModified)
        {
            return false;
        }
    }

    /// <summary>
    /// The attributes pair this abstract class with ConcreteDocumentBase as its concrete type,
    /// through ConcreteClassProvider.
    /// </summary>
    [TypeDescriptionProvider(typeof(ConcreteClassProvider))]
    [ConcreteClassAttribute(typeof(ConcreteDocumentBase))]
    public abstract class DocumentBase : DockContent, IDocument, IHasKey, IEquatable<IDocument>
    {
        #region Events
        public event Action<IDocument> PropertiesChanged;
        #endregion

        #region Private data

        /// <summary>
        /// Set when an outside change concerns this document and cleared by PromptToRevert. It is
        /// what lets a deferred prompt run on the next activation.
        /// </summary>
        protected bool m_fileModifiedOutside = false;

        #endregion

        #region Constructors
        /// <summary>
        /// C# / .NET Constructor
        /// </summary>
        public DocumentBase()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Overridables & overrides

        /// <summary>
        /// Event stub for when application settings have changed
        /// </summary>
        public virtual void OnApplicationSettingsChanged()
        {
        }

        /// <summary>
        /// Overrides must call the base method, because Instantiated has a private setter and is
        /// set only here.
        /// </summary>
        public virtual void Instantiate()
        {
            Instantiated = true;
        }

        public virtual void OnUpdateToolbarsAndMenus()
        {
        }

        protected virtual bool OnRevert()
        {
            return true;
        }

        /// <summary>
        /// The base ignores forceRevert and returns whatever OnRevert returns, which is true by
        /// default.
        /// </summary>
        public virtual bool Revert(bool forceRevert)
        {
            return OnRevert();
        }

        /// <summary>
        /// An override that skips the base call loses the deferred prompt for outside changes.
        /// </summary>
        public virtual void OnDocumentActivated()
        {
            ForceDocumentActivated();
        }

        public virtual void OnDocumentDeActivated()
        {
        }

        /// <summary>
        /// A file (or multiple files) has been modified outside of XJEase
        /// </summary>
        /// <param name="filesModified">List of files, with absolute qualified paths, that have been modified</param>
        /// <param name="isActiveDocument">Whether or not this is the active document</param>
        public virtual void FilesModifiedOutside(List<string> filesModified, bool isActiveDocument)
        {
            // If none of the changed files belong to this document, the flag is left untouched.
            if (DocumentSourcedFromFile(filesModified) == false)
            {
                return;
            }

            else
            {
                m_fileModifiedOutside = true;

                // An inactive document keeps the flag and is prompted when it is next activated.
                if (isActiveDocument)
                {
                    PromptToRevert(false);
                }
            }
        }

        public abstract bool DocumentSourcedFromFile(List<string> filesModified);

        public void ForceDocumentActivated()
        {
            if (m_fileModifiedOutside == false)
            {
                return;
            }

            PromptToRevert(false);
        }

        #endregion

        #region IDocument implementation, where available in design view

        public ToolStrip MainToolStrip
        {
            get { return this.m_toolStrip; }
        }

        public ToolStripMenuItem EditMenu
        {
            get { return this.m_menuEdit; }
        }

        public virtual List<DockPanel> DockPanels
        {
            get { return null; }
        }

        public abstract string DisplayName { get; }
        public abstract string ExplorerDisplayName { get; }
        public bool Instantiated { get; private set; }
        public bool RegisteredEvents { get; set; }
        public abstract string Key { get; }
        #endregion

        #region Implementation

        /// <summary>
        /// Merges a menu strip with the document menu strip, used for add-ins etc.
        /// </summary>
        /// <param name="additionalMenuItems">A menu strip that is merged with the current menu strip</param>
        protected void MergeMenu(MenuStrip additionalMenuItems)
        {
            if (additionalMenuItems != null)
            {
                this.m_menuStrip.Merge(additionalMenuItems);
            }
        }

        /// <summary>
        /// Merges a toolstrip with the document toolstrip, used for add-ins etc.
        /// </summary>
        /// <param name="additionalButtons">A toolstrip that is merged with the current toolstrip</param>
        protected void MergeToolStrip(ToolStrip additionalButtons)
        {
            if (additionalButtons != null)
            {
                this.m_toolStrip.Merge(additionalButtons);
            }
        }

        /// <summary>
        /// With no argument, the event reports this document.
        /// </summary>
        protected void OnPropertiesChanged(IDocument doc = null)
        {
            PropertiesChanged?.Invoke(doc ?? this);
        }

        /// <summary>
        /// Allows doc tab popup to be intercepted and altered.
        /// </summary>
        /// <param name="menu">The context menu.</param>
        public override void OnCreatingContextMenu(ContextMenu menu, string activeFileName)
        {
            base.OnCreatingContextMenu(menu, activeFileName);

            // Starts Explorer with the active file selected. The path is wrapped in quotes so that
            // spaces survive.
            MenuItem openLocation = new MenuItem("Open File Location...",
                                                    new EventHandler((o, e) =>
                                                    {
                                                        ProcessStartInfo psi = new ProcessStartInfo
                                                        {
                                                            FileName = "explorer",
                                                            Arguments = "/select, \"" + activeFileName + "\""
                                                        };
                                                        Process.Start(psi);
                                                    }));
            menu.MenuItems.Add(openLocation);
        }

        /// <summary>
        /// The base ignores revertClicked and the result of Revert, and clears the flag in every
        /// case.
        /// </summary>
        protected virtual void PromptToRevert(bool revertClicked)
        {
            Revert(false);
            m_fileModifiedOutside = false;
        }

        public bool Equals(IDocument other)
        {
            // Two documents are equal exactly when their Key strings match.
            return Key == other.Key;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Owned components are disposed only on an explicit dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Window Form Designer generated code
        /// </summary>
        private void InitializeComponent()
        {
            this.m_menuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuStrip = new System.Windows.Forms.MenuStrip();
            this.m_toolStrip = new System.Windows.Forms.ToolStrip();
            this.m_menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_menuEdit
            // 
            this.m_menuEdit.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this.m_menuEdit.MergeIndex = 2;
            this.m_menuEdit.Name = "m_menuEdit";
            this.m_menuEdit.Size = new System.Drawing.Size(37, 20);
            this.m_menuEdit.Text = "&Edit";
            // 
            // m_menuStrip
            // 
            this.m_menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuEdit});
            this.m_menuStrip.Location = new System.Drawing.Point(0, 0);
            this.m_menuStrip.Name = "m_menuStrip";
            this.m_menuStrip.Size = new System.Drawing.Size(292, 24);
            this.m_menuStrip.TabIndex = 0;
            this.m_menuStrip.Visible = false;
            // 
            // m_toolStrip
            // 
            this.m_toolStrip.AllowMerge = true;
            this.m_toolStrip.Location = new System.Drawing.Point(0, 0);
            this.m_toolStrip.Name = "m_toolStrip";
            this.m_toolStrip.Size = new System.Drawing.Size(292, 25);
            this.m_toolStrip.TabIndex = 1;
            this.m_toolStrip.Visible = false;
            // 
            // DocumentBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.m_menuStrip);
            this.Controls.Add(this.m_toolStrip);
            this.MainMenuStrip = this.m_menuStrip;
            this.Name = "DocumentBase";
            this.TabText = "DocumentBase";
            this.Text = "DocumentBase";
            this.m_menuStrip.ResumeLayout(false);
            this.m_menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Both strips are hidden and serve only as merge sources. The Edit item uses MatchOnly, so
        /// in a merge it matches an existing menu item with the same text instead of adding a new
        /// one.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem m_menuEdit;
        protected System.Windows.Forms.ToolStrip m_toolStrip;
        protected System.Windows.Forms.MenuStrip m_menuStrip;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #endregion
    }
}
