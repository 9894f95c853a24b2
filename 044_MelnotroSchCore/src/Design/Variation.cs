/*
 * Holds one component variation: designator, unique id, kind, alternate part and optional
 * alternate library link, plus a case-insensitive parameter map. It can be built from raw values,
 * from project VariationData, or copied, optionally under a new unique id, with the link and
 * parameters duplicated. IsSamePart and HasSameFootprint compare the alternate link's footprint
 * against the original one according to the variation kind.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.Data.Project;
using RT_Workspace;
using DataProject = Melnotro.Sch.Data.Project.Project;

namespace Melnotro.Sch.Core.Design;

#nullable enable
public class Variation
{
    public string Designator { get; }
    public string UniqueId { get; }
    public TVariationKind Kind { get; }
    public string AlternatePart { get; }
    public DataProject.AlternateLibraryLink? AlternateLibraryLink { get; }

    public PartDefinition? PartDefinition { get; set; }

    private readonly Dictionary<string, string> parameters = new(StringComparer.OrdinalIgnoreCase);

    public Variation(string designator, string uniqueId, TVariationKind kind, string alternatePart, DataProject.AlternateLibraryLink? alternateLibraryLink)
    {
        // A null or whitespace-only designator or alternate part is stored as an empty string.
        Designator = !string.IsNullOrWhiteSpace(designator) ? designator : string.Empty;
        UniqueId = uniqueId;
        Kind = kind;
        AlternatePart = !string.IsNullOrWhiteSpace(alternatePart) ? alternatePart : string.Empty;
        AlternateLibraryLink = alternateLibraryLink;
    }

    public Variation(Variation variation) : this(variation, variation.UniqueId)
    {
    }

    /// <summary>
    /// Copy constructor with custom unique id
    /// </summary>
    public Variation(Variation variation, string uniqueId)
    {
        Designator = variation.Designator;
        UniqueId = uniqueId;
        Kind = variation.Kind;
        AlternatePart = variation.AlternatePart;
        // The link is rebuilt through its copy constructor rather than shared with the source.
        AlternateLibraryLink = variation.AlternateLibraryLink != null
            ? new DataProject.AlternateLibraryLink(variation.AlternateLibraryLink)
            : null;
        foreach (var p in variation.parameters)
        {
            parameters.Add(p.Key, p.Value);
        }
    }

    public Variation(DataProject.VariationData variation) : this(variation.Designator, variation.UniqueId, variation.Kind, variation.AlternatePart, variation.AlternateLibraryLink)
    {
        // The data's parameters are copied into this instance's own case-insensitive dictionary.
        foreach (var p in variation.Parameters)
        {
            // The indexer, unlike Add, lets a later key that differs only in case overwrite an
            // earlier one.
            parameters[p.Key] = p.Value;
        }
    }

    public bool TryGetParameter(string parameterName, out string? parameter)
    {
        return parameters.TryGetValue(parameterName, out parameter);
    }

    public IReadOnlyDictionary<string, string> GetParameters()
    {
        return parameters;
    }

    public void AddParameter(string parameterName, string parameter)
    {
        // A null name becomes the empty key and a blank value is stored as an empty string.
        parameters[parameterName ?? string.Empty] = !string.IsNullOrWhiteSpace(parameter) ? parameter : string.Empty;
    }

    public bool IsSamePart(string? originalFootprint)
    {
        // Without an alternate link the variation always counts as the same part.
        if (AlternateLibraryLink == null)
        {
            return true;
        }

        // For DifferentPart and NotFitted an invalid link still counts as the same part; otherwise
        // the link's footprint must match or be compatible. Every other kind is treated as the
        // same part.
        return Kind switch
        {
            TVariationKind.TVK_DifferentPart => !AlternateLibraryLink.IsValid() ||
                                                AlternateLibraryLink.HasSameOrCompatibleFootprint(originalFootprint),
            TVariationKind.TVK_NotFitted => !AlternateLibraryLink.IsValid() ||
                                            AlternateLibraryLink.HasSameOrCompatibleFootprint(originalFootprint),
            _ => true,
        };
    }

    public bool HasSameFootprint(string? originalFootprint)
    {
        // Only a NotFitted variation with a link can report a matching footprint.
        return Kind == TVariationKind.TVK_NotFitted &&
               AlternateLibraryLink != null &&
               AlternateLibraryLink.HasSameOrCompatibleFootprint(originalFootprint);
    }
}
