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
