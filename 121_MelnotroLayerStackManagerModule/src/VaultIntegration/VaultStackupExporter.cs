/*
 * Writes stackup document data to the vault. It builds on the vault helpers in VaultIOBase and
 * keeps the serializer passed in by VaultStackupDataProvider.
 */
using System.IO;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Interactivity;
using Melnotro.LayerStackManager.Implementation;
using Melnotro.LayerStackManager.Services;
using Rt_EDesignData;
using Rt_EDMS;
using Rt_ProjMgrCoreInterfaces;
using Rt_ProjMgrDataItems;
using Rt_SolutionRepos;
using Rt_VcsWeb;
using RTCoreFoundation_dotnet;
using CObject = RTCoreFoundation_dotnet.CObject;
using IResult = RT_ClientServerInterface.IResult;
using Path = System.IO.Path;

namespace Melnotro.LayerStackManager.Module.VaultIntegration
{
    internal class VaultStackupExporter : VaultIOBase
    {
        public VaultStackupExporter(LayerStackManagerDxpModule dxpModule, IStackupDocumentDataSerializer serializer)
            : base(dxpModule)
        {
            this.Serializer = serializer;
        }

        /// <summary>
        /// The same serializer instance the data provider uses, so exported data uses that
        /// provider's serializer.
        /// </summary>
        private IStackupDocumentDataSerializer Serializer { get; }
    }
}
