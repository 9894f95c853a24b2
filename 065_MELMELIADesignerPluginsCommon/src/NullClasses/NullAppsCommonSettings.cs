/*
 * Registered as a single instance, this class fills in for the shared application settings.
 * Options and XJEaseSettings build a new object on each read, so changes to a returned object are
 * not kept between reads.
 */
using System;
using MELMELIA.AppsCommon.Settings;
using MELMELIA.Controls.MsgBox;
using MELMELIA.DeveloperCommon;
using MELMELIA.Controls.PCBInvestigator;

namespace MELMELIA.DesignerPlugins.Common.NullClasses
{
    [Lifetime(Lifetime.Singleton)]
    internal class NullAppsCommonSettings : IAppsCommonSettings
    {
        public ApplicationOptionSettings Options => new ApplicationOptionSettings();
        public XJEaseSettings XJEaseSettings => new XJEaseSettings();
        public LayoutViewerSettings LayoutViewerSettings { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        /// <summary>
        /// Unlike Options, this value is created once, so it can be replaced and its changes
        /// persist.
        /// </summary>
        public CommonEditorSettings CommonEditorSettings { get; set; } = new CommonEditorSettings();
        public MessageBoxManager MessageBoxes => throw new NotImplementedException();

        public void Save()
        {
            throw new NotImplementedException();
        }
    }
}
