/*
 * Shows a WPF options view inside a WinForms options form, using an ElementHost that fills the
 * form. A view is placed in a ContentPresenter, and its DataContext is taken as an options page if
 * it is one. The modified check, defaults, data-manager creation and post-edit calls go to that
 * page, and fall back to the base form when there is none. Clearing the modified state reloads the
 * view.
 */
using Melnotro.Controls.Wpf.Extensions;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using Melnotro.Edp.Interfaces.Client.DesignEditors;

namespace Melnotro.Designer.MultiBoardAssembly.Server.Implementation.UI
{
    public class MultiboardAssemblyOptionsForm : DXP.OptionsForm
    {
        private readonly ContentPresenter contentPresenter;
        /// <summary>
        /// Null when the current view's DataContext is not an options page, and each override then
        /// falls back to base behaviour.
        /// </summary>
        private RT_ClientServerInterface.IOptionsPage optionsPageWrapper;
        private IContainer components;
        private ElementHost elementHost;

        public MultiboardAssemblyOptionsForm()
        {
            InitializeComponent();
            this.contentPresenter = new ContentPresenter();
            // Attached after InitializeComponent, which leaves Child null.
            this.elementHost.Child = this.contentPresenter;
        }

        public IView CurrentView
        {
            get
            {
                return contentPresenter.Content as IView;
            }
            private set
            {
                contentPresenter.Content = value;
                // Re-read on every view change so page calls follow the current view.
                optionsPageWrapper = ((contentPresenter.Content as FrameworkElement)?.DataContext as RT_ClientServerInterface.IOptionsPage);
            }
        }

        public void SetView(System.Windows.Controls.UserControl view)
        {
            // Passing the same view again is skipped. A control that does not implement IView is
            // stored as null, which clears both the content and the wrapper.
            if (!Object.Equals(contentPresenter.Content, view))
            {
                CurrentView = view as IView;
            }
        }

        public override bool GetModified()
        {
            return optionsPageWrapper?.GetModified() ?? base.GetModified();
        }

        public override void SetDefaultState()
        {
            base.SetDefaultState();
            optionsPageWrapper?.SetDefaultState();
        }

        protected override RT_ClientServerInterface.IOptionsFormDataManager CreateDataManager()
        {
            return optionsPageWrapper?.OptionsFormDataManager() ?? base.CreateDataManager();
        }

        public override void PostEditControls()
        {
            base.PostEditControls();
            optionsPageWrapper?.PostEditControls();
        }

        protected override void ClearModified()
        {
            base.ClearModified();
            // Runs after the base resets its state, so the view reloads its shown values.
            this.CurrentView?.Reload();
        }

        public override void SetKeywords(string argCommaList)
        {
            // Highlights matches only within the hosted WPF content and does not call the base.
            Melnotro.Controls.Wpf.Extensions.HighlightHelper.HighlightKeywords(contentPresenter, argCommaList);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.elementHost = new ElementHost();
            this.SuspendLayout();
            this.elementHost.Dock = DockStyle.Fill;
            this.elementHost.Location = new System.Drawing.Point(0, 0);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(412, 868);
            this.elementHost.TabIndex = 1;
            this.elementHost.Text = "elementHost";
            this.elementHost.Child = null;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.ClientSize = new System.Drawing.Size(412, 868);
            this.Controls.Add(this.elementHost);
            this.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.KeyPreview = true;
            this.Name = "MultiBoardAssemblyOptionsForm";
            this.Text = "";
            this.ResumeLayout(false);
        }
    }
}
