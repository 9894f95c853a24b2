/*
 * Builds the rows that map imported library parameters onto server parameters, and guesses a
 * component category and server component type for the import. TryDetectComponentCategory takes a
 * majority vote over per-component recognition. TryDetectComponentTypeName resolves a server type
 * from a category, or from keywords in a library name. For mapping, a caller gathers library
 * definitions from raw parameter names and, optionally, template definitions from a template
 * loaded by revision GUID. It then passes both to CreateParameterMappingList, which pairs them by
 * name and type rules. The server data provider, the two recognizer services and two fixed
 * preference lists of field names are shared by these paths.
 */
namespace ComponentSync.Server.Mapping
{
    #region References

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Melnotro.SupplyChain.Views.Detectors;
    using LibraryMigrator.Contracts;
    using LibraryMigrator.Engine;
    using LibraryMigrator.Engine.CategoryRecognizer;
    using LibraryMigrator.Engine.Helpers;
    using LibraryMigrator.Engine.Interfaces;
    using Rt_ComponentLibrary;

    #endregion

    #region Public

    /// <summary>
    /// Holds no per-call state: every method works only from its arguments, the injected services
    /// and the fixed field-name lists.
    /// </summary>
    public class ComponentMappingAssistant
    {
        #region Constructors

        /// <summary>
        /// The recognizer registry and value convertor are required and rejected when null. The
        /// server data provider is stored as given and is used only by template loading and the
        /// component type lookups.
        /// </summary>
        public ComponentMappingAssistant(IServerDataProvider serverDataProvider, CategoryRecognizerRegistry categoryRecognizer, ParameterValueConvertor parameterValueConvertor)
        {
            this.CategoryRecognizer = categoryRecognizer ?? throw new ArgumentNullException("categoryRecognizer");
            this.ParameterValueConvertor = parameterValueConvertor ?? throw new ArgumentNullException("parameterValueConvertor");

            this.serverDataProvider = serverDataProvider;
        }

        #endregion

        #region Properties

        public CategoryRecognizerRegistry CategoryRecognizer { get; }

        public ParameterValueConvertor ParameterValueConvertor { get; }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns the category that the recognizer reports most often across the given components.
        /// For example, results of "Resistors", "Resistors" and "Capacitors" give counts of 2 and
        /// 1, so "Resistors" is returned. With no components the dictionary stays empty, and the
        /// default pair from FirstOrDefault yields a null key, so the method returns null.
        /// </summary>
        public string TryDetectComponentCategory(IEnumerable<ComponentData> componentsData)
        {
            var categories = new Dictionary<string, int>();

            foreach (var componentData in componentsData)
            {
                var category = this.CategoryRecognizer.Recognize(componentData);

                // A category already seen gets its count incremented and written back; a new one
                // starts at 1.
                if (categories.TryGetValue(category, out int count))
                {
                    categories[category] = ++count;
                }
                else
                {
                    categories[category] = 1;
                }
            }

            // Sorts the counted categories by descending count and takes the top entry.
            var maxCategory = categories.OrderByDescending(kvp => kvp.Value).FirstOrDefault();

            return maxCategory.Key;
        }

        #region Service Provider detection

        /// <summary>
        /// Get component type name by component category or, without a category, by library name.
        /// </summary>
        public string TryDetectComponentTypeName(string category, string libraryName)
        {
            var result = string.Empty;

            // A null or empty category switches to recognition from the library name, while the
            // literal "Uncategorized" deliberately yields no type.
            if (!string.IsNullOrEmpty(category))
            {
                if (category.IsSameText("Uncategorized"))
                {
                    result = string.Empty;
                }
                else
                {
                    result = this.TryRecognizeComponentTypeByCategory(category);
                }
            }
            else
            {
                result = this.TryRecognizeComponentTypeByLibraryName(libraryName);
            }

            return result;
        }

        #endregion

        #region Mapping

        /// <summary>
        /// Turns raw library parameter names into server-sourced definitions. Names that belong to
        /// the fixed ID/Name/Comment/Description rows, or that are component type or link
        /// parameters, are dropped. Each remaining name gets a type GUID guessed from its name and
        /// the category, and is marked not required.
        /// </summary>
        public List<ParameterMappingDefinition> GetLibraryParameterMappingDefinitionList(string componentCategory, string[] parameterNames)
        {
            var result = new List<ParameterMappingDefinition>();
            foreach (var parameterName in parameterNames)
            {
                if (this.IsParameterCanBeMapped(parameterName))
                {
                    var parameterMappingDefinition = new ParameterMappingDefinition
                    {
                        Name = parameterName,
                        TypeGuid = this.RecognizeParameterType(componentCategory, parameterName),
                        Source = DataSource.Server,
                        IsRequired = false
                    };

                    result.Add(parameterMappingDefinition);
                }
            }

            return result;
        }

        /// <summary>
        /// Creates an empty template object and tries to fill it from the vault identified by the
        /// server data provider plus the given revision GUID. It returns null when the load reports
        /// failure, so callers must handle a missing template.
        /// </summary>
        public IComponentTemplate GetComponentTemplateByRevisionGuid(string componentTemplateRevisionGuid)
        {
            var library = CommonHelper.GetComponentLibraryManager()
                                      .CreateTemplate();
            if (library.LoadComponentTemplateFromRevisionGUID(this.serverDataProvider.Vault.GetVaultGUID(), componentTemplateRevisionGuid))
            {
                return library;
            }

            return null;
        }

        /// <summary>
        /// Walks the template's parameter collection by index and keeps only entries that are
        /// IComponentTemplateParameter and pass the same mappability filter as library names. Name,
        /// type GUID and required flag come from the template itself, with the source set to
        /// Template.
        /// </summary>
        public List<ParameterMappingDefinition> GetComponentTemplateParameterMappingDefinitionList(IComponentTemplate componentTemplate)
        {
            var result = new List<ParameterMappingDefinition>();
            var componentTemplateParameterList = componentTemplate.GetParameters();
            for (var index = 0; index < componentTemplateParameterList.GetCount(); index++)
            {
                var componentTemplateParameter = componentTemplateParameterList.Get(index);
                if (componentTemplateParameter is IComponentTemplateParameter)
                {
                    if (this.IsParameterCanBeMapped(componentTemplateParameter.GetName()))
                    {
                        var parameterMappingDefinition = new ParameterMappingDefinition
                        {
                            Name = componentTemplateParameter.GetName(),
                            TypeGuid = componentTemplateParameter.GetParamType(),
                            Source = DataSource.Template,
                            IsRequired = componentTemplateParameter.GetIsRequired()
                        };

                        result.Add(parameterMappingDefinition);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Runs the supplier detector and then the manufacturer detector over the same names,
        /// flattening each detector's grouped output. Supplier entries are created with the first
        /// flag true and come first in the list; manufacturer entries follow with that flag false.
        /// The second flag is false for both.
        /// </summary>
        public List<PartChoiceMapping> GetAutoMappedPartChoiceMappingList(string[] parameterNameList)
        {
            var result = new List<PartChoiceMapping>();

            IEnumerable<PartChoiceFieldsDetectorBase.Item> supplyPartNumber =
                new PartChoiceFieldsDetectorSupplier().Do(parameterNameList)
                    .SelectMany(i => i);
            result.AddRange(supplyPartNumber.Select(item => new PartChoiceMapping(true, false, item.Name, item.PartNumber))
                .ToList());

            IEnumerable<PartChoiceFieldsDetectorBase.Item> manufacturerPartNumber =
                new PartChoiceFieldsDetectorManufacturer().Do(parameterNameList)
                    .SelectMany(i => i);
            result.AddRange(manufacturerPartNumber.Select(item => new PartChoiceMapping(false, false, item.Name, item.PartNumber))
                .ToList());

            return result;
        }

        /// <summary>
        /// Produces the ordered mapping rows. First come three fixed rows (ID, Name, Description).
        /// Next comes one row per template parameter when a template list is given. Then every
        /// library parameter that no template parameter claimed gets its own row. Last, a Symbol
        /// Name placeholder is added when nothing maps to a symbol name.
        /// </summary>
        public List<ParameterMapping> CreateParameterMappingList(
            string componentCategory,
            string[] keyParameterNameList,
            string[] libraryParameterNameList,
            List<ParameterMappingDefinition> libraryParameterMappingDefinitionList,
            List<ParameterMappingDefinition> templateParameterMappingDefinitionList,
            List<ComponentData> componentDataList)
        {
            var result = new List<ParameterMapping>();

            // ID is never taken from the library; its source is the marker "<Auto>".
            AddParameterMapping(DataSource.Melnotro, true, "ID", "<Auto>", Utils.GetDefaultParameterTypeInfo().Guid);
            // Name prefers a key parameter, then the comment-style preference list, then the first
            // library parameter; an empty library name list gives an empty source.
            AddParameterMapping(DataSource.Melnotro, true, "Name", this.GetSuitableParameter(this.commentFieldList, keyParameterNameList, libraryParameterNameList), Utils.GetDefaultParameterTypeInfo().Guid);
            // Description uses only the description preference list, with no key parameters,
            // before falling back to the first library parameter.
            AddParameterMapping(DataSource.Melnotro, true, "Description", this.GetSuitableParameter(this.descriptionFieldList, null, libraryParameterNameList), Utils.GetDefaultParameterTypeInfo().Guid);
            // Staying null marks that no template was supplied, which the library loop below
            // treats as "no library parameter has been claimed yet".
            var templateParameterMappingInfoList = (List<ParametersMappingInfo>) null;
            if (templateParameterMappingDefinitionList != null)
            {
                templateParameterMappingInfoList = new List<ParametersMappingInfo>();

                // One pairing entry per template parameter, kept in template order so template
                // rows come out in that order.
                templateParameterMappingInfoList.AddRange(templateParameterMappingDefinitionList.Select(i => new ParametersMappingInfo(i, null)));
                // Each library parameter is matched to at most one template parameter. When
                // several library parameters resolve to the same template parameter, only the
                // first one in library order is recorded. The later ones stay unclaimed and are
                // emitted again in the library loop.
                foreach (var libraryParameterMappingDefinition in libraryParameterMappingDefinitionList)
                {
                    var templateParameterMappingDefinition =
                        this.TryToMapLibraryParameterToTemplateParameter(componentCategory, libraryParameterMappingDefinition, templateParameterMappingDefinitionList);
                    if (templateParameterMappingDefinition != null)
                    {
                        // The returned definition comes from the same list that built the pairing
                        // entries, so First finds its entry here.
                        var templateParameterMappingInfo = templateParameterMappingInfoList.First(i => i.TemplateParameter == templateParameterMappingDefinition);
                        if (templateParameterMappingInfo.LibraryParameter == null)
                        {
                            templateParameterMappingInfo.LibraryParameter = libraryParameterMappingDefinition;
                        }
                    }
                }

                // A matched template parameter takes the library name as its source. An unmatched
                // optional one gets "<Skip>". An unmatched required one keeps an empty source.
                foreach (var templateParameterMappingInfo in templateParameterMappingInfoList)
                {
                    var libraryParameterName = string.Empty;
                    if (templateParameterMappingInfo.LibraryParameter != null)
                    {
                        libraryParameterName = templateParameterMappingInfo.LibraryParameter.Name;
                    }
                    else if (!templateParameterMappingInfo.TemplateParameter.IsRequired)
                    {
                        libraryParameterName = "<Skip>";
                    }

                    AddParameterMapping(templateParameterMappingInfo.TemplateParameter.Source, templateParameterMappingInfo.TemplateParameter.IsRequired, templateParameterMappingInfo.TemplateParameter.Name, libraryParameterName, templateParameterMappingInfo.TemplateParameter.TypeGuid);
                }
            }

            foreach (var libraryParameterMappingDefinition in libraryParameterMappingDefinitionList)
            {
                // Emits library parameters that no template row claimed, or all of them when there
                // is no template.
                if (templateParameterMappingInfoList == null || !templateParameterMappingInfoList.Exists(i => i.LibraryParameter == libraryParameterMappingDefinition))
                {
                    // The value is passed as the row's source column. It is the library name
                    // itself, except that supplier parameters get "<Skip>".
                    var serverParameter = !Utils.IsSupplierParameter(libraryParameterMappingDefinition.Name) ? libraryParameterMappingDefinition.Name : "<Skip>";

                    var serverParameterType = libraryParameterMappingDefinition.TypeGuid;
                    // If the convertor rejects the guessed type for this parameter's values in the
                    // component data, the row falls back to the default parameter type.
                    if (!ParameterValueConvertor.Validate(libraryParameterMappingDefinition.Name, libraryParameterMappingDefinition.TypeGuid, componentDataList))
                    {
                        serverParameterType = Utils.GetDefaultParameterTypeInfo().Guid;
                    }

                    AddParameterMapping(libraryParameterMappingDefinition.Source, libraryParameterMappingDefinition.IsRequired, libraryParameterMappingDefinition.Name, serverParameter, serverParameterType);
                }
            }

            // Checks server-side names only; the placeholder keeps a Symbol Name row present even
            // when no source feeds it.
            if (!result.Exists(i => Utils.IsSymbolNameParameter(i.ServerParameter)))
            {
                AddParameterMapping(DataSource.Server, false, "Symbol Name", "<Skip>", Utils.GetDefaultParameterTypeInfo().Guid);
            }

            // A local function that appends to the result list being built, converting the type
            // GUID into a type name for each row.
            void AddParameterMapping(DataSource source, bool isRequired, string serverParameter, string sourceParameter, string typeGuid)
            {
                var parameterMapping = new ParameterMapping
                {
                    Source = source,
                    IsRequired = isRequired,
                    ServerParameter = serverParameter,
                    SourceParameter = sourceParameter,
                    Type = Utils.GetParameterTypeNameByGuid(typeGuid)
                };

                result.Add(parameterMapping);
            }

            return result;
        }

        #region Helper Methods

        /// <summary>
        /// Finds the template definition that a library definition should fill, or null. Name rules
        /// are tried first, in this order: Value for capacitors or resistors, capacitance,
        /// resistance, tolerance spellings, max/min voltage, case/package, pins. The first rule
        /// whose name test passes decides the search. If that rule finds nothing, a type-GUID match
        /// is tried. Exact name equality is the last resort either way.
        /// </summary>
        private ParameterMappingDefinition TryToMapLibraryParameterToTemplateParameter(
            string category,
            ParameterMappingDefinition libraryParameterMappingDefinition,
            List<ParameterMappingDefinition> templateParameterMappingDefinitionList)
        {
            var result = (ParameterMappingDefinition) null;
            var useTypeGuid = true;

            // For Value in the Capacitors category, a template parameter named Value with the
            // given GUID wins, and otherwise any template parameter with that GUID is taken.
            if (libraryParameterMappingDefinition.Name.IsSameText("Value") && category.IsSameText("Capacitors"))
            {
                result = templateParameterMappingDefinitionList.FirstOrDefault(i => i.Name.IsSameText("Value") && i.TypeGuid.IsSameText("0629FA77-BB3E-4045-91F0-CC1164D3D0AA"));
                if (result == null)
                {
                    result = templateParameterMappingDefinitionList.FirstOrDefault(i => i.TypeGuid.IsSameText("0629FA77-BB3E-4045-91F0-CC1164D3D0AA"));
                }
            }
            else if (libraryParameterMappingDefinition.Name.IsSameText("Value") && category.IsSameText("Resistors"))
            {
                result = templateParameterMappingDefinitionList.FirstOrDefault(i => i.Name.IsSameText("Value") && i.TypeGuid.IsSameText("B90F0DAE-B695-41F5-BCB0-0DE5F75C9E50"));
                if (result == null)
                {
                    result = templateParameterMappingDefinitionList.FirstOrDefault(i => i.TypeGuid.IsSameText("B90F0DAE-B695-41F5-BCB0-0DE5F75C9E50"));
                }
            }
            else if (libraryParameterMappingDefinition.Name.IsSameText("Capacitance"))
            {
                // Uses the same GUID constant as the Capacitors Value branch, but only a type
                // match is tried, not a name match.
                result = templateParameterMappingDefinitionList.FirstOrDefault(i => i.TypeGuid.IsSameText("0629FA77-BB3E-4045-91F0-CC1164D3D0AA"));
            }
            else if (libraryParameterMappingDefinition.Name.IsSameText("Resistance"))
            {
                result = templateParameterMappingDefinitionList.FirstOrDefault(i => i.TypeGuid.IsSameText("B90F0DAE-B695-41F5-BCB0-0DE5F75C9E50"));
            }
            else if (libraryParameterMappingDefinition.Name.IsStartsWithText("Tolerance") || libraryParameterMappingDefinition.Name.IsSameText("Tol") || libraryParameterMappingDefinition.Name.IsSameText("Toleranz") || libraryParameterMappingDefinition.Name.IsSameText("Tollerance"))
            {
                result = templateParameterMappingDefinitionList.FirstOrDefault(i => i.Name.IsSameText("Tolerance"));
            }
            else if (libraryParameterMappingDefinition.Name.IsStartsWithText("Max_Volt") || Regex.IsMatch(libraryParameterMappingDefinition.Name, "^Max.* Volt.*$"))
            {
                result = templateParameterMappingDefinitionList.FirstOrDefault(i => i.Name.IsSameText("Max Supply Voltage"));
            }
            else if (libraryParameterMappingDefinition.Name.IsStartsWithText("Min_Volt") || Regex.IsMatch(libraryParameterMappingDefinition.Name, "^Min.* Volt.*$"))
            {
                result = templateParameterMappingDefinitionList.FirstOrDefault(i => i.Name.IsSameText("Min Supply Voltage"));
            }
            else if (libraryParameterMappingDefinition.Name.IsStartsWithText("Case") || libraryParameterMappingDefinition.Name.IsStartsWithText("Package") || libraryParameterMappingDefinition.Name.IsStartsWithText("Pkg") || libraryParameterMappingDefinition.Name.IsSameText("Case/Package"))
            {
                result = templateParameterMappingDefinitionList.FirstOrDefault(i => i.Name.IsSameText("Case/Package"));
            }
            else if (libraryParameterMappingDefinition.Name.IsStartsWithText("Pin ") || libraryParameterMappingDefinition.Name.IsSameText("Number of Pins"))
            {
                result = templateParameterMappingDefinitionList.FirstOrDefault(i => i.Name.IsSameText("Pins"));
            }
            else
            {
                // Names that hit no rule skip the type-GUID fallback, so a generic library
                // parameter is paired only with a template parameter of the same name.
                useTypeGuid = false;
            }

            // The type fallback takes the first template parameter whose GUID equals the library
            // definition's, unless the library GUID is the excluded constant. For example, "Tol"
            // with no Tolerance template entry carries the type guessed for it and can pair with
            // any template parameter of that type.
            if (result == null && useTypeGuid && !libraryParameterMappingDefinition.TypeGuid.IsSameText("4884412E-AAD1-4E69-922A-23C1C75250B1"))
            {
                result = templateParameterMappingDefinitionList.FirstOrDefault(i => i.TypeGuid.IsSameText(libraryParameterMappingDefinition.TypeGuid));
            }

            if (result == null)
            {
                // Runs both when no rule applied and when a rule plus the type fallback found
                // nothing.
                result = templateParameterMappingDefinitionList.FirstOrDefault(i => i.Name.IsSameText(libraryParameterMappingDefinition.Name));
            }

            return result;
        }

        /// <summary>
        /// Chooses which library parameter feeds a fixed row. Key parameters are checked first,
        /// then the preference list in its own order, returning the library's spelling of the first
        /// hit. For example, with no keys, the description list and library names ["Value", "Info",
        /// "Desc"], "Desc" is returned, because "Desc" precedes "Info" in the preference list.
        /// </summary>
        private string GetSuitableParameter(string[] suitableParameterNameList, string[] keyParameterNameList, string[] parameterNameList)
        {
            // An empty name list returns an empty string before any matching is attempted.
            if (!parameterNameList.Any())
            {
                return string.Empty;
            }

            if (keyParameterNameList != null)
            {
                foreach (var keyParameterName in keyParameterNameList)
                {
                    var result = parameterNameList.FirstOrDefault(i => i.IsSameText(keyParameterName));
                    if (!string.IsNullOrEmpty(result))
                    {
                        return result;
                    }
                }
            }

            foreach (var suitableParameterName in suitableParameterNameList)
            {
                var result = parameterNameList.FirstOrDefault(i => i.IsSameText(suitableParameterName));
                if (!string.IsNullOrEmpty(result))
                {
                    return result;
                }
            }

            // With no key or preferred match, the first library parameter is used, whatever it
            // holds.
            return parameterNameList[0];
        }

        /// <summary>
        /// Guesses a parameter type from the name alone, with the first matching branch winning,
        /// and returns its GUID. Order matters: "Voltage Tolerance" becomes Voltage because the
        /// voltage test runs before the tolerance test. Anything unmatched is Text.
        /// </summary>
        private string RecognizeParameterType(string componentCategory, string parameterName)
        {
            string parameterType;

            if (parameterName.IsStartsWithText("Voltage") || parameterName.IsSameText("Rel Vol") || parameterName.IsStartsWithText("Related Vol") || parameterName.IsSameText("Coil Voltage") || parameterName.IsStartsWithText("Max_Volt") || parameterName.IsStartsWithText("Min_Volt") || Regex.IsMatch(parameterName, "^Max.* Volt.*$") || Regex.IsMatch(parameterName, "^Min.* Volt.*$"))
            {
                parameterType = "Voltage";
            }
            else if (parameterName.IsStartsWithText("Tolerance") || parameterName.IsSameText("Tol") || parameterName.IsSameText("Toleranz") || parameterName.IsSameText("Tollerance"))
            {
                parameterType = "Percent";
            }
            else if (parameterName.IsSameText("Value") && componentCategory.IsSameText("Resistors") || parameterName.IsSameText("Res") || parameterName.IsStartsWithText("Resistance") || parameterName.IsStartsWithText("ESR") || parameterName.IsSameText("Equivalent Series Resistance"))
            {
                parameterType = "Resistance";
            }
            else if (parameterName.IsSameText("Power"))
            {
                parameterType = "Power";
            }
            else if (parameterName.IsSameText("Current"))
            {
                parameterType = "Current";
            }
            else if (parameterName.IsSameText("Value") && componentCategory.IsSameText("Capacitors") || parameterName.IsSameText("Capacitance") || parameterName.IsSameText("Cap") || parameterName.IsSameText("Load Capacitance"))
            {
                parameterType = "Capacitance";
            }
            else if (parameterName.IsSameText("Freq") || parameterName.IsStartsWithText("Frequency") || parameterName.IsContainsText(" Freq"))
            {
                parameterType = "Frequency";
            }
            else if (parameterName.IsStartsWithText("Temperature") || parameterName.IsSameText("Temp"))
            {
                parameterType = "Temperature";
            }
            else
            {
                parameterType = "Text";
            }

            return Utils.GetParameterTypeGuidByType(parameterType);
        }

        /// <summary>
        /// Excludes empty names, the names covered by the fixed ID/Name/Description rows, and
        /// component type and link parameters, so they are never offered as ordinary mappings.
        /// </summary>
        private bool IsParameterCanBeMapped(string parameterName)
        {
            return !string.IsNullOrEmpty(parameterName) && !parameterName.IsSameText("ID") && !parameterName.IsSameText("Name") && !parameterName.IsSameText("Comment") && !parameterName.IsSameText("Description") && !Utils.IsComponentTypeParameter(parameterName) && !Utils.IsComponentLinkParameter(parameterName);
        }

        #endregion

        #endregion
        #endregion

        #region Private

        private readonly IServerDataProvider serverDataProvider;
        /// <summary>
        /// Preference order used for the Name row; earlier entries beat later ones regardless of
        /// where they appear among the library names.
        /// </summary>
        private readonly string[] commentFieldList = { "Comment", "Comments", "Information", "Info", "Description", "Name" };
        /// <summary>
        /// Preference order used for the Description row, starting with the short "Desc" spelling.
        /// </summary>
        private readonly string[] descriptionFieldList = { "Desc", "Description", "Descriptions", "Information", "Info", "Comment", "Name" };

        /// <summary>
        /// A strict server lookup of the category name is tried first; only an empty result defers
        /// to the recognizer registry.
        /// </summary>
        private string TryRecognizeComponentTypeByCategory(string categoryName)
        {
            var componentType = this.serverDataProvider.FindFullComponentTypeStrict(categoryName);
            if (!string.IsNullOrEmpty(componentType))
            {
                return componentType;
            }

            return this.CategoryRecognizer.TryRecognizeComponentType(categoryName);
        }

        /// <summary>
        /// Scans the library name for keywords in a fixed order and returns the first family's
        /// server type. Order decides overlaps: "Power Transistors" is resolved as a transistor,
        /// because that check precedes "power". Each family tries the singular type name and then
        /// the plural. If both lookups yield null, null is returned rather than the empty string
        /// used for no match.
        /// </summary>
        private string TryRecognizeComponentTypeByLibraryName(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            // resistors
            if (value.IndexOf("resistor", StringComparison.OrdinalIgnoreCase) >= 0 || this.IsComponentTypeExists("res", value))
            {
                return this.serverDataProvider.FindFullComponentTypeStrict("Resistor") ?? this.serverDataProvider.FindFullComponentTypeStrict("Resistors");
            }

            // capacitors
            if (value.IndexOf("capacitor", StringComparison.OrdinalIgnoreCase) >= 0 || this.IsComponentTypeExists("cap", value) || this.IsComponentTypeExists("caps", value))
            {
                return this.serverDataProvider.FindFullComponentTypeStrict("Capacitor") ?? this.serverDataProvider.FindFullComponentTypeStrict("Capacitors");
            }

            // fuses
            if (value.IndexOf("fuse", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return this.serverDataProvider.FindFullComponentTypeStrict("Fuse") ?? this.serverDataProvider.FindFullComponentTypeStrict("Fuses");
            }

            // diodes
            if (value.IndexOf("diode", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return this.serverDataProvider.FindFullComponentTypeStrict("Diode") ?? this.serverDataProvider.FindFullComponentTypeStrict("Diodes");
            }

            // inductors
            if (value.IndexOf("inductor", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return this.serverDataProvider.FindFullComponentTypeStrict("Inductor") ?? this.serverDataProvider.FindFullComponentTypeStrict("Inductors");
            }

            // transformers
            if (value.IndexOf("transformer", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return this.serverDataProvider.FindFullComponentTypeStrict("Transformer") ?? this.serverDataProvider.FindFullComponentTypeStrict("Transformers");
            }

            // transistors
            if (value.IndexOf("transistor", StringComparison.OrdinalIgnoreCase) >= 0 || this.IsComponentTypeExists("tran", value) || this.IsComponentTypeExists("trans", value))
            {
                return this.serverDataProvider.FindFullComponentTypeStrict("Transistor") ?? this.serverDataProvider.FindFullComponentTypeStrict("Transistors");
            }

            // connectors
            if (value.IndexOf("connector", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return this.serverDataProvider.FindFullComponentTypeStrict("Connector") ?? this.serverDataProvider.FindFullComponentTypeStrict("Connectors");
            }

            // crystals and oscillators
            if (value.IndexOf("crystal", StringComparison.OrdinalIgnoreCase) >= 0 || value.IndexOf("oscillator", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // Four spellings of the combined family name are tried in turn until one resolves.
                return this.serverDataProvider.FindFullComponentTypeStrict("Crystal & Oscillator") ?? this.serverDataProvider.FindFullComponentTypeStrict("Crystal and Oscillator") ?? this.serverDataProvider.FindFullComponentTypeStrict("Crystals & Oscillators") ?? this.serverDataProvider.FindFullComponentTypeStrict("Crystals and Oscillators");
            }

            // switches
            if (value.IndexOf("switch", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return this.serverDataProvider.FindFullComponentTypeStrict("Switch") ?? this.serverDataProvider.FindFullComponentTypeStrict("Switches");
            }

            // led
            if (value.IndexOf("led", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return this.serverDataProvider.FindFullComponentTypeStrict("LED") ?? this.serverDataProvider.FindFullComponentTypeStrict("LEDs");
            }

            // sensors
            if (value.IndexOf("sensor", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return this.serverDataProvider.FindFullComponentTypeStrict("Sensor") ?? this.serverDataProvider.FindFullComponentTypeStrict("Sensors");
            }

            // amplifiers
            if (value.IndexOf("amplifier", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return this.serverDataProvider.FindFullComponentTypeStrict("Amplifier") ?? this.serverDataProvider.FindFullComponentTypeStrict("Amplifiers");
            }

            // memories
            if (value.IndexOf("memory", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return this.serverDataProvider.FindFullComponentTypeStrict("Memory") ?? this.serverDataProvider.FindFullComponentTypeStrict("Memories");
            }

            // processors
            if (value.IndexOf("processor", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return this.serverDataProvider.FindFullComponentTypeStrict("Processor") ?? this.serverDataProvider.FindFullComponentTypeStrict("Processors");
            }

            // interfaces
            if (value.IndexOf("interface", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return this.serverDataProvider.FindFullComponentTypeStrict("Interface") ?? this.serverDataProvider.FindFullComponentTypeStrict("Interfaces");
            }

            // power supply
            if (value.IndexOf("power", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // Only the single name "Power Supply" is looked up for this family.
                return this.serverDataProvider.FindFullComponentTypeStrict("Power Supply");
            }

            // batteries
            if (value.IndexOf("battery", StringComparison.OrdinalIgnoreCase) >= 0 || value.IndexOf("batteries", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return this.serverDataProvider.FindFullComponentTypeStrict("Battery") ?? this.serverDataProvider.FindFullComponentTypeStrict("Batteries");
            }

            // no match found
            return string.Empty;
        }

        private bool IsComponentTypeExists(string componentType, string input)
        {
            // Builds a pattern in which the token must be bounded on each side by one of the
            // delimiter characters or by the start or end of the string, ignoring case. For
            // example, "tran" matches "Lib tran" and "tran-npn" but not "trance".
            var regex = $@"[_:; .,+-]{componentType}[_:; .,+-]|[_:; .,+-]{componentType}$|^{componentType}[_:; .,+-]|^{componentType}$";
            return Regex.IsMatch(input, regex, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Pairs a template definition with the library definition that claimed it. The library
        /// side starts null and is set at most once during matching.
        /// </summary>
        private class ParametersMappingInfo
        {
            public ParameterMappingDefinition TemplateParameter { get; }

            public ParameterMappingDefinition LibraryParameter { get; set; }

            public ParametersMappingInfo(ParameterMappingDefinition templateParameter, ParameterMappingDefinition libraryParameter)
            {
                this.TemplateParameter = templateParameter;
                this.LibraryParameter = libraryParameter;
            }
        }
        #endregion
    }
    #endregion
}
