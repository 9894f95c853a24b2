using System.Collections.Generic;
using System.Linq;
using Melnotro.BOM;
using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Validation
{
  /// <summary>Represents a set of <see cref="IBomComponentIssue"/> instances.</summary>
    public class BomIssueSet : IBomIssueSet
    {
        /// <summary>Initializes a new instance of the <see cref="BomIssueSet"/> class.</summary>
        public BomIssueSet()
        {
            all = new List<IBomComponentIssue>();
        }

        /// <summary>Assigns the issues in this collection to the given <see cref="issues"/>.</summary>
        /// <param name="issues">The collection of issues to assign to this set.</param>
        public void Assign(IEnumerable<IBomComponentIssue> issues)
        {
            all.Assign(issues);
        }

        /// <summary>The collection of <see cref="IBomComponentIssue"/> instances.</summary>
        public IReadOnlyList<IBomComponentIssue> All
        {
            // Returns a read-only wrapper over the live list, so a later Assign is visible to
            // anyone already holding it.
            get { return all.AsReadOnly(); }
        }

        /// <summary>The collection of <see cref="IBomComponentIssue"/> instances applicable to given component.</summary>
        /// <param name="component">The <see cref="IBomComponent"> component</see> to retreive the collection of issues for.</param>
        public IReadOnlyList<IBomComponentIssue> For(IBomComponent component)
        {
            // Components are matched by reference, so an equal copy of a component does not match;
            // the result is a snapshot taken at call time.
            return all.Where(issue => issue.Component == component).ToList().AsReadOnly();
        }

        private readonly List<IBomComponentIssue> all; // stores all issues in the set
    } // BomIssueSet;
}
