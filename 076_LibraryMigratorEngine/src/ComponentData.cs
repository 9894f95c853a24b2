/*
 * Wraps one library component's data handle and lazily copies its parameters into a dictionary and
 * its models into a list. LoadParameters must run before LoadModels for simulation details to be
 * filled, because those are read back out of the loaded parameters; in the other order they come
 * out as empty strings. Each load runs at most once per instance, guarded by a flag, and both
 * throw when no component handle was given. The Has…Model flags and GetDefaultPcbModelName reflect
 * only what LoadModels has added.
 */
using LibraryMigrator.Contracts;
using RT_Library;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LibraryMigrator.Engine
{
    public class ComponentData
    {
        private readonly RT_IntegratedLibrary.ILibraryData libraryData;
        private readonly RT_IntegratedLibrary.ISubLibraryData subLibraryData;
        private readonly RT_IntegratedLibrary.ILibraryComponentData libraryComponentData;

        /// <summary>
        /// Each flag is set once its load has finished, so a repeat call returns at once.
        /// </summary>
        private bool isParametersLoaded;
        private bool isModelsLoaded;
        /// <summary>
        /// Decides in LoadParameters which parameters are kept and whether Name and Description
        /// defaults are added.
        /// </summary>
        private TLibraryKind libraryKind;

        /// <summary>
        /// These three flags stay false until LoadModels adds a model of the matching type.
        /// </summary>
        public bool HasSchModel { get; private set; }

        public bool HasPcbModel { get; private set; }

        public bool HasSimModel { get; private set; }

        public ComponentData(RT_IntegratedLibrary.ILibraryComponentData libraryComponentData, TLibraryKind libraryKind, RT_IntegratedLibrary.ILibraryData libraryData, RT_IntegratedLibrary.ISubLibraryData subLibraryData)
        {
            this.libraryComponentData = libraryComponentData;
            this.libraryKind = libraryKind;
            this.libraryData = libraryData;
            this.subLibraryData = subLibraryData;

            Models = new List<ComponentModel>();
            // Keys ignore letter case, so "name" and "Name" count as one parameter.
            Parameters = new Dictionary<string, Parameter>(StringComparer.OrdinalIgnoreCase);

            // LoadParameters never copies the source Designator parameter, so any value here comes
            // only through the setter.
            Designator = string.Empty;

            HasSchModel = false;
            HasPcbModel = false;
            HasSimModel = false;
        }

        public string Name
        {
            // Null when no component handle was given.
            get { return libraryComponentData?.Name(); }
        }

        public string SymbolName
        {
            get { return libraryComponentData?.SymbolName(); }
        }

        public string SymbolPath
        {
            get { return libraryComponentData?.SymbolPath(); }
        }

        public string SimulationParameters
        {
            get
            {
                // Joins the names, not the values, of loaded parameters that
                // Utils.IsSimulationParameter accepts; two matches A and B give "A, B", and it is
                // empty before LoadParameters.
                return string.Join(", ", Parameters.Values.Select(i => i.Name).Where(i => Utils.IsSimulationParameter(i)).ToArray());
            }
        }

        public List<ComponentModel> Models { get; }

        public Dictionary<string, Parameter> Parameters { get; }

        public string Designator { get; set; }

        public void LoadModels()
        {
            if (isModelsLoaded)
                return;

            if (libraryComponentData == null)
                throw new Exception("Cannot load models as libraryComponentData hasn't been provided.");

            // Loads the source component on demand before its models are enumerated.
            if (!libraryComponentData.IsLoaded())
                libraryComponentData.Load();

            for (int j = 0; j < libraryComponentData.ModelCount(); j++)
            {
                var model = libraryComponentData.GetModel(j);
                // Models with no name, or with a kind other than SCHLIB, PCBLIB or SIM, are
                // skipped, which also keeps ConvertModelKindToModelType from throwing.
                if (!string.IsNullOrEmpty(model.Name()) && IsSupportedModelKind(model.Kind()))
                {
                    var modelItem = new ComponentModel
                    {
                        Name = model.Name(),
                        Type = ConvertModelKindToModelType(model.Kind()),
                        Location = model.Location(),
                        LocationType = model.LocationType(),
                        FilePath = model.FilePath(),
                        DisplayFilePath = model.DisplayFilePath(),
                        IsVFSFile = model.IsVFSFile(),
                        IsDefault = model.IsDefault()
                    };

                    // Simulation details are built only when a sub-library handle exists. For
                    // library kinds other than EcadLibrary, LoadParameters keeps only Name and
                    // Description, so every lookup below returns an empty string.
                    if (modelItem.Type == ModelType.Simulation && subLibraryData != null)
                    {
                        var simModel = new SimulationModelData();

                        simModel.Kind = FindParameterValue("Simulation Kind");
                        simModel.SubKind = FindParameterValue("Simulation SubKind");
                        simModel.SpicePrefix = FindParameterValue("Simulation SpicePrefix");
                        simModel.ExcludedParts = FindParameterValue("Simulation ExcludedParts");
                        simModel.Netlist = FindParameterValue("Simulation Netlist");
                        simModel.PortMap = FindParameterValue("Simulation PortMap");
                        simModel.Description = FindParameterValue("Simulation Description");
                        simModel.FilePath = modelItem.FilePath;

                        simModel.Parameters.AddRange(ParseSimModelParameters(FindParameterValue("Simulation Parameters")));

                        modelItem.ExtendedData = simModel;
                    }

                    switch(modelItem.Type)
                    {
                        case ModelType.Symbol:
                            HasSchModel = true;
                            break;
                        case ModelType.Footprint:
                            HasPcbModel = true;
                            break;
                        case ModelType.Simulation:
                            HasSimModel = true;
                            break;
                    }

                    Models.Add(modelItem);
                }
            }

            // Set after the loop, so a repeat call cannot add the same models a second time.
            isModelsLoaded = true;
        }

        public void LoadParameters()
        {
            if (isParametersLoaded)
                return;

            if (libraryComponentData == null)
                throw new Exception("Cannot load parameters as libraryComponentData hasn't been provided.");

            bool nameParamExists = false;
            bool descriptionParamExists = false;

            for (int i = 0; i < libraryComponentData.ParamCount(); i++)
            {
                var parameter = libraryComponentData.GetParameter(i);

                // The source Designator parameter is never copied into Parameters.
                if (Utils.IsSameText(parameter.Name(), "Designator"))
                    continue;

                // Presence is recorded before the kind filter below, so the defaults added later
                // work for every library kind.
                var isNameParam = Utils.IsSameText(parameter.Name(), "Name");
                if (isNameParam)
                    nameParamExists = true;

                var isDescriptionParam = Utils.IsSameText(parameter.Name(), "Description");
                if (isDescriptionParam)
                    descriptionParamExists = true;

                // Outside EcadLibrary, only Name and Description are copied and all other
                // parameters are dropped.
                if (libraryKind != TLibraryKind.EcadLibrary && !isNameParam && !isDescriptionParam)
                    continue;

                AddParameter(parameter.Name(), parameter.Value(), parameter.IsVisible());
            }

            //Jalnotec auto-generates a Name and Description parameters for components
            if (libraryKind == TLibraryKind.JalnotecLibrary)
            {
                // A missing Name falls back to the component's own name and a missing Description
                // to an empty string, both hidden.
                if (!nameParamExists)
                    AddParameter("Name", Name, false);

                if (!descriptionParamExists)
                    AddParameter("Description", string.Empty, false);
            }

            isParametersLoaded = true;
        }

        public string GetDefaultPcbModelName()
        {
            // Needs LoadModels first. Returns empty when no footprint is flagged as default, and
            // the first match when several are.
            var pcbModel = Models.FirstOrDefault(i => i.IsDefault && i.Type == ModelType.Footprint);
            if (pcbModel == null)
                return string.Empty;

            return pcbModel.Name;
        }

        public void AddParameter(string name, string value, bool isVisible)
        {
            // The first value wins, and a later parameter with the same name is ignored.
            if (Parameters.ContainsKey(name))
                return;

            var parameter = new Parameter()
            {
                Name = name,
                Value = value,
                IsVisible = isVisible
            };

            Parameters.Add(name, parameter);
        }

        private string FindParameterValue(string name)
        {
            // A missing parameter, or one with a null value, yields an empty string rather than
            // null.
            var parameter = Parameters.ContainsKey(name) ? Parameters[name] : null;
            return parameter?.Value ?? string.Empty;
        }

        /// <summary>
        /// Turns the stored text into key/value pairs: "[]" becomes the pair separator and "{}" the
        /// key/value separator, then a leading '!' is cut from each key. For example,
        /// "!R{}1k[]C{}10n" gives (R, 1k) and (C, 10n). Pieces with no separator are dropped, and
        /// "A{}B{}C" keeps only A and B. Raw '|' and '=' characters already in the text split the
        /// same way.
        /// </summary>
        private List<KeyValuePair<string, string>> ParseSimModelParameters(string parameters)
        {
            var items = new List<KeyValuePair<string, string>>();

            if (!string.IsNullOrEmpty(parameters))
            {
                var pars = parameters.Replace("[]", "|").Replace("{}", "=").Split('|');
                foreach (var par in pars)
                {
                    if (!string.IsNullOrEmpty(par))
                    {
                        string[] keyValue = par.Split('=');
                        if (keyValue.Count() >= 2)
                        {
                            var key = keyValue[0];
                            if (!string.IsNullOrEmpty(key) && key.IndexOf('!') == 0)
                                key = key.Substring(1, key.Length - 1);

                            var item = new KeyValuePair<string, string>(key, keyValue[1]);
                            items.Add(item);
                        }
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// Kind names are compared with Utils.IsSameText, and this list must match the cases in
        /// ConvertModelKindToModelType.
        /// </summary>
        private bool IsSupportedModelKind(string value)
        {
            return Utils.IsSameText(value, "SCHLIB") ||
                Utils.IsSameText(value, "PCBLIB") ||
                Utils.IsSameText(value, "SIM");
        }

        private ModelType ConvertModelKindToModelType(string value)
        {
            if (Utils.IsSameText(value, "SCHLIB"))
                return ModelType.Symbol;

            if (Utils.IsSameText(value, "PCBLIB"))
                return ModelType.Footprint;

            if (Utils.IsSameText(value, "SIM"))
                return ModelType.Simulation;

            // Reached only for kinds that IsSupportedModelKind rejects, and LoadModels filters
            // those out first.
            throw new Exception($"Unsupported model kind '{value}'");
        }
    }
}
