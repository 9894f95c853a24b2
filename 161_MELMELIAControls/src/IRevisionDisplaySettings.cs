/*
 * Exposes banner properties and a parent-project flag, plus a method and an event for signalling
 * changed settings.
 */
using System;

using MELMELIA.Controls.Panels;

namespace MELMELIA.Controls
{
    public interface IRevisionDisplaySettings
    {
        BannerProperties Properties { get; }

        bool IsParentProject { get; }

        event EventHandler SettingsUpdated;

        void NotifySettingsHaveChanged();
    }
}
