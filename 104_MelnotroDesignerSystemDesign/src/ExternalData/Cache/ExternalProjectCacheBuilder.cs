/*
 * Reads an external project's logical documents into a new ExternalProjectCache. Build opens a
 * read session on the project's data model, walks each logical document, and ends the session in a
 * finally block. Each document is routed by its kind. System design documents are reopened by path
 * and read module by module. Schematic documents are read through their physical documents for
 * components and sheet symbols. Other kinds add nothing. Every item is turned into a block or a
 * component by the matching creator before it reaches the cache.
 */
using RT_Library;
using RT_Workspace;
using Melnotro.Designer.SystemDesign.Eco.Implementation;
using Melnotro.Designer.SystemDesign.External;
using Melnotro.Designer.SystemDesign.External.Edp;
using Melnotro.Designer.SystemDesign.External.IntegratedLibrary;
using Melnotro.Designer.SystemDesign.External.Sd;
using Melnotro.Designer.SystemDesign.ExternalData.SdObjectCreators.Edp;
using Melnotro.Designer.SystemDesign.ExternalData.SdObjectCreators.Sd;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Project;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;
using Rt_SystemDesign.Interfaces;
using Rt_UnifiedDataModel;
using Component = Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components.Component;

namespace Melnotro.Designer.SystemDesign.ExternalData.Cache
{
    internal static class ExternalProjectCacheBuilder
    {
        /// <summary>
        /// Only components that are functional blocks or connectors are taken, and all others are
        /// skipped. A component passing both tests becomes only a block, because the block test
        /// runs first.
        /// </summary>
        private static void FillCacheFromEdpDocumentComponents(IDocument edpDocument, ExternalProjectCache cache)
        {
            foreach (IComponent edpComponent in edpDocument.Components())
            {
                if (edpComponent.IsFunctionalBlock())
                {
                    FunctionalBlock functionalBlock = SdObjectCreators.Edp.FunctionalBlockCreator.CreateBlock(edpComponent);
                    cache.AddFunctionalBlock(functionalBlock);
                }
                else if (edpComponent.IsConnector())
                {
                    Component component = SdObjectCreators.Edp.ComponentCreator.CreateComponent(edpComponent);
                    cache.AddComponent(component);
                }
            }
        }

        /// <summary>
        /// Sheet symbols can contribute blocks only, never components.
        /// </summary>
        private static void FillCacheFromEdpDocumentSheetSymbols(IDocument edpDocument, ExternalProjectCache cache)
        {
            foreach (ISheetSymbol edpSheetSymbol in edpDocument.SheetSymbols())
            {
                if (edpSheetSymbol.IsFunctionalBlock())
                {
                    FunctionalBlock functionalBlock = SdObjectCreators.Edp.FunctionalBlockCreator.CreateBlock(edpSheetSymbol);
                    cache.AddFunctionalBlock(functionalBlock);
                }
            }
        }

        /// <summary>
        /// A module marked as a system yields one block. Its entries are scanned whatever the
        /// module flag is, and each entry marked as a system yields one component.
        /// </summary>
        private static void FillCacheFromSdModule(ISdModule sd_Module, ExternalProjectCache cache)
        {
            if (sd_Module.GetIsSystem()) // add functional block
            {
                FunctionalBlock functionalBlock = SdObjectCreators.Sd.FunctionalBlockCreator.CreateBlock(sd_Module);
                cache.AddFunctionalBlock(functionalBlock);
            }

            foreach (ISdModuleEntry sd_ModuleEntry in sd_Module.Entries())
            {
                if (sd_ModuleEntry.GetIsSystem())
                {
                    Component component = SdObjectCreators.Sd.ComponentCreator.CreateComponent(sd_ModuleEntry);
                    cache.AddComponent(component);
                }
            }
        }

        private static void FillCacheFromSdDocument(ISdDocument sd_Document, ExternalProjectCache cache)
        {
            foreach (ISdModule sd_Module in sd_Document.Modules())
            {
                FillCacheFromSdModule(sd_Module, cache);
            }
        }

        private static void FillCacheFromEdpDocument(IDocument edpDocument, ExternalProjectCache cache)
        {
            string edpDocumentKind = edpDocument.DM_DocumentKind();
            // Kinds are compared by exact, case-sensitive equality, so a kind string with other
            // casing matches neither branch and the document adds nothing.
            if (edpDocumentKind == "SdDoc")
            {
                // The system design document is loaded again by its full path through SdHelper,
                // instead of being read from the data-model document objects.
                var sd_Document = SdHelper.GetSdDocumentByPath(edpDocument.DM_FullPath());
                FillCacheFromSdDocument(sd_Document, cache);
                return;
            }
            if (edpDocumentKind == "SCH")
            {
                // One logical schematic document can map to several physical documents. For each
                // of them, components are read first and then sheet symbols, so blocks from
                // components come before blocks from sheet symbols.
                foreach (IDocument physicalDocument in edpDocument.PhysicalDocuments())
                {
                    FillCacheFromEdpDocumentComponents(physicalDocument, cache);
                    FillCacheFromEdpDocumentSheetSymbols(physicalDocument, cache);
                }

                return;
            }
        }

        /// <summary>
        /// sourceProject is only stored as the cache's key; the project to read is the one passed
        /// in.
        /// </summary>
        internal static ExternalProjectCache Build(IProject edpProject, string sourceProject)
        {
            ExternalProjectCache cache = new ExternalProjectCache(sourceProject);

            IUnifiedDataModel edpDataModel = edpProject.DM_DataModel();
            // The finally block ends the read session even when a creator throws. The exception
            // then leaves Build, and no partial cache is returned.
            edpDataModel.BeginRead();
            try
            {
                foreach (IDocument logicalDocument in edpProject.LogicalDocuments())
                {
                    FillCacheFromEdpDocument(logicalDocument, cache);
                }
            }
            finally
            {
                edpDataModel.EndRead();
            }

            return cache;
        }
    }
}
