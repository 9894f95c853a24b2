/*
 * Gives hosts a factory entry point that builds a PartCatalog2, and names the four ways a part can
 * be chosen, numbered from 1.
 */
using System.Windows.Forms;

using Melnotro.SDK;
using Melnotro.SDK.Interfaces;

namespace PartCatalogInterface2
{
    /// <summary>
    /// Attempt at an Entry Class
    /// </summary>
    public interface IPartCatalog2Entry {
       object CreatePartCatalog2(DXP.IClient client);
    }
    public enum TPartChoiceType { pctAlnevio = 1, pctOdbcInternalId = 2, pctOdbcMpn = 3, pctUnlinkedMpn = 4 };

    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class PartCatalog2Entry : IPartCatalog2Entry
    {
        public object CreatePartCatalog2(DXP.IClient client)
        {
            // Each call returns a new PartCatalog2; the client argument is not passed on to it.
            return new PartCatalog2();
        }
    }
}
