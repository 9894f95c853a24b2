/*
 * Immutable record of whether a BOM check may be used, with an optional license plan name,
 * description and action to open a web page.
 */
using System;

using Melnotro.Controls.Wpf;

namespace Melnotro.ActiveBOM.Server.ViewModels.Checking
{
    public class CheckAllowanceInfo : NotifyPropertyChangedBase
    {
        /// <summary>
        /// The optional arguments default to null, so an allowed check needs only true.
        /// </summary>
        public CheckAllowanceInfo(bool isAllowed, string requiresLicensePlan = null, string description = null, Action openWebPage = null)
        {
            IsAllowed = isAllowed;
            RequiresLicensePlan = requiresLicensePlan;
            Description = description;
            OpenWebPage = openWebPage;
        }

        public bool IsAllowed { get; }
        public string RequiresLicensePlan { get; }
        public string Description { get; }
        public Action OpenWebPage { get; }
    }
}
