/*
 * Presents a directive (a ParameterSet, Probe or NoErc object) as a net item with a parameter
 * list. The parameters are built lazily on first use. They are gathered into a ParametersProvider
 * keyed by name, formula values are evaluated against the project, schematic and hierarchy path,
 * and then they are wrapped as sorted ParameterAdapters. Lookups by index, count or name all read
 * that one cached list. The NoErc-specific getters return neutral values (false, an empty list or
 * null) for any other directive type.
 */
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.Utils;
using RT_SchDataModel;
using RT_Workspace;
using Rt_Schematic;

namespace Melnotro.Sch.Compilation.Adapters
{
  public class NetItemDirectiveAdapter : NetItemAdapter
  {
    /// <summary>
    /// Filled once by CollectParameters on the first call to GetParameters, DM_Parameters,
    /// DM_ParameterCount, DM_GetParameterByName or DM_CalculateParameterValue. After that, later
    /// changes to the directive object do not show up in the list.
    /// </summary>
    private readonly Lazy<IReadOnlyList<ParameterAdapter>> parameters;

    protected ProjectAdapter Project { get; }

    public new ObjectInfo Info => base.Info as ObjectInfo;

    public DirectiveObject DirectiveObject { get; }

    public DirectiveDataAdapter DirectiveData { get; }

    public NetItemDirectiveAdapter(
      Layer3Id id,
      HierarchyPath hierarchyPath,
      ObjectInfo info,
      ProjectAdapter project,
      Func<Layer2Id, HierarchyPath, DocumentAdapter> ownerDocumentProvider,
      Func<BaseObjectInfo, string> idProvider,
      DirectiveObject directiveObject)
      : base(id, hierarchyPath, (BaseObjectInfo) info, ownerDocumentProvider, idProvider)
    {
      this.Project = project;
      this.DirectiveObject = directiveObject;
      this.DirectiveData = new DirectiveDataAdapter(this);
      this.parameters = new Lazy<IReadOnlyList<ParameterAdapter>>(new Func<IReadOnlyList<ParameterAdapter>>(this.CollectParameters));
    }

    /// <summary>
    /// Builds an adapter for another directive that shares the other adapter's hierarchy path,
    /// info, project and document provider. Its id provider returns string.Empty for any info.
    /// </summary>
    public NetItemDirectiveAdapter(
      Layer3Id id,
      NetItemDirectiveAdapter other,
      DirectiveObject directiveObject)
      : this(id, other.HierarchyPath, other.Info, other.Project, other.GetOwnerDocumentProvider(), (Func<BaseObjectInfo, string>) (_ => string.Empty), directiveObject)
    {
    }

    /// <summary>
    /// ParameterSet and Probe directives add their parameters and then have formulas evaluated.
    /// Other directive types add nothing in the switch. The final list holds one new
    /// ParameterAdapter with a fresh Layer3Id for each name in the provider's map, ordered by
    /// ParameterAdapter.Compare.
    /// </summary>
    private IReadOnlyList<ParameterAdapter> CollectParameters()
    {
      ParametersProvider parametersProvider = new ParametersProvider(this.DirectiveObject.GetDirectiveType(), this.GetCompilationType());
      switch (this.DirectiveObject)
      {
        case ParameterSet parameterSet:
          List<ParameterInfo> netClassParameters;
          List<ParameterInfo> ruleParameters;
          this.AddParametersFromParameterSet(parameterSet, parametersProvider, out netClassParameters, out ruleParameters);
          FormulaEvaluatorUtils.Evaluate(parametersProvider, this.Project.ProjectData, this.OwnerDocument.Schematic, this.HierarchyPath);
          // This runs after evaluation, so the net-class Values joined into the rule override are
          // whatever evaluation left in them.
          this.OverrideRuleParametersRawValuesIfRequired(netClassParameters, ruleParameters);
          break;
        case Probe probe:
          this.AddParametersFromProbe(probe, parametersProvider);
          FormulaEvaluatorUtils.Evaluate(parametersProvider, this.Project.ProjectData, this.OwnerDocument.Schematic, this.HierarchyPath);
          break;
      }
      List<ParameterAdapter> list = new List<ParameterAdapter>();
      foreach (KeyValuePair<string, ParameterInfo> keyValuePair in parametersProvider.Map)
        list.Add(new ParameterAdapter(Layer3Id.Create(), keyValuePair.Value, this, null));
      list.Sort((Comparison<ParameterAdapter>) ((first, second) => ParameterAdapter.Compare(first, second)));
      return (IReadOnlyList<ParameterAdapter>) list;
    }

    /// <summary>
    /// Both out lists stay null when the set has no net classes or no rules, and the rule override
    /// is skipped in that case. Net classes, then rules, then differential-pair entries go in
    /// through AddOrUpdate, so a later entry with the same name replaces an earlier one.
    /// </summary>
    private void AddParametersFromParameterSet(
      ParameterSet parameterSet,
      ParametersProvider parametersProvider,
      out List<ParameterInfo> netClassParameters,
      out List<ParameterInfo> ruleParameters)
    {
      netClassParameters = (List<ParameterInfo>) null;
      foreach (Parameter netClass in parameterSet.GetNetClasses())
      {
        ParameterInfo parameterInfo = new ParameterInfo(netClass.SchData, false);
        parametersProvider.AddOrUpdate(netClass.Name, parameterInfo);
        if (netClassParameters == null)
          netClassParameters = new List<ParameterInfo>();
        netClassParameters.Add(parameterInfo);
      }
      ruleParameters = (List<ParameterInfo>) null;
      foreach (Parameter rule in parameterSet.GetRules())
      {
        ParameterInfo parameterInfo = new ParameterInfo(rule.SchData, false);
        parametersProvider.AddOrUpdate(rule.Name, parameterInfo);
        if (ruleParameters == null)
          ruleParameters = new List<ParameterInfo>();
        ruleParameters.Add(parameterInfo);
      }
      // For differential pairs, the pair parameter and the pair's net classes are added after the
      // rules and can overwrite rule entries with the same names.
      if (parameterSet is DifferentialPair differentialPair)
      {
        parametersProvider.AddOrUpdate(differentialPair.GetDifferentialPairParameter().Name, new ParameterInfo(differentialPair.GetDifferentialPairParameter().SchData, false));
        foreach (Parameter differentialPairNetClass in differentialPair.GetDifferentialPairNetClasses())
          parametersProvider.AddOrUpdate(differentialPairNetClass.Name, new ParameterInfo(differentialPairNetClass.SchData, false));
      }
      // The remaining raw schematic parameters use TryAdd, so they never replace an entry already
      // added by name. Names recognised as directive parameter names are skipped entirely.
      foreach (ISchDataParameter schDataParameter in parameterSet.SchData.GetObjectsSafe<ISchDataParameter>())
      {
        string name = schDataParameter.GetName();
        if (!name.IsDirectiveParameterName())
          parametersProvider.TryAdd(name, new ParameterInfo(schDataParameter, false));
      }
    }

    private void AddParametersFromProbe(Probe probe, ParametersProvider parametersProvider)
    {
      foreach (Parameter parameter in probe.GetParameters())
        parametersProvider.AddOrUpdate(parameter.Name, new ParameterInfo(parameter.SchData, false));
      // Added last with AddOrUpdate, so the marker entry replaces any probe parameter that uses
      // the same key.
      parametersProvider.AddOrUpdate("Probe", new ParameterInfo("Probe", bool.TrueString));
    }

    /// <summary>
    /// Appends the joined net-class values to each rule's raw value and then escapes the whole
    /// string. For example, classes "A" and "B" give "ClassNames=A;B". A rule raw value "W=1"
    /// becomes "W=1|ClassNames=A;B" and then "W{}1[]ClassNames{}A;B". An empty raw value gives
    /// "ClassNames{}A;B" with no leading separator.
    /// </summary>
    private void OverrideRuleParametersRawValuesIfRequired(
      IReadOnlyList<ParameterInfo> netClassParameters,
      IReadOnlyList<ParameterInfo> ruleParameters)
    {
      if (netClassParameters == null || ruleParameters == null)
        return;
      string str = "ClassNames=" + string.Join(";", netClassParameters.Select<ParameterInfo, string>((Func<ParameterInfo, string>) (netClassParameter => netClassParameter.Value)));
      foreach (ParameterInfo ruleParameter in (IEnumerable<ParameterInfo>) ruleParameters)
      {
        string rawValue = ruleParameter.RawValue;
        // The Replace calls act on the whole combined string, so any '|' or '=' already in the
        // rule's raw value is escaped as well.
        string overrideRawValue = ("{0}{1}{2}".ToFormat((object) rawValue, rawValue.Length != 0 ? (object) "|" : (object) string.Empty, (object) str)).Replace("|", "[]").Replace("=", "{}");
        ruleParameter.SetOverrideRawValue(overrideRawValue);
      }
    }

    internal override IDMObjectType ObjectType() => IDMObjectType.eDirective;

    public IReadOnlyList<ParameterAdapter> GetParameters() => this.parameters.Value;

    public bool IsNoErc() => this.DirectiveObject is NoErc;

    public bool GetSuppressAll() => this.DirectiveObject is NoErc directiveObject && directiveObject.GetSuppressAll();

    /// <summary>
    /// Returns a new list on every call. It is empty unless the directive is a NoErc.
    /// </summary>
    public List<string> GetErrorKindSetToSuppress()
    {
      List<string> stringList = new List<string>();
      if (this.DirectiveObject is NoErc directiveObject)
        stringList.AddRange((IEnumerable<string>) directiveObject.GetErrorKindSetToSuppress());
      return stringList;
    }

    public string GetConnectionPairsToSuppress() => !(this.DirectiveObject is NoErc directiveObject) ? (string) null : directiveObject.GetConnectionPairsToSuppress();

    /// <summary>
    /// Indexes the cached list directly, so an index outside 0..DM_ParameterCount()-1 throws.
    /// </summary>
    public override IParameter DM_Parameters(int argIndex) => (IParameter) this.parameters.Value[argIndex];

    public override int DM_ParameterCount() => this.parameters.Value.Count;

    public override string DM_ObjectKindString() => this.IsNoErc() ? "No ERC" : base.DM_ObjectKindString();

    public override string DM_CalculateParameterValue(IParameter argParameter) => this.GetCalculatedParameterValue(argParameter, this.GetObjectId(), this.parameters.Value, this.Project.ProjectData, this.OwnerDocument.Schematic, this.HierarchyPath);

    public override TWorkspaceObjectId DM_ObjectKind() => (TWorkspaceObjectId) 69;

    public override string DM_GetStringParameterValue(string argParameterName) => DM_GetParameterByName(argParameterName)?.DM_Value();

    /// <summary>
    /// Matches the name ignoring case and returns the first match in sorted order, or null. In that
    /// case DM_GetStringParameterValue also returns null.
    /// </summary>
    public override IParameter DM_GetParameterByName(string argParameterName) => (IParameter) this.parameters.Value.FirstOrDefault<ParameterAdapter>((Func<ParameterAdapter, bool>) (p => string.Equals(p.DM_Name(), argParameterName, StringComparison.OrdinalIgnoreCase)));

    public override ISchDataObject GetSourceObject()
    {
      switch (this.DirectiveObject)
      {
        case NoErc noErc:
          return noErc.SchData;
        case ParameterSet parameterSet:
          return parameterSet.SchData;
        case Probe probe:
          return probe.SchData;
        default:
          return (ISchDataObject) null;
      }
    }

    public override string DM_ParentID() => (string) null;

    public override bool DM_IsInferredFromHarness() => UDMUtils.IsInferredFromHarness((BaseObjectInfo) this.Info);
  }
}
