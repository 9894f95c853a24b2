/*
 * Holds validation issues, both as a whole list and narrowed to one given component.
 */
using System.Collections.Generic;
using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Validation
{
	public interface IBomIssueSet
    {
		IReadOnlyList<IBomComponentIssue> All { get; }
		IReadOnlyList<IBomComponentIssue> For(IBomComponent component);
	}
}
