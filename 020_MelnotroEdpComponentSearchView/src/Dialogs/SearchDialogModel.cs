/*
 * Dialog model for the search dialogs. It carries a settings key, a help key and a default size of
 * 1024 by 768. It also holds a writable CanAccept flag, which the base class reads through
 * CanAcceptFunc, and Accept passes the accept request on to the base class.
 */
using System;
using Melnotro.Controls.Wpf.Dialogs;
using Melnotro.Controls.Wpf.Documentation;

namespace Melnotro.Edp.ComponentSearch.View.Dialogs
{
    public class SearchDialogModel : DialogModelBase
    {
        public SearchDialogModel(string settingsKey, HelpKey helpKey, string name) : base(name)
        {
            SettingsKey = settingsKey;
            HelpKey = helpKey;
            // The lambda reads CanAccept on every call, so later changes to the flag take effect
            // without rebuilding the func.
            CanAcceptFunc = () => CanAccept;
        }

        public override string SettingsKey { get; }

        public override HelpKey HelpKey { get; }

        public override double? DefaultWidth { get; } = 1024;
        public override double? DefaultHeight { get; } = 768;

        public override Func<bool> CanAcceptFunc { get; }

        /// <summary>
        /// Never assigned, so it stays false.
        /// </summary>
        public override bool IsOkButtonDefault { get; }

        public bool CanAccept
        {
            get; set;
        }

        public void Accept()
        {
            base.OnDialogAcceptRequested();
        }
    }
}
