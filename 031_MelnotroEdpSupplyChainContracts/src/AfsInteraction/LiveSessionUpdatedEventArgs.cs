using System;

namespace Melnotro.Edp.SupplyChain.Contracts.AfsInteraction
{
    /// <summary>
    /// The portal live session changed; a null id means no session.
    /// </summary>
    public class LiveSessionUpdatedEventArgs : EventArgs
    {
        public LiveSessionUpdatedEventArgs(string oldLiveSessionId, string newLiveSessionId)
        {
            OldLiveSessionId = oldLiveSessionId;
            NewLiveSessionId = newLiveSessionId;
        }

        public string OldLiveSessionId { get; }

        public string NewLiveSessionId { get; }
    }
}
