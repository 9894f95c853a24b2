using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Sdk.DxpAppServer.Contracts.PlmPartSyncService;
using Melnotro.Sdk.DxpAppServer.ServiceDiscoveryProxy;

namespace Melnotro.Sdk.DxpAppServer
{
    public static partial class ClientUtils
    {
        /// <summary>The proxy for a service address: none for the local machine, else the system's.</summary>
        public static IWebProxy GetClienWebProxy(Uri uri)
        {
            return uri.IsLoopback ? null : WebRequest.DefaultWebProxy;
        }

        public static IWebProxy GetClienWebProxy(string url)
        {
            return GetClienWebProxy(new Uri(url));
        }

        /// <summary>Binding, address and name of the service at the URL.</summary>
        public static void GetClientBaseConfiguration(Uri uri, out Binding binding, out EndpointAddress address, out string serviceName)
        {
            binding = uri.Scheme == Uri.UriSchemeHttps
                ? new BasicHttpBinding(BasicHttpSecurityMode.Transport)
                : new BasicHttpBinding(BasicHttpSecurityMode.None);
            address = new EndpointAddress(uri);
            serviceName = uri.Segments.LastOrDefault()?.Trim('/');
        }
    }

    /// <summary>Client of the event dispatch service (EDS): queued notifications of a listener.</summary>
    public class EDSClient : ServiceClientBase
    {
        public EDSClient(string serviceUrl) : base(serviceUrl)
        {
        }

        public void RegisterEventListener(string listenerName, List<string> channels)
            => Call("EDS.RegisterListener", new Contracts.ElectronicsInformationSystemService.EdsListenerRequest { ListenerName = listenerName, Channels = channels });

        public void UnRegisterEventListener(string listenerName, List<string> channels)
            => Call("EDS.UnregisterListener", new Contracts.ElectronicsInformationSystemService.EdsListenerRequest { ListenerName = listenerName, Channels = channels });

        /// <summary>Up to maxCount unprocessed messages of the listener.</summary>
        public List<EDSQueueMessage> ReadEvents(int maxCount, string listenerName, string applicationGuid, string clientName, string machineName)
            => Call<List<EDSQueueMessage>>("EDS.ReadEvents", new { MaxCount = maxCount, ListenerName = listenerName, ApplicationGuid = applicationGuid, ClientName = clientName, MachineName = machineName });

        /// <summary>Marks messages as handled so they are not read again.</summary>
        public void ProcessEvents(List<string> messageIds) => Call("EDS.ProcessEvents", new { MessageIds = messageIds });
    }

    public class EDSQueueMessage
    {
        public string ID { get; set; }
        public string Channel { get; set; }
        public string Content { get; set; }
    }

    /// <summary>Client of the PLM part sync service: parts of a PLM instance pushed to the part catalog.</summary>
    public class PlmPartSyncClient : ServiceClientBase, IDisposable
    {
        public PlmPartSyncClient(string sessionId, string serviceUrl, string apiVersion) : base(serviceUrl)
        {
            SessionID = sessionId;
            ApiVersion = apiVersion;
        }

        public string ApiVersion { get; }

        public Task RemoveAllPartsAsync(string plmInstanceId, CancellationToken cancellationToken)
            => CallAsync<bool>("PlmPartSync.RemoveAllParts", new { PlmInstanceId = plmInstanceId }, cancellationToken);

        public Task<List<DTOPlmPartResult>> UploadPartAsync(string plmInstanceId, ICollection<DTOPlmPart> parts, CancellationToken cancellationToken)
            => CallAsync<List<DTOPlmPartResult>>("PlmPartSync.UploadParts", new { PlmInstanceId = plmInstanceId, Parts = parts }, cancellationToken);

        public void Dispose()
        {
        }
    }
}

namespace Melnotro.Sdk.DxpAppServer.Contracts.ElectronicsInformationSystemService
{
    internal class EdsListenerRequest
    {
        public string ListenerName { get; set; }
        public List<string> Channels { get; set; }
    }
}

namespace Melnotro.Sdk.DxpAppServer.Contracts.PlmPartSyncService
{
    public class DTOPlmPart
    {
        public string ManufacturerName { get; set; }
        public string MPN { get; set; }
        public DateTime LastSyncTime { get; set; }
        /// <summary>Further values ("description", "photoUrl", ...).</summary>
        public Dictionary<string, string> Parameters { get; set; }
        public IEnumerable<DTOSupplierItem> Suppliers { get; set; }
    }

    public class DTOSupplierItem
    {
        public string Name { get; set; }
        public string Sku { get; set; }
        public string Currency { get; set; }
        public string Url { get; set; }
        public string LastUpdated { get; set; }
        public DateTime LastUpdatedAt { get; set; }
        public Dictionary<string, string> Parameters { get; set; }
        public IEnumerable<DTOStockItem> StockItems { get; set; }
        public IEnumerable<DTOPriceItem> PriceItems { get; set; }
    }

    public class DTOStockItem
    {
        public string LocationName { get; set; }
        public decimal Quantity { get; set; }
    }

    public class DTOPriceItem
    {
        public int BreakQuantity { get; set; }
        public decimal Price { get; set; }
    }

    public class DTOPlmPartResult
    {
        public string ManufacturerName { get; set; }
        public string MPN { get; set; }
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}

namespace Melnotro.Sdk.DxpAppServer.ServiceDiscoveryProxy
{
    /// <summary>One service of the server: its kind ("VAULT", "IDS", ...) and address.</summary>
    public class EndPointInfo
    {
        public string ServiceKind { get; set; }
        public string ServiceUrl { get; set; }
    }

    /// <summary>Asks the server where its services are.</summary>
    public class ServiceDiscoverySoapClient
    {
        private readonly Client client;

        public ServiceDiscoverySoapClient(Binding binding, EndpointAddress remoteAddress)
        {
            client = new Client(remoteAddress.Uri.ToString());
        }

        public EndPointInfo[] GetServicesEndPoints(string sessionId)
        {
            client.SessionID = sessionId;
            return client.GetServicesEndPoints();
        }

        private class Client : ServiceClientBase
        {
            public Client(string url) : base(url)
            {
            }

            public EndPointInfo[] GetServicesEndPoints() => Call<EndPointInfo[]>("ServiceDiscovery.GetServicesEndPoints", null);
        }
    }
}
