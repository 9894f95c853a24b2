/*
 * Shared base for duplicate-component violations, Info level by default. It fixes the short
 * description and offers two helpers that turn component IDs into text: one capped at a few
 * entries, one complete.
 */
using LibraryMigrator.Contracts.Violations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LibraryMigrator.Engine.Violations
{
    public abstract class ViolationComponentIsDuplicatedBase : ViolationComponentBase
    {
        /// <summary>
        /// Largest number of IDs the capped helper lists before summarising the rest as a count.
        /// </summary>
        private const int ShortComponentIdMaxCount = 5;
        protected override ViolationLevel DefaultLevel => ViolationLevel.Info;
        public override string ShortDescription => "Component is duplicated.";

        public ViolationComponentIsDuplicatedBase(ServerComponent component, ViolationLevel? level) : base(component, level) { }

        protected string PrepareShortComponentIdsInfo(IEnumerable<string> componentIds)
        {
            string componentsInfo = string.Join(", ", componentIds.Take(ShortComponentIdMaxCount));
            // Counts the IDs beyond the cap, floored at zero. Seven IDs give "A, B, C, D, E and 2
            // others", six give "... and 1 another", and five or fewer add nothing.
            int leftComponentsCount = Math.Max(componentIds.Count() - ShortComponentIdMaxCount, 0);
            if (leftComponentsCount > 0)
            {
                string moreInfo = string.Format("{0} {1}", leftComponentsCount, leftComponentsCount == 1 ? "another" : "others");
                componentsInfo += string.Format(" and {0}", moreInfo);
            }
            return componentsInfo;
        }

        protected string PrepareFullComponentIdsInfo(IEnumerable<string> componentIds)
        {
            return string.Join(", ", componentIds);
        }
    }
}
