/*
 * Sends verification messages to the workspace messages panel. ShowMessages clears the panel, then
 * finds the schematic that holds each message's component, checking the given document first and
 * then its siblings. It adds an entry whose callback parameters name that document and component,
 * and finally makes the panel visible. Message and Messages carry this data from the checks to
 * here.
 */
using DXP;
using Melnotro.Simulation.Common.DocumentViews.Repositories;
using RT_Workspace;
using SCHInterfaces;
using System.Collections.Generic;
using RT_ClientServerInterface;
using Consts = RT_Workspace.Consts;
using TErrorLevel = RT_ClientServerInterface.TErrorLevel;

namespace Melnotro.Simulation.Common.DocumentViews.Models.Verification
{
    public static class Messenger
    {
        public static void ShowMessages(ISchDocument schDocument, string messageSource, string messageCallbackProcess, Messages messages)
        {
            var dxpMessagesManager = GlobalVars.DXPWorkSpace.DM_MessagesManager();
            // Earlier entries are cleared, so each call replaces the panel's contents.
            dxpMessagesManager.ClearMessages();

            // Every message is shown as an error with the fatal error-level image, whatever it
            // says.
            var message_Type = "Error";
            var messageType_BitmapIndex = Consts.cImageIndex_ErrorLevels[TErrorLevel.eErrorLevelFatal];

            foreach (var message in messages)
            {
                var message_DocumentFullPath = GetDocumentPathByComponentName(schDocument, message.ElemName);
                var message_DocumentName = System.IO.Path.GetFileName(message_DocumentFullPath);
                var message_CallbackParameters = GetMessageCallbackParameters(message_DocumentFullPath, message.ElemName);

                dxpMessagesManager.AddMessage3(message_Type, message.Text, messageSource, message_DocumentName,
                    messageCallbackProcess, message_CallbackParameters, messageType_BitmapIndex, false);
            }

            ShowMessagesPanel();
        }

        /// <summary>
        /// Designators are compared without case. When neither the current document nor a sibling
        /// holds the component, the schematic's own document name is returned.
        /// </summary>
        public static string GetDocumentPathByComponentName(ISchDocument schDocument, string componentName)
        {
            var currentDoc = (GlobalVars.DXPWorkSpace as IWorkspace)
                ?.DM_GetDocumentFromPath(schDocument.GetState_IdentifierString());

            if (ComponentExists(currentDoc, componentName))
            {
                return currentDoc?.DM_FullPath();
            }

            foreach (var sibling in DataRepository.GetSiblings(currentDoc))
            {
                if (ComponentExists(sibling, componentName))
                {
                    return sibling?.DM_FullPath();
                }
            }

            return schDocument.GetState_DocumentName();
        }

        public static string GetMessageCallbackParameters(string documentPath, string componentName)
        {
            // For example, path C:\a.sch and component R1 give Document=C:\a.sch|ComponentName=R1.
            return $"Document={documentPath}|ComponentName={componentName}";
        }

        /// <summary>
        /// True when any component's full physical designator equals the name, ignoring case. A
        /// null component gives a null designator, which matches only a null name.
        /// </summary>
        private static bool ComponentExists(IDocument doc, string name)
        {
            foreach (var component in DataRepository.GetComponents(doc))
            {
                if (string.Equals(component?.DM_FullPhysicalDesignator(), name, System.StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        private static void ShowMessagesPanel()
        {
            GlobalVars.GUIManager?.SetPanelVisibleInCurrentForm("Messages", true);
        }

        /// <summary>
        /// One message from a check: the element and its comment, the model and parameter
        /// concerned, and the text to show.
        /// </summary>
        public class Message
        {
            public Message(string elemName, string comment, string modelName, string paramName, string text)
            {
                ElemName = elemName;
                Comment = comment;
                ModelName = modelName;
                ParamName = paramName;
                Text = text;
            }

            public string ElemName { get; set; }

            public string Comment { get; set; }

            public string ModelName { get; set; }

            public string ParamName { get; set; }

            public string Text { get; set; }
        }

        /// <summary>
        /// A named list type, so a group of messages can be passed as one value.
        /// </summary>
        public class Messages : System.Collections.Generic.List<Message>
        {
        }
    }
}
