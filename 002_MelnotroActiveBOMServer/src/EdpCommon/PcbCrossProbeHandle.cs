/*
 * Finds components on the project's loaded PCB documents that match a predicate. Each match is
 * wrapped as a cross-probe target that opens its board and probes the component.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.Classes;
using RT_Workspace;

namespace Melnotro.ActiveBOM.Server.EdpCommon
{
    public class PcbCrossProbeHandle : CrossProbeHandle
    {
        private readonly IDocument document;
        private readonly IComponent component;

        public string DocumentDisplayName => document.DM_FileName();

        public static IEnumerable<PcbCrossProbeHandle> ForOpenPCBs(IProject project,
            System.Predicate<IComponent> componentPredicate)
        {
            // Logical documents are filtered again by kind after the query, and PCB documents that
            // are not loaded are skipped.
            IEnumerable<IDocument> pcbDocs = project.GetLogicalDocuments(new[] { "PCB" })
                .ToList()
                .Where(d => d.DM_DocumentKind() == "PCB");

            foreach (IDocument doc in pcbDocs)
            {
                if (doc.DM_DocumentIsLoaded())
                {
                    // Boards that need it are scrap compiled before their components are
                    // enumerated.
                    if (doc.DM_NeedsScrapCompile())
                    {
                        doc.DM_ScrapCompile(true);
                    }

                    foreach (IComponent pcbComponent in doc.GetComponents())
                    {
                        if (componentPredicate(pcbComponent))
                        {
                            yield return new PcbCrossProbeHandle(doc, pcbComponent);
                        }
                    }
                }
            }
        }

        public PcbCrossProbeHandle(IDocument document, IComponent component)
        {
            this.component = component;
            this.document = document;
        }

        public override bool TryNavigate()
        {
            OpenDocument(document);
            // Always reports success once the probe call returns.
            component.DM_DoCrossProbe();
            return true;
        }
    }
}
