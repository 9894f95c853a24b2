/*
 * Directive that sorts its parameters by name into rules and net classes, and takes its
 * orientation from parameter-set data.
 */
namespace Melnotro.Sch.Core.Design;

using System.Collections.Generic;
using System;
using RT_SchDataModel;

public class ParameterSet : DirectiveObject
{
    public new ISchDataParameterSet? SchData => base.SchData as ISchDataParameterSet;

    private readonly List<Parameter> rules = new List<Parameter>();
    private readonly List<Parameter> netClasses = new List<Parameter>();

    public ParameterSet(Layer2Id id, Point location, List<Parameter> parameters)
        : base(id, location)
    {
        // Names are compared without regard to case, and other names are dropped. Example:
        // parameters named "rule", "ClassName" and "Width" give one rule and one net class, and
        // Width is not kept.
        foreach (Parameter parameter in parameters)
        {
            if ("Rule".Equals(parameter.Name, StringComparison.OrdinalIgnoreCase))
            {
                this.rules.Add(parameter);
            }
            else if ("ClassName".Equals(parameter.Name, StringComparison.OrdinalIgnoreCase))
            {
                this.netClasses.Add(parameter);
            }
        }
    }

    public ParameterSet(ParameterSet parameterSet)
        : base(parameterSet)
    {
        // The copy gets new lists that hold the same Parameter objects.
        this.rules.AddRange(parameterSet.rules);
        this.netClasses.AddRange(parameterSet.netClasses);
    }

    public IReadOnlyList<Parameter> GetRules()
    {
        return this.rules;
    }

    public IReadOnlyList<Parameter> GetNetClasses()
    {
        return this.netClasses;
    }

    public override Rt_Schematic.TObjectId GetDirectiveType()
    {
        return Rt_Schematic.TObjectId.eParameterSet;
    }

    public override void Accept(ISchObjectVisitor visitor)
    {
        visitor.Visit(this);
    }

    public override void SetSchData(ISchDataGraphicalObject newSchData)
    {
        base.SetSchData(newSchData);

        // Data that is not parameter-set data leaves the orientation unchanged.
        if (this.SchData is not null)
        {
            this.Orientation = this.SchData.GetOrientation();
        }
    }
}
