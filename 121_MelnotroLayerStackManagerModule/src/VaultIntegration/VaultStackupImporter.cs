/*
 * Reads stackup document data from the vault. It builds on the vault helpers in VaultIOBase and
 * keeps the serializer passed in by VaultStackupDataProvider.
 */
using System.IO;
using Melnotro.LayerStackManager.Services;
using Rt_EDesignData;
using Rt_SolutionRepos;
using Rt_VcsWeb;
using RTCoreFoundation_dotnet;
using Path = System.IO.Path;
using CObject = RTCoreFoundation_dotnet.CObject;
using IResult = RT_ClientServerInterface.IResult;
using Melnotro.LayerStackManager.Implementation;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Interactivity;
using Rt_ProjMgrCoreInterfaces;
using Rt_EDMS;
using Rt_ProjMgrDataItems;
using System.Windows;
using System.IO.Compression;
using Melnotro.Composite.Vault;

namespace Melnotro.LayerStackManager.Module.VaultIntegration
{
    internal class VaultStackupImporter : VaultIOBase
    {
        public VaultStackupImporter(LayerStackManagerDxpModule dxpModule, IStackupDocumentDataSerializer serializer)
            : base(dxpModule)
        {
            this.Serializer = serializer;
        }

        /// <summary>
        /// The same serializer instance the data provider uses, so imported data uses that
        /// provider's serializer.
        /// </summary>
        private IStackupDocumentDataSerializer Serializer { get; }
    }
}
