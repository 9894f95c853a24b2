/*
 * Base class for docked screens. It reports status text through the injected status strip
 * controller, and it raises ScreenBlocked each time ScreenChangeBlocked is set. Subclass event
 * hooks are registered when the control is created and removed once on dispose. Population runs
 * inside a ScreenPopulater, whose shared static count lets StatusMsgChanged drop messages while
 * any screen is populating. ConcreteScreenBase is the non-abstract subclass named by the
 * ConcreteClass attribute.
 */
using System.ComponentModel;
using Autofac;
using IContainer = System.ComponentModel.IContainer;
using System.Threading;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Service.Interface.Users;

namespace MELMELIA.AppsCommon.Screens
{
    [TypeDescriptionProvider(typeof(ConcreteClassProvider))]
    [ConcreteClass(typeof(ConcreteScreenBase))]
    public abstract class ScreenBase : XJDockContent
    {
        private readonly IStatusStripController m_statusStrip;
        private bool m_disposed;
        private bool m_screenBlocked;
        private IContainer? components;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ScreenId Id { get; protected set; }

        public event Action<bool>? ScreenBlocked;

        protected ScreenBase(IStatusStripController statusStrip) : base()
        {
            m_statusStrip = statusStrip;

            InitializeComponent();

            // Raises ScreenBlocked with false, although nothing can have subscribed yet.
            ScreenChangeBlocked = false;
        }

        public virtual Task<bool> AllowCloseAsync() => Task.FromResult(true);

        public Control GetAsControl() => this;

        public bool ScreenChangeBlocked
        {
            get => m_screenBlocked;

            // Every assignment raises the event, even when the value does not change.
            protected set
            {
                m_screenBlocked = value;

                ScreenBlocked?.Invoke(m_screenBlocked);
            }
        }

        /// <summary>
        /// Override this method to handle children controls on the screen that
        /// can be modified and affect the require saving.
        /// </summary>
        protected virtual void RegisterEvents()
        {
        }

        /// <summary>
        /// Override this method to undo the RegisterEvents method.
        /// </summary>
        protected virtual void UnregisterEvents()
        {
        }

        /// <summary>
        /// The populater is held across the await and disposed even if PopulateAsync throws, so the
        /// shared count always drops back.
        /// </summary>
        public async Task RunPopulateAsync()
        {
            using var pop = new ScreenPopulater();
            await PopulateAsync();
        }

        protected virtual Task PopulateAsync() => Task.CompletedTask;

        public virtual async Task SettingsChangedAsync()
        {
            await RunPopulateAsync();
        }

        /// <summary>
        /// Override this method to load/save the screen settings the within the user settings file
        /// </summary>
        public virtual Task SaveSettingsAsync() => Task.FromResult(true);

        public virtual async Task RefreshScreenAsync(List<string> filesModified)
        {
            await RunPopulateAsync();
        }

        /// <summary>
        /// The screen is now visible. Do last minute actions. (scroll to the bottom for example)
        /// </summary>
        public virtual void ScreenVisible()
        {
        }

        /// <summary>
        /// While any screen is populating, status messages are discarded rather than queued.
        /// </summary>
        protected virtual void StatusMsgChanged(string message)
        {
            if (!ScreenPopulater.IsPopulating)
            {
                m_statusStrip.SetStatusText(message);
            }
        }

        /// <summary>
        /// Subclass event hooks are attached before the base creation logic runs.
        /// </summary>
        protected override void OnCreateControl()
        {
            RegisterEvents();
            base.OnCreateControl();
        }

        public virtual void ScreensChanging()
        {
        }

        /// <summary>
        /// The flag makes UnregisterEvents and component disposal happen once, while base.Dispose
        /// is still called on every call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!this.m_disposed)
            {
                if (disposing)
                {
                    UnregisterEvents();
                    components?.Dispose();
                    components = null;
                }
            }
            this.m_disposed = true;
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ScreenBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ScreenBase";
            this.Size = new System.Drawing.Size(817, 575);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The counter is static and shared by every screen, and it is changed through Interlocked,
        /// so concurrent populations are all counted.
        /// </summary>
        public class ScreenPopulater : IDisposable
        {
            private bool m_disposed;
            private static int m_screensPopulating;

            public ScreenPopulater()
            {
                Interlocked.Increment(ref m_screensPopulating);
            }

            public static bool IsPopulating => m_screensPopulating > 0;

            public void Dispose()
            {
                // Repeated Dispose calls decrement only once.
                if (!m_disposed)
                {
                    Interlocked.Decrement(ref m_screensPopulating);
                }

                m_disposed = true;
            }
        }
    }

    internal class ConcreteScreenBase : ScreenBase
    {
        public ConcreteScreenBase() : base(null! /* Argument not used by constructor */)
        {

        }
    }
}
