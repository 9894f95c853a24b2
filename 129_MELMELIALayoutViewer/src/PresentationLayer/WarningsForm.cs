/*
 * Lists warnings in a docked error list as they arrive from an observable. The constructor
 * subscribes and marshals each warning onto the synchronization context that is current at
 * construction, so m_list is only touched on that thread. Dispose ends the subscription before
 * releasing the components.
 */
using System;
using System.ComponentModel;
using System.Reactive.Linq;
using System.Threading;
using MELMELIA.Controls;
using MELMELIA.Errors;

namespace MELMELIA.LayoutViewer.PresentationLayer
{
    [Lifetime(Lifetime.Transient)]
    public class WarningsForm : XJForm
    {
        /// <summary>
        /// Builds a form for a given warning stream; the form settings are not among its
        /// parameters.
        /// </summary>
        public delegate WarningsForm Factory(IObservable<Warning> warnings);

        private readonly IDisposable m_subscription;

        private IContainer components = null;
        private Controls.ExtendedListBox.ErrorListBox m_list;

        public WarningsForm(IFormLayoutSettings formSettings, IObservable<Warning> warnings) : base(formSettings)
        {
            InitializeComponent();

            // The form must be constructed on a thread that has a synchronization context, since
            // Rx's ObserveOn rejects a null context.
            m_subscription = warnings
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(w => m_list.AddItem(w));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_subscription?.Dispose();

                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WarningsForm));
            this.m_list = new MELMELIA.Controls.ExtendedListBox.ErrorListBox();
            this.SuspendLayout();
            // 
            // m_list
            // 
            this.m_list.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_list.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_list.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_list.LinkColor = System.Drawing.Color.Blue;
            this.m_list.LinksEnabled = false;
            this.m_list.Location = new System.Drawing.Point(0, 0);
            this.m_list.Margin = new System.Windows.Forms.Padding(2);
            this.m_list.Name = "m_list";
            this.m_list.Provider = null;
            this.m_list.Size = new System.Drawing.Size(484, 261);
            this.m_list.TabIndex = 0;
            // 
            // WarningsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 261);
            this.Controls.Add(this.m_list);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimumSize = new System.Drawing.Size(300, 125);
            this.Name = "WarningsForm";
            this.Text = "ODB++ Warnings";
            this.ResumeLayout(false);
        }
    }
}
