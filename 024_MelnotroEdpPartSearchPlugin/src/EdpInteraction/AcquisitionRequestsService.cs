/*
 * Keeps manufacturer parts in an in-memory map under freshly generated GUID strings, so a part can
 * be handed off by id and fetched later. NewRequest stores the part and returns its id;
 * GetAndRemoveRequestData returns the part and deletes its entry, so each id yields its part only
 * once, and an unknown id gives null.
 */
using System;
using System.Collections.Generic;
using Melnotro.Edp.PartSearch.Engine.Interfaces;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.PartSearch.Plugin.EdpInteraction
{
    public class AcquisitionRequestsService : IAcquisitionRequestsService
    {
        private readonly Dictionary<string, ManufacturerPart> requests = new Dictionary<string, ManufacturerPart>();

        public string NewRequest(ManufacturerPart part)
        {
            var newRequestId = Guid.NewGuid().ToString();
            requests[newRequestId] = part;

            return newRequestId;
        }

        public ManufacturerPart GetAndRemoveRequestData(string requestId)
        {
            if (!requests.ContainsKey(requestId))
            {
                return null;
            }

            var data = requests[requestId];
            requests.Remove(requestId);

            return data;
        }
    }
}
