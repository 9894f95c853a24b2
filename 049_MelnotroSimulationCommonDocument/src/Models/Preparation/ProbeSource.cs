/*
 * Wraps a netlist probe item and reads or writes its name, value, colour, id and kind. Lookups try
 * data-model parameters first and fall back to the schematic IProbe, which is resolved on demand
 * and cached. Used turns the probe's part in simulation on or off through an ExcludeFromSimulation
 * parameter on the schematic probe, and dims or undims it to match. Colour and id read differently
 * depending on whether the owning document is loaded. Edits redraw the schematic and mark it
 * modified.
 */
using Rt_UnifiedDataModel;
using SCHInterfaces;
using Rt_Schematic;
using RT_Workspace;

namespace Melnotro.Simulation.Common.DocumentViews.Models.Preparation
{
    public class ProbeSource
    {
        public ProbeSource(INetItem probe)
        {
            this.probe = probe;
        }

        private INetItem probe;

        /// <summary>
        /// Cached schematic probe; a null result is not cached, so the next access tries again.
        /// </summary>
        private IProbe schProbe;

        /// <summary>
        /// Returned for Color when the owning document is unloaded or the schematic probe cannot be
        /// found.
        /// </summary>
        private const uint DefaultColor = 8421504u;

        public IProbe Probe
        {
            get {
                return schProbe ?? (schProbe = GetSchProbe());
            }
        }

        /// <summary>
        /// Walks owner document, project and data model to reach the server, loading the document
        /// if needed so its schematic handle can be resolved; any missing link yields null. Reading
        /// Probe can therefore load the document as a side effect.
        /// </summary>
        private IProbe GetSchProbe()
        {
            var server = probe?.DM_OwnerDocument()?.DM_Project()?.DM_DataModel();
            if (server == null)
            {
                return null;
            }

            var document = probe?.DM_OwnerDocument();
            if (document != null && !document.DM_DocumentIsLoaded())
            {
                document.DM_LoadDocument();
            }
            // The data model maps the probe's schematic handle to an object, which is returned
            // only if it is an IProbe.
            server.SupportsInterface(probe?.DM_SchHandle(), out object schObject);
            if (schObject is IProbe)
            {
                return (IProbe)schObject;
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

        public string CustomName
        {
            get {
                // A ProbeCustomName parameter on the netlist item wins over the schematic
                // custom-name label.
                var parameter = probe?.DM_GetParameterByName("ProbeCustomName");
                if (parameter != null)
                {
                    return parameter.DM_Value();
                }

                return Probe?.GetState_ProbeCustomName()?.GetState_Text();
            }
        }

        public string GeneratedName
        {
            get {
                var parameter = probe?.DM_GetParameterByName("ProbeName");
                if (parameter != null)
                {
                    return parameter.DM_Value();
                }

                return Probe?.GetState_ProbeName()?.GetState_Text();
            }
        }

        public string Name
        {
            get {
                // An empty or null custom name falls back to the generated ProbeName.
                if (string.IsNullOrEmpty(CustomName))
                {
                    return GeneratedName;
                }

                return CustomName;
            }
        }

        public string Value
        {
            get {
                var parameter = probe?.DM_GetParameterByName("ProbeValueDisplay");
                if (parameter != null)
                {
                    return parameter.DM_Value();
                }

                return Probe?.GetState_ValueDisplay()?.GetState_Text();
            }
            // Writes to only one place: the netlist parameter when it exists, otherwise the
            // schematic value-display text.
            set {
                var parameter = probe?.DM_GetParameterByName("ProbeValueDisplay");
                if (parameter != null)
                {
                    parameter.DM_SetValue(value);
                    return;
                }

                Probe?.GetState_ValueDisplay()?.SetState_Text(value);
            }
        }

        public uint Color
        {
            get {
                // Checked before touching Probe so that reading the colour does not load an
                // unloaded document.
                if (!DocumentIsLoaded())
                {
                    return DefaultColor;
                }

                return Probe?.GetState_Color() ?? DefaultColor;
            }
            // Colours the probe and both of its name labels, then redraws and marks the document
            // modified; unlike the getter, this resolves Probe and so may load the document.
            set {
                Probe?.SetState_Color(value);
                Probe?.GetState_ProbeName()?.SetState_Color(value);
                Probe?.GetState_ProbeCustomName()?.SetState_Color(value);
                UpdateDocument();
            }
        }

        public string Id
        {
            get {
                var idParameterName = "VD_ID";
                // While the document is unloaded the id comes from the netlist parameter; once
                // loaded it comes from the schematic parameter.
                if (!DocumentIsLoaded())
                {
                    return probe?.DM_GetParameterByName(idParameterName)?.DM_Value();
                }

                return Probe?.GetState_ParameterByName(idParameterName)?.GetState_Text();
            }
        }

        public bool IsVdPosProbe
        {
            get {
                return IsProbeOfKind("VD+");
            }
        }

        public bool IsVdNegProbe
        {
            get {
                return IsProbeOfKind("VD-");
            }
        }

        /// <summary>
        /// Compares the SimulationProbe parameter case-insensitively with kind; the netlist
        /// parameter takes precedence over the schematic one.
        /// </summary>
        private bool IsProbeOfKind(string kind)
        {
            var parameter = probe?.DM_GetParameterByName("SimulationProbe");
            if (parameter != null)
            {
                return string.Equals(parameter.DM_Value(), kind, System.StringComparison.OrdinalIgnoreCase);
            }

            return string.Equals(Probe?.GetState_ParameterByName("SimulationProbe")?.GetState_Text(), kind,
                System.StringComparison.OrdinalIgnoreCase);
        }

        private bool GetUsed()
        {
            return !IsExcludedFromSimulation();
        }

        /// <summary>
        /// Acts only when the state actually changes. Including removes the exclude parameter and
        /// calls SetState_Dimmed(!true), that is false; excluding adds it and calls
        /// SetState_Dimmed(!false), that is true.
        /// </summary>
        private void SetUsed(bool value)
        {
            if (value && !Used)
            {
                IncludeToSimulation();
                const bool elementIsDimmed = true;
                Probe?.SetState_Dimmed(!elementIsDimmed);
                UpdateDocument();
            }
            else if (!value && Used)
            {
                ExcludeFromSimulation();
                const bool elementIsNotDimmed = false;
                Probe?.SetState_Dimmed(!elementIsNotDimmed);
                UpdateDocument();
            }
        }

        private void UpdateDocument()
        {
            Probe?.GetDocument()?.GraphicallyInvalidate();
            Probe?.GetDocument()?.ServerDocumentBasic()?.SetModified(true);
        }

        private void IncludeToSimulation()
        {
            RemoveExcludeParameter();
        }

        private void ExcludeFromSimulation()
        {
            AddExcludeParameter();
        }

        private IParameter GetExcludeDmParameter()
        {
            return probe?.DM_GetParameterByName("ExcludeFromSimulation");
        }

        private ISchParameter GetExcludeParameter()
        {
            return Probe?.GetState_ParameterByName("ExcludeFromSimulation");
        }

        /// <summary>
        /// The flag is a string parameter set to "True" and made read-only for both the parameter
        /// and its text.
        /// </summary>
        private void AddExcludeParameter()
        {
            var parameter = Probe?.AddParameter(TParameterType.eParameter_String, "ExcludeFromSimulation", "True");
            parameter?.SetState_ReadOnlyState(TParameter_ReadOnlyState.eReadOnlyState_ParameterAndText);
        }

        private void RemoveExcludeParameter()
        {
            Probe?.RemoveParameter(GetExcludeParameter());
        }

        /// <summary>
        /// Only the presence of the parameter matters; its value is never read.
        /// </summary>
        private bool IsExcludedFromSimulation()
        {
            if (!DocumentIsLoaded())
            {
                return GetExcludeDmParameter() != null;
            }

            return GetExcludeParameter() != null;
        }

        private bool DocumentIsLoaded()
        {
            // False when the probe, owner document or any link in the chain is null.
            return probe?.DM_OwnerDocument()?.DM_DocumentIsLoaded() == true;
        }
    }
}
