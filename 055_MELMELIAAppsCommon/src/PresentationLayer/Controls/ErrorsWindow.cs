/*
 * Concrete errors pane that mirrors the error list of the project tracker. It adds an
 * IProjectState entry to the scope collection. When the state is created, the window attaches to
 * its tracker, replays the errors already recorded through the same add handler, and then follows
 * additions and removals. When the state is destroyed, it unsubscribes and clears the list. A
 * separate handler on the static ProjectUpdater.SuppressNotificationChanged event turns
 * DisplayChanges off while notifications are suppressed. Dispose undoes both subscriptions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.AppsCommon.Properties;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.ExtendedListBox;
using MELMELIA.DI;
using MELMELIA.Errors;
using MELMELIA.Help;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls
{
    /// <summary>
    /// Displays errors found during the various steps of loading the project.
    /// </summary>
    [Lifetime(Lifetime.PerSortingContainer, LifetimeScope.MatchingScope)]
    [HelpTopic("HelperPanes/errorspane.html")]
    public class ErrorsWindow : ErrorsWindowBase
    {
        /// <summary>
        /// Pane is uniquely identifiable by a key.
        /// </summary>
        public const string PersistId = "ErrorsWindow";

        /// <summary>
        /// A new informational Error built from the TooManyErrors resource is returned on every
        /// read.
        /// </summary>
        protected override Error TooManyItems => new Error(ErrorCategory.Informational, $"{Resources.TooManyErrors}");

        /// <summary>
        /// A non-null value means a tracker is attached, and this window handles only one tracker
        /// at a time.
        /// </summary>
        private ProjectTracker m_tracker = null;

        /// <summary>
        /// Errors windows constructor, for creation by dependency injection
        /// </summary>
        public ErrorsWindow(IScopeManager projectScopeManager) : this("Errors", projectScopeManager)
        {
        }

        /// <inheritdoc/>
        public ErrorsWindow(string baseTitle, IScopeManager projectScopeManager) 
            : base(baseTitle, projectScopeManager, GetControl)
        {
            Icon = Resources.IconErrors;
            ListBox.ForeColor = MelmeliaColours.DarkGreyText;
            ListBox.LinkColor = MelmeliaColours.Hyperlink;
            ListBox.Font = new Font("Arial", 9.0f, FontStyle.Bold);
            // The list is kept ordered by ErrorComparer.Instance rather than by the order in which
            // errors arrive.
            ListBox.SortComparer = ErrorComparer.Instance;
            // The static event keeps a reference to this window until UnregisterEvents is called,
            // which Dispose does.
            RegisterEvents();
        }

        /// <summary>
        /// Constructor for the designer
        /// </summary>
        public ErrorsWindow() : base ("Errors", null, GetControl)
        {
            // Usable only in design mode. Anywhere else it throws, so runtime creation must go
            // through the constructors that take a scope manager.
            if (!Melmelia.InDesignMode)
            {
                throw new InvalidOperationException("Constructor only exists for the designer");
            }
        }

        protected override ScopeCollection BuildScopeCollection()
        {
            var collection = base.BuildScopeCollection();

            // These callbacks tie the tracker subscription to the lifetime of the project state in
            // the scope.
            collection.Add<IProjectState>(
                onCreate: x => AttachProjectState(x),
                onDestroy: x => DetachProjectState());
            return collection;
        }

        protected override string GetPersistId()
        {
            return PersistId;
        }

        protected virtual void AttachProjectState(IProjectState state)
        {
            // A second state arriving while a tracker is attached is ignored, so
            // DetachProjectState must run before a new tracker can be taken.
            if (m_tracker != null)
            {
                return;
            }

            m_tracker = state.Preamble.ProjectTracker;
            // Existing errors are replayed before subscribing, so the list starts with the
            // tracker's current contents.
            foreach (var e in m_tracker.Errors)
            {
                ProjectTracker_OnErrorAdded(this, e);
            }

            m_tracker.ErrorAdded += ProjectTracker_OnErrorAdded;
            m_tracker.ErrorRemoved += ProjectTracker_OnErrorRemoved;
        }

        protected virtual void DetachProjectState()
        {
            if (m_tracker == null)
            {
                return;
            }

            m_tracker.ErrorAdded -= ProjectTracker_OnErrorAdded;
            m_tracker.ErrorRemoved -= ProjectTracker_OnErrorRemoved;

            // Clearing the field lets the next AttachProjectState attach again.
            m_tracker = null;

            // All listed items are removed, including the ones that were replayed when attaching.
            Clear();
        }

        private void RegisterEvents()
        {
            ProjectUpdater.SuppressNotificationChanged += ProjectUpdater_SuppressNotificationsChanged;
        }

        internal void UnregisterEvents()
        {
            ProjectUpdater.SuppressNotificationChanged -= ProjectUpdater_SuppressNotificationsChanged;
        }

        private void ProjectUpdater_SuppressNotificationsChanged(object sender, SuppressNotificationsEventArgs e)
        {
            // For example, SuppressNotifications set to true gives DisplayChanges false, and
            // setting it back to false turns display updates back on.
            DisplayChanges = !e.SuppressNotifications;
        }

        private void ProjectTracker_OnErrorRemoved(object sender, Error error)
        {
            RemoveError(error);
        }

        private void ProjectTracker_OnErrorAdded(object sender, Error error)
        {
            AddError(error);
        }

        /// <summary>
        /// Add the error to our list and to the listbox if required
        /// </summary>
        protected virtual void AddError(Error error)
        {
            AddItem(error);
        }

        protected virtual void RemoveError(Error error)
        {
            RemoveItem(error);
        }

        private static ExtendedListBoxItem GetControl(ErrorBase item, ToolTip tt)
        {
            return new ErrorListBoxItem(item, tt);
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed & disposing)
            {
                // The tracker and static event are released before base Dispose, which removes the
                // scope collection and clears the list.
                DetachProjectState();
                UnregisterEvents();
            }

            base.Dispose(disposing);
        }
    }
}
