/*
 * Wraps a PCB design rule as a workspace object. It holds the rule kind, two scope expressions,
 * attributes, description, name, unique id, owner document and the net classes the rule applies
 * to. A second constructor copies an existing rule with new scopes and an empty net class list.
 * Equals compares all these fields ignoring case, while the hash uses only the unique id, so equal
 * rules always hash alike. The width, via, topology and priority getters return constants rather
 * than stored values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.SignalCreator.Model;
using Pcbtypes;
using RT_Workspace;
using TRuleKind = RT_PCB.TRuleKind;

namespace Melnotro.Sch.Compilation.Adapters;

public class RuleAdapter : BaseAdapter, IRule, IEquatable<RuleAdapter>
{
    public RuleAdapter(Layer3Id id, TRuleKind ruleKind, string scope1Expression, string scope2Expression,
        string attributes, string description, string ruleName, string uniqueId, IDocument ownerDocument,
        IReadOnlyList<string> netClasses) : base(id)
    {
        this.ruleKind = ruleKind;
        this.scope1Expression = scope1Expression;
        this.scope2Expression = scope2Expression;
        this.attributes = attributes;
        this.description = description;
        this.ruleName = ruleName;
        this.uniqueId = uniqueId;
        this.ownerDocument = ownerDocument;
        this.netClasses = netClasses;
    }

    /// <summary>
    /// The copy gets an empty net class list. As a result, DoesBelongToNetClass on a copy is true
    /// only when strict is set.
    /// </summary>
    public RuleAdapter(Layer3Id id, RuleAdapter ruleAdapter, string scope1Expression, string scope2Expression) :
        base(id)
    {
        this.ruleKind = ruleAdapter.ruleKind;
        this.attributes = ruleAdapter.attributes;
        this.description = ruleAdapter.description;
        this.ruleName = ruleAdapter.ruleName;
        this.uniqueId = ruleAdapter.uniqueId;
        this.ownerDocument = ruleAdapter.ownerDocument;
        this.scope1Expression = scope1Expression;
        this.scope2Expression = scope2Expression;
        this.netClasses = new List<string>();
    }

    public static int Compare(RuleAdapter rule1, RuleAdapter rule2)
    {
        // Compares by the base adapter ordering first; the scopes only break ties.
        var compareResult = Compare((BaseAdapter) rule1, rule2);
        if (compareResult != 0)
        {
            return compareResult;
        }

        // The arguments are swapped here, so scope1 expressions sort in descending order while
        // scope2 below sorts ascending.
        compareResult = string.Compare(rule2.scope1Expression, rule1.scope1Expression, StringComparison.OrdinalIgnoreCase);
        if (compareResult != 0)
        {
            return compareResult;
        }

        return string.Compare(rule1.scope2Expression, rule2.scope2Expression, StringComparison.OrdinalIgnoreCase);
    }

    internal override IDMObjectType ObjectType()
    {
        return IDMObjectType.eRule;
    }

    public bool DoesBelongToNetClass(string netClassName, bool strict = false, bool excludeOtherMembers = false)
    {
        // With excludeOtherMembers set, the rule must name this class and no other.
        if (excludeOtherMembers && netClasses.Count > 1)
            return false;
        // With strict set, a rule with no net classes matches any name. Otherwise the name must
        // appear in the list ignoring case; for example, "power" matches ["Power"] but not an
        // empty list.
        return (strict && netClasses.Count == 0) || netClasses.Any(netClass => netClass.Equals(netClassName, StringComparison.OrdinalIgnoreCase));
    }

    public bool GetDefinedByLogicalDocument()
    {
        return definedByLogicalDocument;
    }

    public void SetDefinedByLogicalDocument(bool value)
    {
        definedByLogicalDocument = value;
    }

    public override bool Equals(object obj)
    {
        if (obj is RuleAdapter defaultIo)
        {
            return Equals(defaultIo);
        }

        return false;
    }

    public bool Equals(RuleAdapter other)
    {
        // SequenceEqual makes the order of net classes matter, so ["A","B"] and ["B","A"] are not
        // equal. The owner document and definedByLogicalDocument are not compared.
        return other != null
            && this.ruleKind == other.ruleKind
            && string.Equals(this.scope1Expression, other.scope1Expression, StringComparison.OrdinalIgnoreCase)
            && string.Equals(this.scope2Expression, other.scope2Expression, StringComparison.OrdinalIgnoreCase)
            && string.Equals(this.attributes, other.attributes, StringComparison.OrdinalIgnoreCase)
            && string.Equals(this.description, other.description, StringComparison.OrdinalIgnoreCase)
            && string.Equals(this.ruleName, other.ruleName, StringComparison.OrdinalIgnoreCase)
            && string.Equals(this.uniqueId, other.uniqueId, StringComparison.OrdinalIgnoreCase)
            && this.netClasses.SequenceEqual(other.netClasses, StringComparer.OrdinalIgnoreCase);
    }

    public override int GetHashCode()
    {
        //Hashcode used for logical equal check!
        return StringComparer.OrdinalIgnoreCase.GetHashCode(uniqueId ?? string.Empty);
    }

    public override IntPtr DM_ObjectAdress()
    {
        // Requires all four strings to be non-null, otherwise GetHashCode throws
        // NullReferenceException. The address is the sum of their hash codes.
        return new IntPtr(ruleName.GetHashCode()
                          + scope1Expression.GetHashCode()
                          + scope2Expression.GetHashCode()
                          + uniqueId.GetHashCode());
    }

    public override string DM_LongDescriptorString()
    {
        // The long descriptor is the description string itself, which may be null.
        return DM_Description();
    }

    public override IDocument DM_OwnerDocument()
    {
        return ownerDocument;
    }

    public override TWorkspaceObjectId DM_ObjectKind()
    {
        return TWorkspaceObjectId.eWO_PcbRules;
    }

    public int DM_RuleKind()
    {
        return (int) ruleKind;
    }

    public string DM_Scope1Expression()
    {
        return scope1Expression;
    }

    public string DM_Scope2Expression()
    {
        return scope2Expression;
    }

    public int DM_MaxWidth()
    {
        return 0;
    }

    public int DM_MinWidth()
    {
        return 0;
    }

    public int DM_PreferedWidth()
    {
        return 0;
    }

    public int DM_ViaHole()
    {
        return 0;
    }

    public int DM_ViaWidth()
    {
        return 0;
    }

    public int DM_MinViaHole()
    {
        return 0;
    }

    public int DM_MaxViaHole()
    {
        return 0;
    }

    public int DM_MinViaWidth()
    {
        return 0;
    }

    public int DM_MaxViaWidth()
    {
        return 0;
    }

    public int DM_ViaStyle()
    {
        return 3;
    }

    public int DM_Topology()
    {
        return 0;
    }

    public int DM_Priority()
    {
        return 0;
    }

    public int DM_RoutingLayers(int argIndexLayer)
    {
        return 0;
    }

    public string DM_Attributes()
    {
        return attributes;
    }

    public string DM_Description()
    {
        return description;
    }

    public string DM_RuleName()
    {
        return ruleName;
    }

    public string DM_UniqueId()
    {
        return uniqueId;
    }

    private readonly TRuleKind ruleKind;
    private readonly string scope1Expression;
    private readonly string scope2Expression;
    private readonly string attributes;
    private readonly string description;
    private readonly string ruleName;
    private readonly string uniqueId;

    private readonly IDocument ownerDocument;
    private readonly IReadOnlyList<string> netClasses;

    //Logical doc was mark as TRUE, as last one
    //Actually this flag is for compare. If generated by logical document we avoid add it second time
    private bool definedByLogicalDocument;
}
