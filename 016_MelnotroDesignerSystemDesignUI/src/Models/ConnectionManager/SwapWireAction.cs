/*
 * Undoable connection-manager action that moves a net entry to a different pin and net and marks
 * its conflict as resolved by a wire swap. ExecuteAction records the target's current names before
 * overwriting them, and RollbackAction restores those names and reopens the conflict. An optional
 * callback runs after each direction.
 */
namespace Melnotro.Designer.SystemDesign.UI.Models.ConnectionManager
{
    using System;

    using Melnotro.Designer.SystemDesign.UI.Models.ConnectionManager;

    public class SwapWireAction : IAtomicAction, IUserAction
    {
        /// <summary>
        /// Optional; invoked after both execute and rollback so that callers can refresh.
        /// </summary>
        private readonly Action callback;

        private readonly string newNetName;

        private readonly string newPinName;

        /// <summary>
        /// Set only by ExecuteAction, so RollbackAction relies on ExecuteAction having run first;
        /// otherwise it assigns nulls.
        /// </summary>
        private string oldNetName;

        private string oldPinName;

        /// <summary>
        /// The destination's pin and net names are copied now. Later changes to destination are not
        /// seen by the action.
        /// </summary>
        public SwapWireAction(ConnectionAddressModel source, ModuleNetModel target, ModuleNetModel destination, Action callback = null)
        {
            this.Source = source;
            this.Target = target;
            this.callback = callback;
            this.newNetName = destination.NetName;
            this.newPinName = destination.PinName;
        }

        public ConnectionAddressModel Source { get; }

        public ModuleNetModel Target { get; }

        /// <summary>
        /// Uses == against the source given at construction.
        /// </summary>
        public bool CanApply(ConnectionAddressModel source)
        {
            return this.Source == source;
        }

        /// <summary>
        /// Marks the conflict first, then rewrites the names.
        /// </summary>
        public void ExecuteAction()
        {
            this.Target.Conflict.ResolveType = ResolveType.SwapWire;
            this.Target.Conflict.IsChanged = true;
            this.Target.Conflict.IsResolved = true;

            // Captured just before overwriting, so a rollback returns to the values the target had
            // at execution time.
            this.oldNetName = this.Target.NetName;
            this.oldPinName = this.Target.PinName;

            this.Target.PinName = this.newPinName;
            // Only the NetName assignment is wrapped in Initializing; PinName is set outside it,
            // in both directions.
            this.Target.Initializing = true;
            this.Target.NetName = this.newNetName;
            this.Target.Initializing = false;
            this.callback?.Invoke();
        }

        /// <summary>
        /// Mirrors ExecuteAction: clears the resolve type, marks the conflict as changed and
        /// unresolved, then restores both names.
        /// </summary>
        public void RollbackAction()
        {
            this.Target.Conflict.ResolveType = null;
            this.Target.Conflict.IsChanged = true;
            this.Target.Conflict.IsResolved = false;

            this.Target.PinName = this.oldPinName;
            this.Target.Initializing = true;
            this.Target.NetName = this.oldNetName;
            this.Target.Initializing = false;
            this.callback?.Invoke();
        }
    }
}
