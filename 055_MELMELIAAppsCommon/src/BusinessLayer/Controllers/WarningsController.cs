/*
 * Filters the warnings raised by the project tracker before passing them on to listeners, and
 * keeps the hidden-warning list in step with the developer project. Tracker additions go through
 * ShouldAddWarning. That drops warnings with a blocked ID, warnings whose unique identifier is
 * stored as hidden, suppressed warnings and the deprecated-preamble warning. Hiding writes
 * identifiers into the project's HiddenWarnings store and the Warning objects into an in-memory
 * set: the stored identifiers stay with the project, while the set holds what is hidden in this
 * session. CheckTermination is stored in the project and pushed into the preamble chain, which is
 * resolved again on every change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
    [Lifetime(Lifetimes.ProjectStateScope, TargetLifetimeScope.RootScope)]
    public class WarningsController : IWarningsController
    {
        public event EventHandler<Warning> WarningAdded;
        public event EventHandler<Warning> WarningRemoved;
        public event EventHandler<WarningsHiddenEventArgs> WarningsHidden;
        public event EventHandler<WarningsHiddenEventArgs> WarningsUnhidden;
        public event EventHandler CheckTerminationChanged;

        public IEnumerable<Warning> HiddenWarnings => m_hiddenWarnings;

        private readonly IProjectState m_projState;
        private readonly MelmeliaProject m_xjd;
        private readonly ProjectTracker m_projectTracker;

        /// <summary>
        /// Warning objects hidden in this session; the project store holds only their unique
        /// identifiers.
        /// </summary>
        private readonly HashSet<Warning> m_hiddenWarnings = new HashSet<Warning>();
        /// <summary>
        /// Warning IDs added by subclasses through AddToBlockedList; ShouldAddWarning rejects any
        /// warning whose Id is in this list.
        /// </summary>
        private readonly List<WarningId> m_blockList = new List<WarningId>();
        public IEnumerable<WarningId> BlockedList => m_blockList.AsReadOnly();

        public bool CheckTermination
        {
            get => m_xjd.Warnings.CheckTermination;
            set
            {
                // Only a real change updates the chain, resolves it and raises the event; setting
                // the same value does nothing.
                if (m_xjd.Warnings.CheckTermination != value)
                {
                    m_xjd.Warnings.CheckTermination = value;

                    m_projState.Preamble.Chain.IncludeTerminationCheck = value;
                    // Resolve runs after IncludeTerminationCheck is set, so the chain reflects the
                    // new setting.
                    m_projState.Preamble.Chain.Resolve();

                    CheckTerminationChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public WarningsController(IProjectState state)
        {
            m_projState = state;
            m_xjd = state.DeveloperProject;
            m_projectTracker = state.Preamble.ProjectTracker;
            m_projectTracker.WarningAdded += ProjectTracker_WarningAdded;
            m_projectTracker.WarningRemoved += ProjectTracker_WarningRemoved;
        }

        /// <summary>
        /// Lazy: the filter runs only while the result is enumerated. As a side effect, every
        /// stored-hidden warning it meets is added to m_hiddenWarnings.
        /// </summary>
        public IEnumerable<Warning> GetWarningsToAdd()
        {
            foreach (Warning w in m_projectTracker.Warnings)
            {
                if (ShouldAddWarning(w))
                {
                    yield return w;
                }
            }
        }

        /// <summary>
        /// Replays the tracker's current warnings through the same handler as live additions,
        /// raising WarningAdded for each one that passes the filter.
        /// </summary>
        public void AddExistingWarnings()
        {
            foreach (Warning w in m_projectTracker.Warnings)
            {
                ProjectTracker_WarningAdded(this, w);
            }
        }

        public void HideWarnings(IEnumerable<Warning> warnings)
        {
            HideWarnings(warnings, true);
        }

        /// <summary>
        /// Identifiers go to the project store and objects to the session set, then one
        /// WarningsHidden event covers the whole batch. The warnings sequence is enumerated three
        /// times, so a lazy source is evaluated three times.
        /// </summary>
        public virtual void HideWarnings(IEnumerable<Warning> warnings, bool userInitiated)
        {
            m_xjd.Warnings.HiddenWarnings.AddRange(warnings.Select(w => w.GetUniqueIdentifier()));
            m_hiddenWarnings.AddRange(warnings);
            WarningsHidden?.Invoke(this, new WarningsHiddenEventArgs(warnings));
        }

        /// <summary>
        /// A warning is announced again through WarningAdded only if the tracker still holds it,
        /// and this does not go through ShouldAddWarning. No WarningsUnhidden event is raised here;
        /// that comes from OnWarningsUnhidden.
        /// </summary>
        public virtual void UnHideWarnings(IEnumerable<Warning> warnings)
        {
            foreach (Warning w in warnings)
            {
                m_xjd.Warnings.HiddenWarnings.Remove(w.GetUniqueIdentifier());
                m_hiddenWarnings.Remove(w);

                if (m_projectTracker.Warnings.Contains(w))
                {
                    WarningAdded?.Invoke(this, w);
                }
            }
        }

        public void OnWarningsUnhidden(IEnumerable<Warning> warnings)
        {
            WarningsUnhidden?.Invoke(this, new WarningsHiddenEventArgs(warnings));
        }

        /// <summary>
        /// A null state clears only the session set; identifiers stored in the project stay.
        /// Otherwise, displayed warnings whose identifiers are stored as hidden are hidden again
        /// with userInitiated false. When none match, no event is raised.
        /// </summary>
        public void SetupHiddenWarnings(IProjectState state, IEnumerable<Warning> displayedWarnings)
        {
            if (state == null)
            {
                m_hiddenWarnings.Clear();
                return;
            }

            var hidden = displayedWarnings.Where(w => m_xjd.Warnings.HiddenWarnings.Contains(w.GetUniqueIdentifier())).ToList();
            if (hidden.Count != 0)
            {
                HideWarnings(hidden, false);
            }
        }

        protected void AddToBlockedList(WarningId code)
        {
            m_blockList.Add(code);
        }

        private bool ShouldAddWarning(Warning warning)
        {
            if (m_blockList.Any(w => w == warning.Id))
            {
                // explicitly blocked, so no listeners should see it
                return false;
            }

            // The warning is stored as hidden: it is recorded in the session set so HiddenWarnings
            // lists it, but it is not passed on.
            if (m_xjd.Warnings.HiddenWarnings.Contains(warning.GetUniqueIdentifier()))
            {
                m_hiddenWarnings.Add(warning);
                return false;
            }

            // Project tracker generates suppressible warnings for deprecated preamble
            // For now, UI will have its own check for this warning type
            if (!warning.Suppress && warning.Id != WarningId.PreambleDeprecated)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removals skip only the deprecated-preamble warning, so blocked, hidden or suppressed
        /// warnings still raise WarningRemoved.
        /// </summary>
        private void ProjectTracker_WarningRemoved(object sender, Warning warning)
        {
            if (warning.Id != WarningId.PreambleDeprecated)
            {
                WarningRemoved?.Invoke(this, warning);
            }
        }

        private void ProjectTracker_WarningAdded(object sender, Warning warning)
        {
            if (ShouldAddWarning(warning))
            {
                WarningAdded?.Invoke(this, warning);
            }
        }
    }
}
