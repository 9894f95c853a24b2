/*
 * Builds and keeps the mapping between one data source table and the server-side component
 * settings: component type, template, folder, lifecycle definition, revision naming scheme, key
 * parameter and per-parameter column mappings. AutoMapAsync derives all of it from the table's
 * rows and the template associated with the detected type.
 * InitializeForExistingMappingAndFixIssuesAsync instead rebuilds it from what the configured table
 * already holds, dropping or replacing entries that no longer resolve on the server. Both first
 * load rows and column names, because category detection and auto-mapping read Components,
 * ColumnNames and TableColumnDefinitions. The setters and change handlers then edit this state and
 * write it back into DataSourceTable, so the stored configuration follows the mapper.
 */
using ComponentSync.Core.Configuration;
using ComponentSync.Core.Data;
using LibraryMigrator.Contracts;
using LibraryMigrator.Engine;
using LibraryMigrator.Engine.Interfaces;
using Rt_ComponentLibrary;
using RT_IntegratedLibrary;
using Rt_EDMS;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace ComponentSync.Server.Mapping
{
  /// <summary>
  /// Run one of the two initialization methods before the edit methods: Components, ColumnNames and
  /// TableColumnDefinitions start out null, and auto-mapping reads them.
  /// </summary>
  public class DataSourceTableMapper
  {
    private const char FolderPathSeparator = '\\';
    private const int DetectComponentTypeRowsCount = 1000;
    private readonly RT_LoggerInterfaces.ILogger log = LoggerManager.GetLogger();

    /// <summary>
    /// Replaced as a whole by auto-mapping and by initialization. SaveMappingToConfiguration copies
    /// every entry except ID into DataSourceTable.ParameterMappings, in list order.
    /// </summary>
    public List<ComponentParameterMapping> ParameterMappings { get; set; } = new List<ComponentParameterMapping>();

    /// <summary>
    /// InitializeForExistingMappingAndFixIssuesAsync resets this to an empty list, and no code in
    /// this class adds to it.
    /// </summary>
    public List<ComponentPartChoiceMapping> PartChoiceMappings { get; set; } = new List<ComponentPartChoiceMapping>();

    /// <summary>
    /// Definitions of the current template's parameters. A name found here is classed as a Template
    /// parameter and gets that definition's data type. SetTemplateAndRelatedSettings sets it to an
    /// empty list when no template loads.
    /// </summary>
    private List<ParameterMappingDefinition> TemplateParameterDefinitions { get; set; } = new List<ParameterMappingDefinition>();

    /// <summary>
    /// Both arguments are required and throw ArgumentNullException when null; all other state stays
    /// unset until an initialization method runs.
    /// </summary>
    public DataSourceTableMapper(
      ComponentMapper componentMapper,
      ComponentDataSourceTable dataSourceTable)
    {
      this.ComponentMapper = componentMapper ?? throw new ArgumentNullException(nameof (componentMapper));
      this.DataSourceTable = dataSourceTable ?? throw new ArgumentNullException(nameof (dataSourceTable));
    }

    public ComponentMapper ComponentMapper { get; }

    /// <summary>
    /// Read through ComponentMapper on every access, so it always reflects that mapper's current
    /// provider.
    /// </summary>
    public IServerDataProvider ServerDataProvider => this.ComponentMapper.ServerDataProvider;

    public ComponentDataSourceTable DataSourceTable { get; }

    public ComponentMappingAssistant MappingAssistant => this.ComponentMapper.MappingAssistant;

    public string ComponentType { get; private set; }

    public ComponentTemplateInfo ComponentTemplateInfo { get; private set; }

    public string KeyParameter { get; private set; }

    public string FolderPath { get; private set; }

    public LifeCycleDefinition LifeCycleDefinition { get; private set; }

    public RevisionNamingScheme RevisionNamingScheme { get; private set; }

    /// <summary>
    /// Column headers in the order the loader returned them; set together with Components by each
    /// initialization.
    /// </summary>
    public string[] ColumnNames { get; set; }

    /// <summary>
    /// Library definitions for the columns, looked up for the detected category; passed to
    /// auto-mapping.
    /// </summary>
    private List<ParameterMappingDefinition> TableColumnDefinitions { get; set; }

    /// <summary>
    /// One entry per loaded row, with each column stored as a parameter.
    /// </summary>
    private List<ComponentData> Components { get; set; }

    private string ComponentCategory { get; set; }

    public DataSourceTableMapperInitializationStatus InitializationStatus { get; private set; }

    /// <summary>
    /// Builds a fresh mapping and ignores any saved parameter mappings. It loads the rows, detects
    /// the category, the column definitions and the type, takes the template associated with that
    /// type, auto-maps, sets the key parameter, and then overwrites the configuration. Exceptions
    /// never leave the method; the outcome is reported only through InitializationStatus.
    /// </summary>
    internal async Task AutoMapAsync()
    {
      try
      {
        // Reset at the start so the status describes only this run, whatever it held before.
        this.InitializationStatus = DataSourceTableMapperInitializationStatus.NotInitialized;
        this.log.Trace("Starting automapping of '" + ((ComponentSync.Core.Configuration.DataSourceTable) this.DataSourceTable).Name + "'");
        this.log.Trace("Loading table data");
        try
        {
          // A load failure ends the run as CannotLoadDataSourceTableData before any mapping state
          // or configuration is touched.
          Tuple<List<ComponentData>, string[]> tuple = await this.LoadComponentsAndColumnNamesAsync();
          this.Components = tuple.Item1;
          this.ColumnNames = tuple.Item2;
        }
        catch (Exception ex)
        {
          this.log.Error(string.Format("An error occured while loading data for '{0}':\n{1}", (object) this.DataSourceTable, (object) ex));
          this.InitializationStatus = DataSourceTableMapperInitializationStatus.CannotLoadDataSourceTableData;
          return;
        }
        // The category must be known before the column definitions are fetched, because the
        // definition lookup takes it as input; both steps run on the thread pool.
        this.ComponentCategory = await Task.Run<string>((Func<string>) (() => this.MappingAssistant.TryDetectComponentCategory(this.Components)));
        this.TableColumnDefinitions = await Task.Run<List<ParameterMappingDefinition>>((Func<List<ParameterMappingDefinition>>) (() => this.MappingAssistant.GetLibraryParameterMappingDefinitionList(this.ComponentCategory, this.ColumnNames)));
        // The type name is guessed from the detected category and the table's name; the associated
        // template revision GUID then comes from that type.
        this.ComponentType = this.MappingAssistant.TryDetectComponentTypeName(this.ComponentCategory, ((ComponentSync.Core.Configuration.DataSourceTable) this.DataSourceTable).Name);
        string templateRevisionGuid = this.ServerDataProvider.GetAssociatedComponentTemplateRevisionGuid(this.ComponentType);
        // An empty GUID means no template: FolderPath becomes empty, and lifecycle and naming
        // scheme fall back to the first available entries.
        this.SetTemplateAndRelatedSettings(templateRevisionGuid);
        // This has to follow SetTemplateAndRelatedSettings, because auto-mapping reads the
        // TemplateParameterDefinitions that call fills in.
        this.AutoMapParametersAndPartChoices();
        // After auto-mapping, the key parameter is Name regardless of what was configured before.
        this.KeyParameter = "Name";
        this.SaveMappingToConfiguration();
        this.LogMapping();
        this.log.Trace("Automapping of '" + ((ComponentSync.Core.Configuration.DataSourceTable) this.DataSourceTable).Name + "' finished");
        this.InitializationStatus = DataSourceTableMapperInitializationStatus.Success;
      }
      catch (Exception ex)
      {
        // The inner catch handles only loading failures; anything else thrown here lands in this
        // catch and ends as UnexpectedError.
        this.log.Fatal(string.Format("Unexpected error occured while automapping '{0}'. This indicates issues in initialization procedure:\n{1}", (object) this.DataSourceTable, (object) ex));
        this.InitializationStatus = DataSourceTableMapperInitializationStatus.UnexpectedError;
      }
    }

    /// <summary>
    /// Rebuilds the mapping from the saved configuration. Saved values that still resolve on the
    /// server are kept; depending on options, missing ones are filled in. A null options argument
    /// is thrown inside the try, so it ends as UnexpectedError instead of reaching the caller.
    /// </summary>
    internal async Task InitializeForExistingMappingAndFixIssuesAsync(
      DataSourceTableMapperFixOptions options)
    {
      try
      {
        this.InitializationStatus = DataSourceTableMapperInitializationStatus.NotInitialized;
        if (options == null)
          throw new ArgumentNullException(nameof (options));
        this.log.Trace(string.Format("Initializing for existing mapping for table '{0}'", (object) this.DataSourceTable));
        try
        {
          Tuple<List<ComponentData>, string[]> tuple = await this.LoadComponentsAndColumnNamesAsync();
          this.Components = tuple.Item1;
          this.ColumnNames = tuple.Item2;
        }
        catch (Exception ex)
        {
          this.log.Error(string.Format("An error occured while loading data for '{0}':\n{1}", (object) this.DataSourceTable, (object) ex));
          this.InitializationStatus = DataSourceTableMapperInitializationStatus.CannotLoadDataSourceTableData;
          return;
        }
        this.ComponentCategory = await Task.Run<string>((Func<string>) (() => this.MappingAssistant.TryDetectComponentCategory(this.Components)));
        this.TableColumnDefinitions = await Task.Run<List<ParameterMappingDefinition>>((Func<List<ParameterMappingDefinition>>) (() => this.MappingAssistant.GetLibraryParameterMappingDefinitionList(this.ComponentCategory, this.ColumnNames)));
        // Taken from configuration unchecked; CheckAndFixKeyParameterIfRequired validates it once
        // the parameter mappings are rebuilt.
        this.KeyParameter = this.DataSourceTable.KeyParameter;
        // The configured type is kept only if the strict server lookup finds it; otherwise
        // ComponentType becomes empty. The warning is logged only when a type was actually
        // configured.
        bool flag = !string.IsNullOrEmpty(this.ServerDataProvider.FindFullComponentTypeStrict(this.DataSourceTable.ComponentType));
        this.ComponentType = flag ? this.DataSourceTable.ComponentType : string.Empty;
        if (string.IsNullOrEmpty(this.ComponentType) && !string.IsNullOrEmpty(this.DataSourceTable.ComponentType))
          this.log.Warn("Component type '" + this.DataSourceTable.ComponentType + "' not found.");
        // The template is matched by ItemHrid against the configured HRID. If it is not found, or
        // it is found but fails to load, ComponentTemplateInfo ends as null and
        // TemplateParameterDefinitions keeps its earlier value.
        this.ComponentTemplateInfo = ((IEnumerable<ComponentTemplateInfo>) this.ServerDataProvider.GetComponentTemplateInfoList()).FirstOrDefault<ComponentTemplateInfo>((Func<ComponentTemplateInfo, bool>) (ct => ct.ItemHrid == this.DataSourceTable.ComponentTemplate));
        if (this.ComponentTemplateInfo == null && !string.IsNullOrEmpty(this.DataSourceTable.ComponentTemplate))
          this.log.Warn("Cannot find component template " + this.DataSourceTable.ComponentTemplate + ". Will operate without template");
        if (this.ComponentTemplateInfo != null)
        {
          this.log.Trace("Found '" + this.ComponentTemplateInfo.Name + "' for HRID '" + this.DataSourceTable.ComponentTemplate + "'");
          IComponentTemplate template = this.MappingAssistant.GetComponentTemplateByRevisionGuid(this.ComponentTemplateInfo.RevisionGuid);
          if (template != null)
          {
            this.TemplateParameterDefinitions = this.MappingAssistant.GetComponentTemplateParameterMappingDefinitionList(template);
          }
          else
          {
            this.log.Error("Cannot load component template '" + this.ComponentTemplateInfo.Name + "' having revision Guid (" + this.ComponentTemplateInfo.RevisionGuid + ")");
            // Clearing this means the later save writes no template HRID, instead of one that
            // could not be loaded.
            this.ComponentTemplateInfo = (ComponentTemplateInfo) null;
          }
        }
        LifeCycleDefinitionManager lcdManager = this.ServerDataProvider.GetLifeCycleDefinitionManager();
        RevisionNamingSchemeManager nsManager = this.ServerDataProvider.GetRevisionNamingSchemeManager();
        // Only when both type and template are unset and the option allows it does this take the
        // auto-map route for type, template, folder, lifecycle and naming scheme. Otherwise the
        // saved values are resolved one by one.
        if (string.IsNullOrEmpty(this.DataSourceTable.ComponentType) && string.IsNullOrEmpty(this.DataSourceTable.ComponentTemplate) && options.FixUndefinedComponentTypeAndTemplate)
        {
          this.ComponentType = this.MappingAssistant.TryDetectComponentTypeName(this.ComponentCategory, ((ComponentSync.Core.Configuration.DataSourceTable) this.DataSourceTable).Name);
          string associatedComponentTemplateRevisionGuid = this.ServerDataProvider.GetAssociatedComponentTemplateRevisionGuid(this.ComponentType);
          this.SetTemplateAndRelatedSettings(associatedComponentTemplateRevisionGuid);
        }
        else
        {
          // Looks up the saved lifecycle by DisplayValue in the list returned for the fixed GUID
          // argument; a null list yields null. Example: a saved "Draft" that is absent logs a
          // warning and takes the list's first entry, while an empty saved value simply stays
          // null.
          this.LifeCycleDefinition = (lcdManager.FindLifeCycleDefinitionList("CB3C11C4-E317-11DF-B822-12313F0024A2") ?? (List<LifeCycleDefinition>) null)?.FirstOrDefault<LifeCycleDefinition>((Func<LifeCycleDefinition, bool>) (d => d.DisplayValue == this.DataSourceTable.LifeCycleDefinition));
          if (this.LifeCycleDefinition == null && !string.IsNullOrEmpty(this.DataSourceTable.LifeCycleDefinition))
          {
            this.log.Warn("LifeCycleDefinition '" + this.DataSourceTable.LifeCycleDefinition + "' not found.");
            this.LifeCycleDefinition = (lcdManager.FindLifeCycleDefinitionList("CB3C11C4-E317-11DF-B822-12313F0024A2") ?? (List<LifeCycleDefinition>) null)?.FirstOrDefault<LifeCycleDefinition>();
          }
          // Same resolution as the lifecycle: match the saved DisplayValue, and fall back to the
          // first scheme only when a non-empty saved name is not found.
          this.RevisionNamingScheme = (nsManager.FindRevisionNamingSchemeList("CB3C11C4-E317-11DF-B822-12313F0024A2") ?? (List<RevisionNamingScheme>) null)?.FirstOrDefault<RevisionNamingScheme>((Func<RevisionNamingScheme, bool>) (s => s.DisplayValue == this.DataSourceTable.RevisionNamingScheme));
          if (this.RevisionNamingScheme == null && !string.IsNullOrEmpty(this.DataSourceTable.RevisionNamingScheme))
          {
            this.log.Warn("RevisionNamingScheme '" + this.DataSourceTable.RevisionNamingScheme + "' not found.");
            this.RevisionNamingScheme = ((IEnumerable<RevisionNamingScheme>) nsManager.FindRevisionNamingSchemeList("CB3C11C4-E317-11DF-B822-12313F0024A2")).FirstOrDefault<RevisionNamingScheme>();
          }
          // The saved folder is kept only if every backslash-separated segment resolves on the
          // server; otherwise it is cleared and a warning is logged.
          this.FolderPath = this.DataSourceTable.FolderPath;
          if (!string.IsNullOrEmpty(this.DataSourceTable.FolderPath) && !this.DoesFolderExistOnServer(this.DataSourceTable.FolderPath))
          {
            this.FolderPath = string.Empty;
            this.log.Warn("Folder '" + this.DataSourceTable.FolderPath + "' not found.'");
          }
        }
        // These fill-ins run after either branch, so a null lifecycle or scheme left by either one
        // can still be replaced by the first available entry.
        if (options.FixUndefinedLifecycleDefinition && this.LifeCycleDefinition == null)
          this.LifeCycleDefinition = (lcdManager.FindLifeCycleDefinitionList("CB3C11C4-E317-11DF-B822-12313F0024A2") ?? (List<LifeCycleDefinition>) null)?.FirstOrDefault<LifeCycleDefinition>();
        if (options.FixUndefinedRevisionNamingScheme && this.RevisionNamingScheme == null)
          this.RevisionNamingScheme = (nsManager.FindRevisionNamingSchemeList("CB3C11C4-E317-11DF-B822-12313F0024A2") ?? (List<RevisionNamingScheme>) null)?.FirstOrDefault<RevisionNamingScheme>();
        // Builds the list on the thread pool in a fixed order. ID with column "<Auto>" always
        // comes first. Next, if the option is set, come Name, Description, Comment and template
        // parameters that have no saved mapping. Last come all saved mappings, in saved order.
        this.ParameterMappings = await Task.Run<List<ComponentParameterMapping>>((Func<List<ComponentParameterMapping>>) (() =>
        {
          List<ComponentParameterMapping> list = new List<ComponentParameterMapping>()
          {
            new ComponentParameterMapping(this, ParameterSource.System, "ID", "<Auto>", true, Utils.GetDefaultParameterTypeInfo().Type, true)
          };
          if (options.AddMissedSystemAndTemplateParameters)
          {
            string[] strArray = new string[3]
            {
              "Name",
              "Description",
              "Comment"
            };
            for (int index = 0; index < strArray.Length; ++index)
            {
              string systemParameterName = strArray[index];
              // All returns true for an empty collection, so with no saved mappings all three
              // system names are added. Parameters added here get a null column.
              if (((ComponentSync.Core.Configuration.DataSourceTable) this.DataSourceTable).ParameterMappings.All<ComponentSync.Core.Configuration.ParameterMapping>((Func<ComponentSync.Core.Configuration.ParameterMapping, bool>) (m => m.ParameterName != systemParameterName)))
                list.Add(new ComponentParameterMapping(this, ParameterSource.System, systemParameterName, (string) null, false, Utils.GetDefaultParameterTypeInfo().Type, true));
            }
            // Adds only template definitions whose name matches no saved mapping, so a saved
            // template parameter is not listed twice.
            foreach (ParameterMappingDefinition mappingDefinition in this.TemplateParameterDefinitions.Where<ParameterMappingDefinition>((Func<ParameterMappingDefinition, bool>) (d => ((ComponentSync.Core.Configuration.DataSourceTable) this.DataSourceTable).ParameterMappings.All<ComponentSync.Core.Configuration.ParameterMapping>((Func<ComponentSync.Core.Configuration.ParameterMapping, bool>) (p => p.ParameterName != d.Name)))).ToArray<ParameterMappingDefinition>())
              list.Add(new ComponentParameterMapping(this, ParameterSource.Template, mappingDefinition.Name, (string) null, false, Utils.GetParameterTypeNameByGuid(mappingDefinition.TypeGuid), true));
          }
          foreach (ComponentSync.Core.Configuration.ParameterMapping parameterMapping in ((ComponentSync.Core.Configuration.DataSourceTable) this.DataSourceTable).ParameterMappings)
          {
            ParameterMappingDefinition mappingDefinition = this.TemplateParameterDefinitions?.FirstOrDefault<ParameterMappingDefinition>((Func<ParameterMappingDefinition, bool>) (d => d.Name == parameterMapping.ParameterName));
            // Name and Description count as System, and Comment does not. Otherwise, a matching
            // template definition makes the parameter Template, a column equal to the parameter
            // name makes it DataTable, and anything else is User. Example: saved "Comment" mapped
            // to column "Comment" with no template definition becomes DataTable.
            ParameterSource parameterSource = !(parameterMapping.ParameterName == "Name") && !(parameterMapping.ParameterName == "Description") ? (mappingDefinition == null ? (parameterMapping.ColumnName == parameterMapping.ParameterName ? ParameterSource.DataTable : ParameterSource.User) : ParameterSource.Template) : ParameterSource.System;
            // The data type is recomputed rather than trusted: the template's type, or "Text" for
            // everything else. Example: a saved User parameter stored as "Number" is logged as
            // changed and becomes "Text".
            string str1 = mappingDefinition == null ? "Text" : Utils.GetParameterTypeNameByGuid(mappingDefinition.TypeGuid);
            if (str1 != parameterMapping.DataType)
              this.log.Warn("Parameter type for " + parameterMapping.ParameterName + " changed from " + parameterMapping.DataType + " to " + str1);
            string tableColumn = parameterMapping.ColumnName;
            // A mapped column missing from the loaded headers is blanked and logged, but the
            // parameter mapping itself is kept. Empty or null columns skip the check.
            if (!string.IsNullOrEmpty(tableColumn) && !((IEnumerable<string>) this.ColumnNames).Contains<string>(tableColumn))
            {
              tableColumn = string.Empty;
              this.log.Warn(string.Format("Column '{0}' (mapped to {1}) is not found in '{2}'. It will be skipped.", (object) parameterMapping.ColumnName, (object) parameterMapping.ParameterName, (object) this.DataSourceTable));
            }
            ComponentParameterMapping parameterMapping1 = new ComponentParameterMapping(this, parameterSource, parameterMapping.ParameterName, tableColumn, mappingDefinition?.IsRequired ?? false, str1, parameterMapping.IsRevisionParameter);
            list.Add(parameterMapping1);
          }
          return list;
        }));
        // Runs after the list is rebuilt, so the saved key is checked against the repaired
        // mappings.
        this.CheckAndFixKeyParameterIfRequired();
        this.PartChoiceMappings = new List<ComponentPartChoiceMapping>();
        // Writes the repaired state back, so fixes made during this run persist in the
        // configuration.
        this.SaveMappingToConfiguration();
        this.LogMapping();
        this.InitializationStatus = DataSourceTableMapperInitializationStatus.Success;
        this.log.Trace(string.Format("Initializing for table '{0}' finished", (object) this.DataSourceTable));
      }
      catch (Exception ex)
      {
        this.log.Fatal(string.Format("Unexpected error occured while initialization for '{0}'. This indicates issues in initialization procedure:\n{1}", (object) this.DataSourceTable, (object) ex));
        this.InitializationStatus = DataSourceTableMapperInitializationStatus.UnexpectedError;
      }
    }

    /// <summary>
    /// Throws away the current mapping and reruns full auto-mapping, which reloads the table data
    /// too.
    /// </summary>
    public async Task ResetMappingToDefault() => await this.AutoMapAsync();

    /// <summary>
    /// Runs on the thread pool and disposes the loader's result when done; the loader is asked with
    /// a count of 1000. Exceptions propagate to the callers' inner catch. Returns the row objects
    /// plus a separate array copy of the column names.
    /// </summary>
    private async Task<Tuple<List<ComponentData>, string[]>> LoadComponentsAndColumnNamesAsync() => await Task.Run<Tuple<List<ComponentData>, string[]>>((Func<Tuple<List<ComponentData>, string[]>>) (() =>
    {
      using (DataSourceTableData data = ((ComponentSync.Core.Configuration.DataSourceTable) this.DataSourceTable).GetDataLoader().LoadData((string[]) null, new int?(1000)))
      {
        List<ComponentData> resultList = new List<ComponentData>();
        foreach (object[] row in data.Rows)
        {
          ComponentData componentData = new ComponentData((ILibraryComponentData) null, (TLibraryKind) 0, (ILibraryData) null, (ISubLibraryData) null);
          for (int index = 0; index < data.ColumnNames.Count; ++index)
          {
            string columnName = data.ColumnNames[index];
            // Values are read by position, so each row must hold at least as many values as there
            // are column names. Convert.ToString turns null into an empty string and uses
            // invariant formatting, so numbers and dates do not depend on the server's culture.
            object obj = row[index];
            Parameter parameter = new Parameter()
            {
              IsVisible = true,
              Name = columnName,
              Value = Convert.ToString(obj, (IFormatProvider) CultureInfo.InvariantCulture)
            };
            componentData.Parameters[columnName] = parameter;
            // Recomputed after every column, so once the row is finished it holds the value of the
            // column named Designator, compared without case. If no such column exists it is null.
            componentData.Designator = componentData.Parameters.Values.FirstOrDefault<Parameter>((Func<Parameter, bool>) (p => string.Equals(p.Name, "Designator", StringComparison.OrdinalIgnoreCase)))?.Value;
          }
          resultList.Add(componentData);
        }
        return new Tuple<List<ComponentData>, string[]>(resultList, ((IEnumerable<string>) data.ColumnNames).ToArray<string>());
      }
    }));

    /// <summary>
    /// Resolves the template from its revision GUID, then sets template parameter definitions,
    /// folder, lifecycle and naming scheme from it. If the info is found but the template fails to
    /// load, an error is logged and the rest behaves as if there were no template, while
    /// ComponentTemplateInfo stays set.
    /// </summary>
    private void SetTemplateAndRelatedSettings(string templateRevisionGuid)
    {
      bool templateFound;
      this.ComponentTemplateInfo = string.IsNullOrEmpty(templateRevisionGuid) ? (ComponentTemplateInfo) null : this.ServerDataProvider.GetComponentTemplateInfoByRevisionGuid(templateRevisionGuid, out templateFound);

      IComponentTemplate template = this.ComponentTemplateInfo != null ? this.MappingAssistant.GetComponentTemplateByRevisionGuid(this.ComponentTemplateInfo.RevisionGuid) : (IComponentTemplate) null;
      if (this.ComponentTemplateInfo != null && template == null)
        this.log.Error("Unable to load component template details " + this.ComponentTemplateInfo.Name + " for revision " + this.ComponentTemplateInfo.RevisionGuid);
      this.TemplateParameterDefinitions = template != null ? this.MappingAssistant.GetComponentTemplateParameterMappingDefinitionList(template) : new List<ParameterMappingDefinition>();
      if (template != null)
      {
        // With a template that has no default folder, FolderPath keeps its previous value; it is
        // cleared only when there is no template at all.
        IComponentTemplateDefaultFolder defaultFolder = template.GetDefaultFolder();
        if (defaultFolder != null)
          this.FolderPath = this.ServerDataProvider.GetFolderFullPath(defaultFolder.GetDefaultFolderGUID());
      }
      else
        this.FolderPath = string.Empty;
      // Uses the template's lifecycle GUID when it has one, and otherwise the first definition for
      // the fixed GUID argument. The naming scheme below follows the same rule.
      IComponentTemplateLifecyleDefinition lifecycle = template != null ? template.GetLifecycleDefinition() : (IComponentTemplateLifecyleDefinition) null;
      if (lifecycle != null)
        this.LifeCycleDefinition = this.ServerDataProvider.GetLifeCycleDefinitionManager().FindLifeCycleDefinition("CB3C11C4-E317-11DF-B822-12313F0024A2", lifecycle.GetLifecycleDefinitionGUID());
      else
        this.LifeCycleDefinition = this.ServerDataProvider.GetLifeCycleDefinitionManager().FindFirstLifeCycleDefinition("CB3C11C4-E317-11DF-B822-12313F0024A2");
      IComponentTemplateRevisionNamingScheme namingScheme = template != null ? template.GetRevisionNamingScheme() : (IComponentTemplateRevisionNamingScheme) null;
      if (namingScheme != null)
        this.RevisionNamingScheme = this.ServerDataProvider.GetRevisionNamingSchemeManager().FindRevisionNamingScheme("CB3C11C4-E317-11DF-B822-12313F0024A2", namingScheme.GetRevisionNamingSchemeGUID());
      else
        this.RevisionNamingScheme = this.ServerDataProvider.GetRevisionNamingSchemeManager().FindFirstRevisionNamingScheme("CB3C11C4-E317-11DF-B822-12313F0024A2");
    }

    /// <summary>
    /// Changing the type replaces the template with the one associated with the new type and
    /// re-runs auto-mapping, which discards every existing parameter mapping. The result is then
    /// saved.
    /// </summary>
    public void SetComponentType(string newComponentType)
    {
      this.log.Trace(string.Format("Changing component type for '{0}': {1} -> {2}", (object) this.DataSourceTable, (object) this.ComponentType, (object) newComponentType));
      this.ComponentType = newComponentType;
      string associatedTemplateRevisionGuid = this.ServerDataProvider.GetAssociatedComponentTemplateRevisionGuid(this.ComponentType);
      this.log.Trace(string.Format("Automapping '{0}'", (object) this.DataSourceTable));
      this.SetTemplateAndRelatedSettings(associatedTemplateRevisionGuid);
      this.AutoMapParametersAndPartChoices();
      this.LogMapping();
      this.SaveMappingToConfiguration();
    }

    /// <summary>
    /// Derives the component type from the chosen template and then re-maps everything as
    /// SetComponentType does. If the template info is null or the template fails to load,
    /// ComponentType is left unchanged. A null info passes a null GUID on, so no template is set.
    /// </summary>
    public void SetComponentTemplate(ComponentTemplateInfo componentTemplateInfo)
    {
      this.log.Trace(string.Format("Changing component template for '{0}': {1} -> {2}", (object) this.DataSourceTable, (object) this.ComponentTemplateInfo?.Name, (object) componentTemplateInfo?.Name));
      IComponentTemplate componentTemplate = componentTemplateInfo != null ? this.MappingAssistant.GetComponentTemplateByRevisionGuid(componentTemplateInfo.RevisionGuid) : (IComponentTemplate) null;
      string str1 = string.Empty;
      if (componentTemplate != null)
      {
        IComponentTemplateComponentTypeList componentTypes = componentTemplate.GetComponentTypes();
        for (int i = 0; i < componentTypes.GetCount(); ++i)
        {
          IComponentTemplateComponentType type = componentTypes.Get(i);
          // Only an entry whose data type and name both match "ComponentType" is used. The first
          // one whose default value resolves to a tag wins; if none does, ComponentType becomes
          // empty.
          if (type.GetDataType().IsSameText("ComponentType") && type.GetName().IsSameText("ComponentType"))
          {
            IULB_Tag componentTypeTag = this.ServerDataProvider.FindComponentTypeTag(type.GetDefaultValue());
            if (componentTypeTag != null)
            {
              str1 = componentTypeTag.GetHRID();
              break;
            }
          }
        }
        this.ComponentType = str1;
      }
      this.log.Trace(string.Format("Automapping '{0}'", (object) this.DataSourceTable));
      this.SetTemplateAndRelatedSettings(componentTemplateInfo?.RevisionGuid);
      this.AutoMapParametersAndPartChoices();
      this.LogMapping();
      this.SaveMappingToConfiguration();
    }

    /// <summary>
    /// Replaces ParameterMappings with newly generated mappings but does not save them. Each caller
    /// saves afterwards, and PartChoiceMappings is left untouched.
    /// </summary>
    public void AutoMapParametersAndPartChoices()
    {
      List<LibraryMigrator.Contracts.ParameterMapping> parameterMappings = this.MappingAssistant.CreateParameterMappingList(this.ComponentCategory, new string[0], this.ColumnNames, this.TableColumnDefinitions, this.TemplateParameterDefinitions, this.Components);
      this.ParameterMappings = new List<ComponentParameterMapping>(parameterMappings.Select<LibraryMigrator.Contracts.ParameterMapping, ComponentParameterMapping>((Func<LibraryMigrator.Contracts.ParameterMapping, ComponentParameterMapping>) (m => new ComponentParameterMapping(this, m, true))));
    }

    /// <summary>
    /// Writes straight into the configuration without validation; CheckAndFixKeyParameterIfRequired
    /// is not run here.
    /// </summary>
    public void SetKeyParameter(string keyParameter)
    {
      this.KeyParameter = keyParameter;
      this.DataSourceTable.KeyParameter = keyParameter;
    }

    /// <summary>
    /// Only the empty string is rejected; null gets through. The path is not checked against the
    /// server before it is stored.
    /// </summary>
    public void SetFolderPath(string folderPath)
    {
      if (folderPath == string.Empty)
        throw new ArgumentException("Folder cannot be empty", nameof (folderPath));
      this.FolderPath = folderPath;
      this.DataSourceTable.FolderPath = this.FolderPath;
    }

    /// <summary>
    /// Unlike SetKeyParameter and SetFolderPath, this saves the full mapping, which also rewrites
    /// every parameter mapping in the configuration.
    /// </summary>
    public void SetLifeCycleDefinition(LifeCycleDefinition lifeCycleDefinition)
    {
      this.LifeCycleDefinition = lifeCycleDefinition;
      this.SaveMappingToConfiguration();
    }

    public void SetRevisionNamingScheme(RevisionNamingScheme revisionNamingScheme)
    {
      this.RevisionNamingScheme = revisionNamingScheme;
      this.SaveMappingToConfiguration();
    }

    /// <summary>
    /// Re-classifies a renamed parameter. System names, now including ID and Comment, win over a
    /// template definition with the same name. Next come a template match, then a name equal to the
    /// mapped column (DataTable, data type unchanged), then User with Text. Example: renaming to
    /// "Value" while mapped to column "Value", with no template definition, gives DataTable.
    /// </summary>
    public void ComponentParameterNameChanged(
      ComponentParameterMapping mapping,
      string oldValue,
      string newValue)
    {
      ParameterMappingDefinition mappingDefinition = this.TemplateParameterDefinitions.FirstOrDefault<ParameterMappingDefinition>((Func<ParameterMappingDefinition, bool>) (t => t.Name == newValue));
      if (((IEnumerable<string>) new string[4]
      {
        "ID",
        "Name",
        "Comment",
        "Description"
      }).Contains<string>(newValue))
      {
        mapping.Source = ParameterSource.System;
        mapping.DataType = "Text";
      }
      else if (mappingDefinition != null)
      {
        mapping.Source = ParameterSource.Template;
        mapping.DataType = Utils.GetParameterTypeNameByGuid(mappingDefinition.TypeGuid);
      }
      else if (newValue == mapping.TableColumn)
        mapping.Source = ParameterSource.DataTable;
      else
      {
        mapping.Source = ParameterSource.User;
        mapping.DataType = "Text";
      }
      ((ComponentSync.Core.Configuration.DataSourceTable) this.DataSourceTable).ParameterMappings.Set(oldValue, newValue, mapping.TableColumn, mapping.DataType, mapping.IsRevisionParameter);
      // Renaming away from the key parameter leaves it unmapped, so the key may fall back to Name
      // here.
      this.CheckAndFixKeyParameterIfRequired();
    }

    /// <summary>
    /// Updates only the column of the saved entry, keyed by the mapping's current parameter name,
    /// and then re-checks the key parameter.
    /// </summary>
    public void TableColumnValueChanged(
      ComponentParameterMapping mapping,
      string oldValue,
      string newValue)
    {
      ((ComponentSync.Core.Configuration.DataSourceTable) this.DataSourceTable).ParameterMappings.Set(mapping.ComponentParameter, mapping.ComponentParameter, newValue, mapping.DataType, mapping.IsRevisionParameter);
      this.CheckAndFixKeyParameterIfRequired();
    }

    /// <summary>
    /// Only the revision flag changes, so the key parameter is not re-checked.
    /// </summary>
    public void IsRevisionValueChanged(
      ComponentParameterMapping mapping,
      bool oldValue,
      bool newValue)
    {
      ((ComponentSync.Core.Configuration.DataSourceTable) this.DataSourceTable).ParameterMappings.Set(mapping.ComponentParameter, mapping.ComponentParameter, mapping.TableColumn, mapping.DataType, newValue);
    }

    /// <summary>
    /// Creates a User mapping of type Text with an empty column and adds it to both the
    /// configuration and the in-memory list.
    /// </summary>
    public ComponentParameterMapping AddUserComponentParameterMapping(
      string parameterName,
      string tableColumn)
    {
      ComponentParameterMapping componentParameterMapping = new ComponentParameterMapping(this, ParameterSource.User, parameterName, string.Empty, false, "Text", true);
      ((ComponentSync.Core.Configuration.DataSourceTable) this.DataSourceTable).ParameterMappings.Add(componentParameterMapping.ComponentParameter, componentParameterMapping.TableColumn, componentParameterMapping.DataType, componentParameterMapping.IsRevisionParameter);
      this.ParameterMappings.Add(componentParameterMapping);
      return componentParameterMapping;
    }

    /// <summary>
    /// The configuration entry is removed even when no in-memory mapping matches; removing a null
    /// entry from the list does nothing.
    /// </summary>
    public void RemoveComponentParameterMapping(string parameterName)
    {
      ComponentParameterMapping parameterMapping = this.ParameterMappings.FirstOrDefault<ComponentParameterMapping>((Func<ComponentParameterMapping, bool>) (p => p.ComponentParameter == parameterName));
      ((ComponentSync.Core.Configuration.DataSourceTable) this.DataSourceTable).ParameterMappings.Remove(parameterName);
      this.ParameterMappings.Remove(parameterMapping);
      this.CheckAndFixKeyParameterIfRequired();
    }

    public void SetPartChoiceManufacturerColumn(
      ComponentPartChoiceMapping mapping,
      string oldName,
      string newName)
    {
    }

    public void SetPartChoicePartNumberColumn(
      ComponentPartChoiceMapping mapping,
      string oldName,
      string newName)
    {
    }

    /// <summary>
    /// Leaves the key alone when its mapping exists and is included. Otherwise it warns, and
    /// switches to Name only if Name is mapped and included; failing that, the invalid key stays.
    /// Example: key "MPN" was removed while Name is included, so the key becomes Name. The change
    /// reaches configuration only on the next save.
    /// </summary>
    private void CheckAndFixKeyParameterIfRequired()
    {
      if (this.ParameterMappings.FirstOrDefault<ComponentParameterMapping>((Func<ComponentParameterMapping, bool>) (p => p.ComponentParameter == this.KeyParameter))?.IsIncluded ?? false)
        return;
      this.log.Warn(string.IsNullOrEmpty(this.KeyParameter) ? "KeyParameter is not set" : "KeyParameter (" + this.KeyParameter + ") is not mapped.");

      if (this.ParameterMappings.FirstOrDefault<ComponentParameterMapping>(p => p.ComponentParameter == "Name")?.IsIncluded ?? false)
      {
        this.KeyParameter = "Name";
        this.log.Warn("Setting KeyParameter to '" + this.KeyParameter + "'");
      }
    }

    private void SaveMappingToConfiguration()
    {
      // A missing template, lifecycle or naming scheme is written as null.
      this.DataSourceTable.SetComponentProperties(this.ComponentType, this.ComponentTemplateInfo?.ItemHrid, this.FolderPath, this.KeyParameter, this.LifeCycleDefinition?.DisplayValue, this.RevisionNamingScheme?.DisplayValue);
      ((ComponentSync.Core.Configuration.DataSourceTable) this.DataSourceTable).ParameterMappings.Clear();
      foreach (ComponentParameterMapping parameterMapping in this.ParameterMappings)
      {
        // ID is skipped because every rebuild recreates it with the "<Auto>" column.
        if (!(parameterMapping.ComponentParameter == "ID"))
          ((ComponentSync.Core.Configuration.DataSourceTable) this.DataSourceTable).ParameterMappings.Add(parameterMapping.ComponentParameter, parameterMapping.TableColumn, parameterMapping.DataType, parameterMapping.IsRevisionParameter);
      }
    }

    /// <summary>
    /// Collects the whole mapping into one trace message, one line per property and per parameter
    /// mapping.
    /// </summary>
    private void LogMapping()
    {
      var info = new System.Text.StringBuilder();
      info.AppendLine("   ComponentCategory: " + this.ComponentCategory);
      info.AppendLine("   ComponentType: " + this.ComponentType);
      info.AppendLine("   ComponentTemplate: " + (this.ComponentTemplateInfo?.Name ?? "-"));
      info.AppendLine("   KeyParameter: " + this.KeyParameter);
      info.AppendLine("   Folder: " + this.FolderPath);
      info.AppendLine(string.Format("   LifeCycleDefinition: {0}", (object) this.LifeCycleDefinition));
      info.AppendLine(string.Format("   RevisionNamingScheme: {0}", (object) this.RevisionNamingScheme));
      info.AppendLine("   Parameter mappings:");
      foreach (ComponentParameterMapping parameterMapping in this.ParameterMappings)
        info.AppendLine(string.Format("      {0} - {1} (Source: {2}) [{3}], CreateRevision: {4}, Required: {5}", (object) parameterMapping.ComponentParameter, (object) parameterMapping.TableColumn, (object) parameterMapping.Source, (object) parameterMapping.DataType, (object) parameterMapping.IsRevisionParameter, (object) parameterMapping.IsRequired));
      this.log.Trace(string.Format("Mapping for table '{0}':\n{1}", (object) this.DataSourceTable, (object) info));
    }

    /// <summary>
    /// Walks the path from the root, passing an empty parent GUID for the first segment, and looks
    /// up each segment under the GUID of the one before. Example: "Parts\Resistors" finds "Parts"
    /// at the root, then "Resistors" under it. A leading, trailing or doubled backslash produces an
    /// empty segment, and that is looked up by its empty name.
    /// </summary>
    private bool DoesFolderExistOnServer(string folderPath)
    {
      string[] strArray = folderPath.Split('\\');
      string parentFolderGuid = string.Empty;
      foreach (string folderName in strArray)
      {
        IULB_Folder folderByName = this.ServerDataProvider.FindFolderByName(parentFolderGuid, folderName);
        // The first segment not found ends the walk with false, so none of the deeper segments are
        // queried.
        if (folderByName == null)
          return false;
        parentFolderGuid = folderByName.GetGUID();
      }
      return true;
    }
  }
}
