using System;
using System.Collections.Generic;
using VaultExplorer.Common.Entities.SDK;
using VaultExplorer.Common.EventArguments;
using Melnotro.Controls.Wpf;
using VaultExplorer.Common.RevisionAspects;

namespace VaultExplorer.Common.Wpf.ViewModels
{
    /// <summary>
    /// Base of the revision aspects' view models: the revision the explorer shows and its frame.
    /// </summary>
    public abstract class RevisionAspectViewModelBase : NotifyPropertyChangedBase, IRevisionAspect
    {
        private IEDMS_Vault vault;
        private IULB_Item item;
        private IULB_ItemRevision revision;

        public IEDMS_Vault Vault { get => vault; private set => Set(ref vault, value); }
        public IULB_Item Item { get => item; private set => Set(ref item, value); }
        public IULB_ItemRevision Revision { get => revision; private set => Set(ref revision, value); }

        public string AspectName { get; set; }

        public string VaultID => Vault?.GetVaultGUID();
        public string ItemID => Item?.GetGUID();
        public string RevisionID => Revision?.GetGUID();

        /// <summary>Sends the aspect's notifications to the explorer.</summary>
        public VaultExplorer.Common.Entities.ADHelpers.FolderDetails.Interfaces.IVEN_Broadcaster Broadcaster { get; set; }

        public VaultExplorer.Common.Entities.ADHelpers.FolderDetails.Interfaces.INotificationTransmiter NotificationTransmiter { get; set; }

        /// <summary>The vault requests the aspect waits for.</summary>
        protected VaultExplorer.Common.Classes.AsyncResultList AsyncResultList { get; } = new VaultExplorer.Common.Classes.AsyncResultList();

        /// <summary>"[thread 7 12:01:02.345]": the prefix of the diagnostic lines.</summary>
        protected static string FormatThreadAndTime()
        {
            return "[thread " + System.Threading.Thread.CurrentThread.ManagedThreadId + " " + DateTime.Now.ToString("HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture) + "]";
        }

        public IRevisionDetailsFrame RevisionDetailsFrame { get; set; }

        public virtual void SetState(IEDMS_Vault argVault, IULB_Item argItem, IULB_ItemRevision argRevision)
        {
            Vault = argVault;
            Item = argItem;
            Revision = argRevision;
        }

        /// <summary>The host's design data server (releases, item views).</summary>
        public Rt_EDesignData.IEDesignDataInterface EDesignData => DXP.GlobalVars.EDesignData;

        /// <summary>A vault callback that hands the vault's result to the handler.</summary>
        protected IEDM_AsyncCallback CreateCallback(EventHandler<AsyncCallbackEventArgs> handler)
        {
            var callback = new AsyncCallbackDXP();
            callback.OnRecieveResult += handler;
            return callback;
        }

        /// <summary>A notification of the explorer (vault actions, ...) the aspect may react to.</summary>
        public virtual void ReceiveNotification(object argNotification)
        {
        }

        public abstract string GetSummaryString();

        public virtual string GetRetrievingSummaryString() => GetSummaryString();

        public virtual string GetNoSummaryString() => GetSummaryString();

        /// <summary>
        /// Sets the field and raises PropertyChanged even when the value is the same.
        /// </summary>
        protected void UnconditionalSet<T>(ref T field, T value, string propertyName)
        {
            field = value;
            OnPropertyChanged(propertyName);
        }
    }
}
