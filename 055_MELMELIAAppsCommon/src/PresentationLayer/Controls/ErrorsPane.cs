/*
 * Shows circuit errors in a list window. Errors subscribes to the static CircuitError add and
 * remove events and passes each Error to the base list's AddItem or RemoveItem. It also tracks
 * ProjectUpdater's suppress-notifications flag by switching DisplayChanges. Each row is built by
 * GetControl. Because the handlers sit on static events, they keep the pane reachable until
 * Dispose(true) calls UnregisterEvents.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using DigitalLink;

using MELMELIA.AppsCommon.Properties;
using MELMELIA.Common;
using MELMELIA.Common.Container;
using MELMELIA.Common.Help;
using MELMELIA.Controls;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls
{
    #region WarningsBase + ErrorsBase classes
    /// <summary>
    /// Fixes the generic list window to Error and supplies the overflow entry.
    /// </summary>
    [NonDesignable]
    public class ErrorsBase : ErrorListWindow<Error>
    {
        /// <summary>
        /// Being private, this constructor can only be reached from inside ErrorsBase. Derived
        /// panes must go through the protected constructor.
        /// </summary>
        private ErrorsBase()
            : base("Errors", null, null, false, false)
        {
        }

        /// <summary>
        /// The single linksEnabled flag is passed to both of the base constructor's last two flags.
        /// </summary>
        protected ErrorsBase(string title, IScopeManager projectScopeManager, ListBoxControlProvider<Error> provider, bool linksEnabled)
            : base(title, projectScopeManager, provider, linksEnabled, linksEnabled)
        {
        }

        protected override Error TooManyItems
        {
            // A new Error is built from the TooManyErrors resource text on every read.
            get { return new Error(Resources.TooManyErrors); }
        }
    }
    #endregion

    [HelpTopic(@"HelperPanes/errorspane.html")]
    public class Errors : ErrorsBase
    {
        /// <summary>
        /// Runtime constructor. It styles the inner list and then subscribes to the error events.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification="Designer code not user written")]
        public Errors(IScopeManager projectScopeManager, bool linksEnabled)
            : base("Errors", projectScopeManager, GetControl, linksEnabled)
        {
            m_linksEnabled = linksEnabled;

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Errors));
            Icon = Resources.IconErrors;

            m_list.ForeColor = MelmeliaColours.GreyText;
            m_list.LinkColor = MelmeliaColours.Hyperlink;
            m_list.Font = new Font("Arial", 9.0F, FontStyle.Bold, GraphicsUnit.Point);

            // Subscribing last means no error reaches AddItem before the list's colours and font
            // are set.
            RegisterEvents();
        }
        
        // This constructor will be used by the designer.  It should never be called by user code.
        public Errors()
            : base("Errors", null, GetControl, false)
        {
            // Outside design mode, this constructor refuses to build a pane and throws.
            if (!Melmelia.InDesignMode)
                throw new InvalidOperationException("Constructor only exists for the designer");
        }

        private readonly Boolean m_linksEnabled;
        private Boolean m_disposed;
        private void RegisterEvents()
        {
            CircuitError.OnErrorAdded += CircuitError_OnErrorAdded;
            CircuitError.OnErrorRemoved += CircuitError_OnErrorRemoved;
            ProjectUpdater.SuppressNotificationChanged += ProjectUpdater_SuppressNotificationsChanged;
        }
        internal void UnregisterEvents()
        {
            CircuitError.OnErrorAdded -= CircuitError_OnErrorAdded;
            CircuitError.OnErrorRemoved -= CircuitError_OnErrorRemoved;
            ProjectUpdater.SuppressNotificationChanged -= ProjectUpdater_SuppressNotificationsChanged;
        }

        private void ProjectUpdater_SuppressNotificationsChanged(object sender, SuppressNotificationsEventArgs e)
        {
            // The flag is inverted, so while notifications are suppressed the list stops showing
            // changes.
            DisplayChanges = !e.SuppressNotifications;
        }

        private void CircuitError_OnErrorRemoved(Error error)
        {
            RemoveItem(error);
        }

        private void CircuitError_OnErrorAdded(Error error)
        {
            AddItem(error);
        }

        /// <summary>
        /// Static, so it can be passed as the provider inside the base(...) call, where instance
        /// members cannot be referenced.
        /// </summary>
        private static ExtendedListBoxItem GetControl(ErrorBase item, ToolTip tt)
        {
            return new ErrorListBoxItem(item, tt);
        }

        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "components")]
        protected override void Dispose(bool disposing)
        {
            // Events are unregistered only when disposing is true. base.Dispose runs in every
            // case.
            if (!m_disposed)
            {
                if (disposing)
                {
                    UnregisterEvents();
                }
            }
            base.Dispose(disposing);
        }
    }
}
