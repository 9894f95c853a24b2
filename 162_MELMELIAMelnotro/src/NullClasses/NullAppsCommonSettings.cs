/*
 * Stands in for the shared application settings with defaults and unsupported members, and is
 * marked for a single instance. Options and XJEaseSettings build a new default object on every
 * read, so changes made to them are not kept. CommonEditorSettings keeps whatever is assigned to
 * it. The layout viewer settings, message boxes and Save throw NotSupportedException.
 */
using Autofac;
using System;
using MELMELIA.AppsCommon.Settings;
using MELMELIA.Common.Container;
using MELMELIA.Controls.MsgBox;
using MELMELIA.Controls.PCBInvestigator;

namespace MELMELIA.Melnotro.NullClasses
{
    [Lifetime(Lifetime.SingleInstance)]
    class NullAppsCommonSettings : IAppsCommonSettings
    {
        public ApplicationOptionSettings Options
        {
            get
            {
                return new ApplicationOptionSettings();
            }
        }

        public XJEaseSettings XJEaseSettings
        {
            get
            {
                return new XJEaseSettings();
            }
        }

        public LayoutViewerSettings LayoutViewerSettings
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public CommonEditorSettings CommonEditorSettings { get; set; } = new CommonEditorSettings();

        public MessageBoxManager MessageBoxes
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public void Save()
        {
            throw new NotSupportedException();
        }
    }
}
