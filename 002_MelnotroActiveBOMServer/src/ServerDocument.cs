/*
 * Base document that adds once-only close handling, a tracked modification time and recovery-save
 * awareness to the platform's server document. SetBeingClosed(true) runs OnClosing once until a
 * false call resets the counter. The modified date is kept locally and refreshed when the document
 * becomes or stays modified. A recovery save stops SetModified from updating the date and
 * suppresses UpdateModifiedDate.
 */
namespace Melnotro.ActiveBOM.Server
{
    using System;
    using System.Threading;
    using RT_ClientServerInterface;

    public abstract class ServerDocument : DXP.ServerDocument
    {
        private int beingClosedCalledTimes;
        private double docModifiedDate;

        protected ServerDocument(IServerModule argServerModule, string argKind, string argFileName) :
            base(argServerModule, argKind, argFileName)
        {
        }

        public override void SetBeingClosed(bool argValue)
        {
            base.SetBeingClosed(argValue);

            if (argValue)
            {
                // Interlocked counting makes only the first true call since the last reset run
                // OnClosing, even from several threads; for example, calls true, true, false, true
                // run it on the first and fourth.
                if (Interlocked.Increment(ref beingClosedCalledTimes) == 1)
                {
                    OnClosing();
                }
            }
            else
            {
                Volatile.Write(ref beingClosedCalledTimes, 0);
            }
        }

        public override double GetDocumentModifiedDate()
        {
            return docModifiedDate;
        }

        public void NotifyModified()
        {
            // The first change sets the modified flag, and SetModified stamps the date; later
            // changes only refresh the timestamp.
            if (!GetModified())
            {
                SetModified(true);
            }
            else
            {
                // Dates are stored as OLE Automation values, the double form that
                // GetDocumentModifiedDate returns.
                docModifiedDate = DateTime.Now.ToOADate();
            }
        }

        public override void SetModified(bool argValue)
        {
            base.SetModified(argValue);

            if (argValue && !NonActualFileSavePerforming)
            {
                docModifiedDate = DateTime.Now.ToOADate();
            }
        }

        public override void UpdateModifiedDate()
        {
            if (NonActualFileSavePerforming)
            {
                return;
            }

            base.UpdateModifiedDate();
        }

        protected virtual void OnClosing()
        {
        }

        protected bool NonActualFileSavePerforming => GetServerModule()?.GetClient()?.InRecoverySave() == true;
    }
}
