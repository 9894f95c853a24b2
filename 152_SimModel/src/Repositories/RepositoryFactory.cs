/*
 * Builds an IRepository from one of two kinds of input. A schematic implementation and component
 * become a filled SchImplementationData inside a SchRepository that keeps the edit context. An
 * implementation file with its item revision, vault, model file name, map string and excluded
 * parts becomes a filled EdmsImplementationData inside an EdmsRepository.
 */
using SimModel.DataModels.ImplementationsData.EDMSImplementationsData;
using Rt_EDMS;
using IntegratedLibrary;
using RT_IntegratedLibrary;
using Rt_Sys;
using Rt_Ctrl;
using SimModel.DataModels.ImplementationsData.SchImplementationsData;
using Rt_Schematic;

namespace SimModel.Repositories
{
    public static class RepositoryFactory
    {
        public static IRepository GetRepository(ISch_Implementation implementation, ISch_Component component, TModelEditContext context)
        {
            var implData = new SchImplementationData(implementation, component);
            // FillImplementationData runs before the repository is built, so the repository always
            // gets data that has already been filled.
            implData.FillImplementationData();

            return new SchRepositories.SchRepository(implData, context);
        }
        public static IRepository GetRepository(IImplementationFile implementationFile, IULB_ItemRevision itemRevision, ISch_Component schComp, IEDMS_Vault vault, string modelFileName, string mapAsString, string excludedParts)
        {
            var implData = new EdmsImplementationData(implementationFile, itemRevision, schComp, vault, modelFileName, mapAsString, excludedParts);
            implData.FillImplementationData();

            return new EdmsRepositories.EdmsRepository(implData);
        }
    }
}
