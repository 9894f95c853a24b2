/*
 * Directive that is a parameter set and also picks out differential-pair parameters. The base
 * ParameterSet constructor first sorts the same list into rules and net classes. This constructor
 * then scans the list again for the pair-specific names, so one parameter list feeds both sets of
 * lists.
 */
namespace Melnotro.Sch.Core.Design;

using System.Collections.Generic;
using System;

public class DifferentialPair : ParameterSet
{
    private readonly Parameter? differentialPairParameter;
    private readonly List<Parameter> differentialPairNetClasses = new List<Parameter>();

    public DifferentialPair(Layer2Id id, Point location, List<Parameter> parameters)
        : base(id, location, parameters)
    {
        foreach (Parameter parameter in parameters)
        {
            // Names are compared without regard to case. If several parameters are named
            // DifferentialPair, the last one in the list is kept.
            if ("DifferentialPair".Equals(parameter.Name, StringComparison.OrdinalIgnoreCase))
            {
                this.differentialPairParameter = parameter;
            }
            else if ("DifferentialPairClassName".Equals(parameter.Name, StringComparison.OrdinalIgnoreCase))
            {
                this.differentialPairNetClasses.Add(parameter);
            }
        }
    }

    public DifferentialPair(DifferentialPair differentialPair)
        : base(differentialPair)
    {
        this.differentialPairParameter = differentialPair.differentialPairParameter;
        // The list is new, but it holds the same Parameter objects as the source.
        this.differentialPairNetClasses.AddRange(differentialPair.differentialPairNetClasses);
    }

    public Parameter? GetDifferentialPairParameter()
    {
        return this.differentialPairParameter;
    }

    public IReadOnlyList<Parameter> GetDifferentialPairNetClasses()
    {
        return this.differentialPairNetClasses;
    }

    public override void Accept(ISchObjectVisitor visitor)
    {
        visitor.Visit(this);
    }
}
