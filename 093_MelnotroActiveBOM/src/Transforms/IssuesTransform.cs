/*
 * Writes each top-level component's validation result into two parameters. It fetches the schema's
 * issue set from the ActiveBomManager once, and for each component stores the highest issue
 * level's display name as "BOM Status" and the comma-joined issue descriptions as "BOM Status
 * Details".
 */
using System.Linq;
using Melnotro.ActiveBOM.Validation;
using Melnotro.BOM.Schema;
using Melnotro.BOM.Transforms;
using Melnotro.BOM.Validation;

namespace Melnotro.ActiveBOM.Transforms
{
    internal sealed class IssuesTransform : IBomSchemaTransform
    {
        public static IBomSchemaTransform Default => new IssuesTransform();

        private IssuesTransform()
        {
        }

        public IBomSchema TransformSchema(IBomSchema schema)
        {
            IBomIssueSet bomIssues = ((ActiveBomManager)schema.Manager).GetIssues(schema);

            foreach(IBomComponent c in schema.Components)
            {
                var issues = bomIssues.For(c);
                // With no issues, SummaryLevel gives Undefined, and the details text below becomes
                // an empty string.
                string statusText = issues.Select(r => r.Level).SummaryLevel().DisplayName();
                string issueText = string.Join(", ", issues.Select(i => i.Description));

                c.Parameters.SetParameter("BOM Status", statusText, BomParameterSource.Synced);
                c.Parameters.SetParameter("BOM Status Details", issueText, BomParameterSource.Synced);
            }

            return schema;
        }
    }
}
