/*
 * Wraps a netlist component used as a simulation source and reads its designator, kind and comment
 * from the data model. The schematic component is resolved on demand and cached. Used turns the
 * component's part in simulation on or off with an ExcludeFromSimulation parameter on its current
 * "SIM" implementation, dims or undims it to match, then redraws and marks the document modified.
 */
using RT_Workspace;
using Rt_UnifiedDataModel;
using SCHInterfaces;
using Rt_Schematic;

namespace Melnotro.Simulation.Common.DocumentViews.Models.Preparation
{
    public class SimulationSource
    {
        public SimulationSource(IComponent component)
        {
            this.component = component;
        }

        private IComponent component;

        /// <summary>
        /// Cached schematic component; a null lookup is not cached and is retried on the next
        /// access.
        /// </summary>
        private ISchComponent schComponent;

        public ISchComponent SchComponent
        {
            get {
                return schComponent ?? (schComponent = GetSchComponent());
            }
        }

        /// <summary>
        /// Null when the schematic component is not an ISch_Voltage.
        /// </summary>
        public ISch_Voltage SchVoltage
        {
            get {
                return SchComponent as ISch_Voltage;
            }
        }

        /// <summary>
        /// Resolves the schematic object in the same way as ProbeSource: it loads the owner
        /// document if needed, maps the handle through the data model, and keeps the object only if
        /// it is an ISchComponent.
        /// </summary>
        private ISchComponent GetSchComponent()
        {
            var server = this.component?.DM_OwnerDocument()?.DM_Project()?.DM_DataModel();
            if (server == null)
            {
                return null;
            }

            var document = this.component?.DM_OwnerDocument();
            if (document != null && !document.DM_DocumentIsLoaded())
            {
                this.component?.DM_OwnerDocument()?.DM_LoadDocument();
            }
            server.SupportsInterface(this.component?.DM_SchHandle(), out object schObject);
            if (schObject is ISchComponent)
            {
                return (ISchComponent)schObject;
            }
            return null;
        }

        public bool Used
        {
            get {
                return GetUsed();
            }
            set {
                SetUsed(value);
            }
        }

        public string Name
        {
            get {
                // With a component present, the data-model designator is used and the schematic
                // path is skipped.
                if (component != null)
                {
                    return component?.DM_FullPhysicalDesignator();
                }

                return SchComponent?.GetState_Designator()?.GetState_Text();
            }
        }

        public string Kind
        {
            get {
                if (component != null)
                {
                    // Kind is the SubKind parameter of the component's current SIM implementation.
                    return GetSimulationDmImplementation()?.DM_GetParameterByName("SubKind")?.DM_Value();
                }

                return SchVoltage?.GetState_SignalType();
            }
        }

        public string Value
        {
            get {
                if (component != null)
                {
                    return component?.DM_Comment();
                }

                return SchComponent?.GetState_Comment()?.GetState_Text();
            }
        }

        private bool GetUsed()
        {
            return !IsExcludedFromSimulation();
        }

        /// <summary>
        /// Acts only on a real change: including removes the parameter and undims the component,
        /// excluding adds it and dims the component.
        /// </summary>
        private void SetUsed(bool value)
        {
            if (value && !Used)
            {
                IncludeToSimulation();
                const bool elementIsDimmed = true;
                SchComponent?.SetState_Dimmed(!elementIsDimmed);
                UpdateDocument();
            }
            else if (!value && Used)
            {
                ExcludeFromSimulation();
                const bool elementIsNotDimmed = false;
                SchComponent?.SetState_Dimmed(!elementIsNotDimmed);
                UpdateDocument();
            }
        }

        private void UpdateDocument()
        {
            SchComponent?.GetDocument()?.GraphicallyInvalidate();
            SchComponent?.GetDocument()?.ServerDocumentBasic()?.SetModified(true);
        }

        private void IncludeToSimulation()
        {
            RemoveExcludeParameter();
        }

        private void ExcludeFromSimulation()
        {
            AddExcludeParameter();
        }

        /// <summary>
        /// Unlike on probes, the flag goes on the SIM implementation rather than the component, and
        /// is not made read-only.
        /// </summary>
        private void AddExcludeParameter()
        {
            GetSimulationImplementation()?.AddParameter(TParameterType.eParameter_String, "ExcludeFromSimulation", "True");
        }

        private void RemoveExcludeParameter()
        {
            // The parameter is looked up and removed on the same current SIM implementation.
            var implementation = GetSimulationImplementation();
            implementation?.RemoveParameter(GetExcludeParameter(implementation));
        }

        private IComponentImplementation GetSimulationDmImplementation()
        {
            return component?.DM_CurrentImplementation("SIM");
        }

        private IImplementation GetSimulationImplementation()
        {
            return SchComponent?.GetState_ImplementationCurrentByModelType("SIM");
        }

        private IParameter GetExcludeDmParameter(IComponentImplementation implementation)
        {
            return implementation?.DM_GetParameterByName("ExcludeFromSimulation");
        }

        private ISchParameter GetExcludeParameter(IImplementation implementation)
        {
            return implementation?.GetState_ParameterByName("ExcludeFromSimulation");
        }

        private bool IsExcludedFromSimulation()
        {
            // The data-model path is taken only when the owner document explicitly reports that it
            // is not loaded; a null component or owner document gives null, which is not false, so
            // the schematic path is used.
            if (component?.DM_OwnerDocument()?.DM_DocumentIsLoaded() == false)
            {
                var implementation = GetSimulationDmImplementation();
                return GetExcludeDmParameter(implementation) != null;
            }
            {
                var implementation = GetSimulationImplementation();
                return GetExcludeParameter(implementation) != null;
            }
        }
    }
}
