/*
 * Clears and fills the host's message panel. ViolationMessageDto carries one message's level, its
 * text and the name of the entity it concerns.
 */
using System.Collections.Generic;

namespace LibraryMigrator.Server.Services.Interfaces
{
    public interface IMessagePanelAdapter
    {
        #region Public methods

        void Clear();
        void ShowMessages(IEnumerable<ViolationMessageDto> messages);

        #endregion Public methods
    }

    public class ViolationMessageDto
    {
        public Contracts.Violations.ViolationLevel Level { get; set; }

        public string Text { get; set; }

        public string EntityName { get; set; }
    }
}
