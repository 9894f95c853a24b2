/*
 * Fetches the attribute unit list from the Alnevio service with compression turned on. It maps
 * each entry to the engine's AttributeUnit, turning ids into strings.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Alnevio;
using Melnotro.Alnevio.Dto;
using Melnotro.Edp.PartSearch.Engine.Interfaces;
using AttributeUnit = Melnotro.Edp.PartSearch.Engine.Interfaces.AttributeUnit;

namespace Melnotro.Edp.PartSearch.Engine.DxpServerSdk
{
    public class PartSearchUnitsSource : IPartSearchUnitsSource
    {
        public IEnumerable<AttributeUnit> GetUnits()
        {
            using (var client = new AlnevioClient())
            {
                client.EnableCompression = true;

                // The request runs before the client is disposed, but the Select is deferred and
                // runs only when the caller enumerates. A missing ParentId becomes an empty
                // string.
                return
                    client.GetAttributeUnitForMelnotroRequest(new RequestGetAttributeUnitForMelnotro())
                          .AttributeUnits.Select(x => new AttributeUnit {
                              Name = x.Name,
                              Aliases = x.Alias,
                              Id = x.Id.ToString(),
                              ParentId = x.ParentId?.ToString() ?? string.Empty,
                              Conversion = x.Conversion
                          }
                        );
            }
        }
    }
}
