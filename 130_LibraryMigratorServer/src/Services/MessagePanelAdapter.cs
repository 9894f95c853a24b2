/*
 * Writes violation messages into the host's message panel. Both collaborators are required at
 * construction, and a null for either throws ArgumentNullException. Clear empties the panel.
 * ShowMessages adds each message between BeginUpdate and EndUpdate and then brings the message
 * view to the front.
 */
using LibraryMigrator.Server.Services.Interfaces;
using LibraryMigrator.Server.Utils;
using RT_ClientServerInterface;
using System;
using System.Collections.Generic;

namespace LibraryMigrator.Server.Services
{
    internal class MessagePanelAdapter : IMessagePanelAdapter
    {
        #region Private fields

        private readonly IDXPWorkSpace dxpWorkSpace;
        private readonly IDXPMessagesManager dxpMessagesManager;

        #endregion Private fields

        #region Public constructors

        public MessagePanelAdapter(IDXPWorkSpace dxpWorkSpace, IDXPMessagesManager dxpMessagesManager)
        {
            this.dxpWorkSpace = dxpWorkSpace ?? throw new ArgumentNullException(nameof(dxpWorkSpace));
            this.dxpMessagesManager = dxpMessagesManager ?? throw new ArgumentNullException(nameof(dxpMessagesManager));
        }
        #endregion Public constructors

        #region Public methods

        public void Clear()
        {
            this.dxpMessagesManager.ClearMessages();
        }

        public void ShowMessages(IEnumerable<ViolationMessageDto> messages)
        {
            this.dxpMessagesManager.BeginUpdate();
            foreach (var message in messages)
            {
                // Each row gets the level's description in square brackets as its class, the
                // message text, the source name "LibraryMigrator" from nameof, the entity name,
                // and an icon chosen by mapping the level to an error level.
                string classText = $"[{message.Level.ToDescription()}]";
                int imageIndex = DXP.Utils.GetImageIndexByErrorLevel(message.Level.ToErrorLevel());
                this.dxpMessagesManager.AddMessage(classText, message.Text, nameof(LibraryMigrator), message.EntityName, string.Empty, string.Empty, imageIndex, false, string.Empty, string.Empty);
            }
            this.dxpMessagesManager.EndUpdate();
            // The message view is shown even when messages is empty.
            this.dxpWorkSpace.DM_ShowMessageView();
        }
        #endregion Public methods
    }
}
