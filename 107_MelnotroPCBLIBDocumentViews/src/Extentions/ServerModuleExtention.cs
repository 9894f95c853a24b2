/*
 * Reports whether a server module has an open document whose kind is PCB, compared
 * case-insensitively. It walks the documents by index and stops at the first match. A null server
 * gives false.
 */
namespace Melnotro.PCBLIB.DocumentViews.Extentions
{
    using RT_ClientServerInterface;

    public static class ServerModuleExtention
    {
        public static bool IsPcbDocumentOpen(this IServerModule server)
        {
            bool result = false;
            if (server != null)
            {
                int total = server.GetDocumentCount();
                for (int index = 0; index < total; index++)
                {
                    if (server.GetDocuments(index).GetKind().Equals("PCB", System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }
    }
}
