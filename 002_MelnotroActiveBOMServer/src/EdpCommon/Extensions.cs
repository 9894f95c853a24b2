/*
 * Adds enumeration of a document's components, access to the cross select preference and the text
 * form of item manager actions.
 */
using System.Collections.Generic;
using Melnotro.BOM;
using Melnotro.Edp.Classes;
using ItemManagerLib;
using RT_ClientServerInterface;
using RT_Workspace;

namespace Melnotro.ActiveBOM.Server.EdpCommon
{
    /// <summary>
    /// Extensions for workspace documents, the client and item manager actions.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Lazy: the count is read once when enumeration starts, and components are then fetched by
        /// index from 0 to count − 1.
        /// </summary>
        public static IEnumerable<IComponent> GetComponents(this IDocument document)
        {
            int componentCount = document.DM_ComponentCount();
            for (int i = 0; i < componentCount; ++i)
            {
                yield return document.DM_Components(i);
            }
        }

        /// <summary>
        /// This getter and the setter below read and write the cross select mode in the workspace
        /// preferences, reached by casting the DXP workspace to IWorkspace.
        /// </summary>
        public static bool GetCrossSelectEnabled(this IClient client)
        {
            return ((IWorkspace)client.GetDXPWorkspace()).DM_Preferences().GetCrossSelectMode();
        }

        public static void SetCrossSelectEnabled(this IClient client, bool value)
        {
            ((IWorkspace)client.GetDXPWorkspace()).DM_Preferences().SetCrossSelectMode(value);
        }

        public static System.DateTime? GetModifiedDate(this IDocument document)
        {
            // Returns null when the document or its server document is null.
            return document?.DM_ServerDocument()?.GetDocumentModifiedDate().ToDateTime();
        }

        public static string AsString(this ItemManagerAction action)
        {
            // Every value other than UpdateToLatestRevision becomes "ChooseManually".
            if (action == ItemManagerAction.UpdateToLatestRevision)
                return "UpdateToLatestRevision";
            return "ChooseManually";
        }
    }
}
