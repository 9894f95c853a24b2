/*
 * Answers repository queries for EDMS implementation data: the dialog caption, model sources and
 * current part info. The ImplementationData property casts with as, so every member except the
 * caption needs an EdmsImplementationData.
 */
using System;
using System.Threading.Tasks;
using SimModel.DataModels.ImplementationsData;
using SimModel.DataModels.ImplementationsData.EDMSImplementationsData;
using SimModel.Models;
using SimModel.Models.Parts;
using Melnotro.Edp.UI;
using Melnotro.Edp.UI.Controls;
using Melnotro.Edp.UI.Helpers.SCH;

namespace SimModel.Repositories.EdmsRepositories
{
    public class EdmsRepository : BaseRepository
    {
        public EdmsRepository(ImplementationData implementationData)
        : base(implementationData)
        {
        }

        protected EdmsImplementationData ImplementationData => base.ImplementationData as EdmsImplementationData;

        public override string GetDialogCaption()
        {
            // A missing item revision makes the chain yield null, which concatenation turns into a
            // bare "Pin Mapping for ".
            return "Pin Mapping for " + ImplementationData?.ItemRevision?.GetHRID();
        }

        public override string GetModelFoundInPath(string modelName)
        {
            return GetModelSourceImpl(modelName);
        }

        protected override string GetModelSource(IImplementationDataSource dataSource)
        {
            return GetModelSourceImpl(dataSource?.ModelName);
        }

        public override async Task<SchPartInfo> GetCurrentPartInfo(PartModel part)
        {
            return await GetCurrentPartInfo(part, ImplementationData.SchComp);
        }

        /// <summary>
        /// A null or empty name gives an empty string. Any other name returns the implementation
        /// file's model file name, whatever that name is.
        /// </summary>
        private string GetModelSourceImpl(string modelName)
        {
            if (string.IsNullOrEmpty(modelName))
            {
                return string.Empty;
            }
            return ImplementationData.ImplFile.GetModelFilename();
        }
    }
}
