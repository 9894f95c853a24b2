/*
 * Places vault simulation models into a schematic, either directly or by drag and drop. PlaceAsync
 * starts the LibraryInterface server and checks the document kind and model revision GUID. It then
 * runs PlaceModel synchronously and returns the bool in a completed task. The drag path awaits the
 * placement info and builds a DragDropServerModel from it and the drag details, converting the
 * model revision through IUlbConverter.
 */
using System.Threading.Tasks;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews;
using Melnotro.Edp.Search.Common.X2.DragDropObjects;
using DXP;
using EDP;
using RT_DragDrop;
using RT_DragDrop2;
using RT_LibraryInterface;

namespace Melnotro.Edp.Search.Common.X2
{
    /// <summary>
    /// Provides API for server model placement
    /// </summary>
    public sealed class ServerModelPlacer : AbstractComponentPlacer<ServerModelPlacementInfo>
    {
        private IUlbConverter ulbConverter;

        public ServerModelPlacer(IUlbConverter ulbConverter)
        {
            this.ulbConverter = ulbConverter;
        }
        
        /// <summary>
        /// Not async, so exceptions from conversion or the library call reach the caller directly
        /// instead of being stored in the task.
        /// </summary>
        public override Task PlaceAsync(ServerModelPlacementInfo info)
        {
            DXP.GlobalVars.Client.StartServer("LibraryInterface");

            string kind = GetDocumentKind();
            if (!IsPlacementPosible(kind))
                return Task.FromResult(false);
            if (info.ModelRevisionGuid == null)
                return Task.FromResult(false);

            return Task.FromResult(PlaceModel(info, kind));
        }

        protected override async Task<IDragDropObject> GetDragDropObjectAsync(Task<ServerModelPlacementInfo> info, DragAndDropDetails dragAndDropDetails)
        {
            return await CreateDragDropObject(info, dragAndDropDetails);
        }

        /// <summary>
        /// Waits for the info before returning a fully filled object. A faulted info task rethrows
        /// its exception at the await.
        /// </summary>
        private async Task<IDragDropServerModel> CreateDragDropObject(Task<ServerModelPlacementInfo> info, DragAndDropDetails dragAndDropDetails)
        {
            var taskInfo = await info;
            return new DragDropServerModel(dragAndDropDetails.DragImage, dragAndDropDetails.SourceElement, ulbConverter.AluRevisionToUlb(taskInfo.ModelRevision), taskInfo.ServerGuid, taskInfo.ServerName, StartTimeAsParameters(taskInfo), taskInfo.ModelKind, taskInfo.IsOfflineMode);
        }

        /// <summary>
        /// Accepts only schematic documents whose ModelPreview is a SimPreview; a null preview also
        /// fails the is check. Any other case returns false without calling the library.
        /// </summary>
        private bool PlaceModel(ServerModelPlacementInfo info, string kind)
        {
            if (kind != SchKind)
                return false;
            if (!(info.ModelPreview is SimPreview))
                return false;

            var libraryInterface = EDP.Utils.GetLibraryInterface();
            if (libraryInterface == null)
                return false;

            var modelRevision = ulbConverter.AluRevisionToUlb(info.ModelRevision);
            return libraryInterface.PlaceSimModelIntoSchematic(info.ServerGuid, info.ServerName, modelRevision, info.IsOfflineMode, StartTimeAsParameters(info));
        }
    }
}
