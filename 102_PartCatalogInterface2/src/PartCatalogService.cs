/*
 * Typed client for the IPartCatalogService contract; its constructor passes the endpoint address
 * and WCF binding unchanged to BaseClientService.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;

using Melnotro.SDK;
using PartCatalog.Contracts;
using DXP;
using Melnotro.SDK.Interfaces;

namespace PartCatalogInterface2 {
    /// <summary>
    /// Provides communication with the wcf service
    /// </summary>
    internal class PartCatalogService : BaseClientService<IPartCatalogService> {
        public PartCatalogService(string urlAddress, Binding binding) : base(urlAddress, binding) {

        }
    }
}
