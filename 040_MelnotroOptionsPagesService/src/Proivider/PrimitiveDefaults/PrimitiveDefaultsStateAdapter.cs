/*
 * Keeps a table, keyed by primitive name, of getter and setter pairs that tie a view-model
 * property to server-side state. The constructor fills the table from the subclass's descriptions.
 * SetInitialState copies each getter's value into the view model, and ApplyChanges passes the view
 * model's value to each setter, both only for the primitive named by the view model's Title. The
 * server module is looked up by name on first access.
 */
using System;
using System.Collections.Generic;
using Melnotro.Designer.InteractiveProperties.Contracts;
using RT_ClientServerInterface;

namespace Melnotro.OptionsPages.Service.Proivider.PrimitiveDefaults
{
    public abstract class PrimitiveDefaultsStateAdapter<TServer> : IPrimitiveDefaultsStateAdapter where TServer : class
    {
        private readonly string serverName;

        public class PrimitiveDefaultsStateDescription
        {
            public string PrimitiveName { get; set; }

            public string PropertyName { get; set; }

            public Func<object> GetInitialStateFunc { get; set; }

            public Action<object> ApplyChangesFunc { get; set; }

            public PrimitiveDefaultsStateDescription(string primitiveName, string propertyName, Func<object> getState, Action<object> setState)
            {
                PrimitiveName = primitiveName;
                PropertyName = propertyName;
                GetInitialStateFunc = getState;
                ApplyChangesFunc = setState;
            }
        }

        private TServer serverModule;

        private Dictionary<string, IList<PrimitiveDefaultsStateDescription>> stateDescriptions =
            new Dictionary<string, IList<PrimitiveDefaultsStateDescription>>();

        /// <summary>
        /// A failed lookup, or a module that is not a TServer, gives null; null is not cached, so
        /// the lookup repeats on the next access.
        /// </summary>
        protected TServer ServerModule =>
            serverModule ?? (serverModule = DXP.GlobalVars.Client.GetServerModuleByName(serverName) as TServer);

        public PrimitiveDefaultsStateAdapter(string serverName)
        {
            this.serverName = serverName;
            // GetStateDescriptions is virtual and called here, so overrides run before the derived
            // constructor body; serverName is already set by then.
            foreach (var description in GetStateDescriptions())
            {
                // Descriptions with the same primitive name share one list, kept in yield order.
                if (!stateDescriptions.ContainsKey(description.PrimitiveName))
                    stateDescriptions[description.PrimitiveName] = new List<PrimitiveDefaultsStateDescription>();
                stateDescriptions[description.PrimitiveName].Add(description);
            }
        }

        protected virtual IEnumerable<PrimitiveDefaultsStateDescription> GetStateDescriptions()
        {
            yield break;
        }

        private void ForEachState(IViewModel viewModel,
            Action<IViewModel, PrimitiveDefaultsStateDescription> action)
        {
            var primitiveName = viewModel.Title;
            // Titles with no descriptions are skipped; a null Title makes ContainsKey throw
            // ArgumentNullException.
            if(!stateDescriptions.ContainsKey(primitiveName))
                return;
            foreach (var description in stateDescriptions[primitiveName])
            {
                action(viewModel, description);
            }
        }

        public virtual void SetInitialState(IViewModel viewModel)
        {
            ForEachState(viewModel,
                (vm, state) => { vm.SetPropertyValue(state.PropertyName, state.GetInitialStateFunc()); });
        }

        public virtual void ApplyChanges(IViewModel viewModel)
        {
            ForEachState(viewModel, (vm, state) => { state.ApplyChangesFunc(vm.GetPropertyValue(state.PropertyName)); });
        }
    }
}
