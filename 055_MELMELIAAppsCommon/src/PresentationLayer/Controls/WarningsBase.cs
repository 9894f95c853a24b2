/*
 * Warning counterpart of ErrorsBase. It fixes the generic list window to Warning and passes one
 * linksEnabled flag to both of the base's link flags. Its parameterless constructor is protected,
 * so subclasses may call it.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using DigitalLink;

using MELMELIA.AppsCommon.Properties;
using MELMELIA.Common;
using MELMELIA.Common.Container;
using MELMELIA.Common.Help;
using MELMELIA.Controls;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls
{
    #region WarningsBase + ErrorsBase classes
    [NonDesignable]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Designer code not user written")]
    public class WarningsBase : ErrorListWindow<Warning>
    {
        protected WarningsBase()
            : base("Warnings", null, null, false, false)
        {
        }
        
        protected WarningsBase(string title, IScopeManager projectScopeManager, ListBoxControlProvider<Warning> provider, Boolean linksEnabled)
            : base(title, projectScopeManager, provider, linksEnabled, linksEnabled)
        {
        }
        
        protected override Warning TooManyItems
        {
            // A new Warning with the TooManyWarnings id is returned on every read.
            get { return new Warning(WarningId.TooManyWarnings); }
        }
    }
    #endregion
}
