/*
 * Builds a "NetColors" command with a pipe-separated key=value parameter string made from a hit
 * point and an object id, then launches it through the schematic server's command launcher on the
 * "SchGraphicalEditor" view of the document at the given path. NetColors only formats text;
 * LaunchCommand resolves the launcher, the document and the view, each in a disposable wrapper,
 * and launches nothing if the launcher or the view comes back null.
 */
using System.Text;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Utils;
using DXP;

namespace Melnotro.Sch.Core.Remote
{
    public static class SchServerCommands
    {
        /// <summary>
        /// Invokes the sheetlevel command NetColors
        /// </summary>
        public static void NetColors(string mainCommandParameter, Point hitLocation, Rt_Schematic.TObjectId objectToHitId, string serverDocumentFilePath)
        {
            var commandName = new StringBuilder();
            commandName.Append("NetColors");

            var commandParameters = new StringBuilder();
            // A non-empty main parameter is followed by "|" so the hit fields become further
            // entries, e.g. "Mode=1" gives
            // "Mode=1|HitLocationX=100|HitLocationY=200|ObjectToHitIdIndex=3"; an empty one leaves
            // the string starting at HitLocationX.
            if (mainCommandParameter.Length != 0)
                commandParameters.Append(mainCommandParameter.Length != 0 ? mainCommandParameter + "|" : string.Empty);
            commandParameters.Append($"HitLocationX={hitLocation.X}|");
            commandParameters.Append($"HitLocationY={hitLocation.Y}|");
            // The object id is written as its integer index and, being the last entry, gets no
            // trailing separator.
            commandParameters.Append($"ObjectToHitIdIndex={(int)objectToHitId}");

            LaunchCommand(serverDocumentFilePath, commandName, commandParameters);
        }
        
        private static void LaunchCommand(string serverDocumentFilePath, StringBuilder commandName, StringBuilder commandParameters)
        {
            var schServer = ApplicationUtils.GetSchServer(); // IServerModule type
            // With no server, GetCommandLauncher is never called and a null launcher is wrapped,
            // which the check below turns into a no-op.
            using (var commandLauncher = new ComWrapperExt<RT_ClientServerInterface.ICommandLauncher>(schServer?.GetCommandLauncher(), schServer, false))
            {
                if (commandLauncher.Value != null)
                {
                    var client = GlobalVars.Client;
                    using (var serverDocument = new ComWrapperExt<RT_ClientServerInterface.IServerDocument>(client.GetDocumentByPath(serverDocumentFilePath), client, false))
                    {
                        // The null-conditional keeps a document that is not found from throwing;
                        // the view then stays null and nothing is launched.
                        using (var serverDocumentView = new ComWrapperExt<RT_ClientServerInterface.IServerDocumentView>(serverDocument.Value?.GetViewByName("SchGraphicalEditor"), serverDocument.Value, false))
                        {
                            if (serverDocumentView.Value != null)
                            {
                                commandLauncher.Value.LaunchCommand(commandName, commandParameters, 512, serverDocumentView.Value);
                            }
                            
                        }
                    }
                }
            }
        }
    }
}
