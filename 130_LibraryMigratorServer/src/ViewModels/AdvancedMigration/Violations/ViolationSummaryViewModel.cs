/*
 * Summarizes a set of violations by ordering them from worst to least severe and keeping the worst
 * level for display and sorting. The constructor copies each pair into a new array in that order.
 * An empty collection gives the default ViolationLevel as the worst level and an empty Lines
 * array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Controls.Wpf;
using LibraryMigrator.Contracts.Violations;
using LibraryMigrator.Server.Utils;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Violations
{
    public class ViolationSummaryViewModel : NotifyPropertyChangedBase, IComparable<ViolationSummaryViewModel>
    {
        public ViolationSummaryViewModel(ICollection<ViolationPair> violations)
        {
            if (violations == null)
            {
                throw new ArgumentNullException(nameof(violations));
            }

            var ordered = violations.OrderByDescending(v => v.Level);

            // FirstOrDefault on an empty sequence yields a default ViolationPair, so WorstLevel
            // then holds default(ViolationLevel).
            this.WorstLevel = ordered.FirstOrDefault().Level;

            this.Lines = ordered.Select(v => new ViolationPair { Level = v.Level, Description = v.Description }).ToArray();
        }

        public ViolationLevel WorstLevel { get; }

        /// <summary>
        /// Ordered violations list. Violation with worst level come first.
        /// </summary>
        public ViolationPair[] Lines { get; }

        public bool IsViolation => this.WorstLevel != ViolationLevel.Ok;

        public int CompareTo(ViolationSummaryViewModel other)
        {
            // The comparison is reversed: when a list of these is sorted, summaries with higher
            // WorstLevel values come first. A null argument throws NullReferenceException.
            return other.WorstLevel.CompareTo(this.WorstLevel);
        }

        public override string ToString()
        {
            // Returns an empty string at level Ok, so summaries with no violation display as
            // blank.
            return this.WorstLevel == ViolationLevel.Ok ? string.Empty : this.WorstLevel.ToDescription();
        }
    }

    public struct ViolationPair
    {
        public ViolationLevel Level { get; set; }
        public string Description { get; set; }

        public override string ToString()
        {
            return $"[{this.Level}] {this.Description}";
        }
    }
}
