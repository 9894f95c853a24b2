/*
 * Holds the outcome of comparing two compilations. Equal starts true, so a fresh instance reports
 * equality with all lists empty. The nine get-only lists form one added, updated and removed
 * triple each for objects, pins and parts, and they are filled in place rather than replaced.
 */
using System.Collections.Generic;
using Melnotro.Sch.SignalCreator.Model;

namespace Melnotro.Sch.Compilation.ModelUtils
{
    public class ComparisonResult
    {
        public bool Equal { get; set; } = true;

        public List<Layer3Id> AddedObjectsOccurrencesIds { get; } = new List<Layer3Id>();
        public List<Layer3Id> UpdatedObjectsOccurrencesIds { get; } = new List<Layer3Id>();
        public List<Layer3Id> RemovedObjectsOccurrencesIds { get; } = new List<Layer3Id>();

        public List<Layer3Id> AddedPinsOccurrencesIds { get; } = new List<Layer3Id>();
        public List<Layer3Id> UpdatedPinsOccurrencesIds { get; } = new List<Layer3Id>();
        public List<Layer3Id> RemovedPinsOccurrencesIds { get; } = new List<Layer3Id>();

        public List<Layer3Id> AddedPartsOccurrencesIds { get; } = new List<Layer3Id>();
        public List<Layer3Id> UpdatedPartsOccurrencesIds { get; } = new List<Layer3Id>();
        public List<Layer3Id> RemovedPartsOccurrencesIds { get; } = new List<Layer3Id>();
    }
}
