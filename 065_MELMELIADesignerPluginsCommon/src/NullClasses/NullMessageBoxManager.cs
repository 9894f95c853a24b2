/*
 * Fills in for the message box manager, with one instance per plugin lifetime scope. Every member
 * raises NotImplementedException, so the class only meets the IMessageBoxManager contract, and any
 * caller that reaches it gets an exception instead of a setting or state provider.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using MELMELIA.Common;
using MELMELIA.Controls.MsgBox;
using MELMELIA.DeveloperCommon;

namespace MELMELIA.DesignerPlugins.Common.NullClasses
{
    [Lifetime(Lifetime.SingletonInstancePerLifetimeScope, LifetimeScope.Plugin)]
    internal class NullMessageBoxManager : IMessageBoxManager
    {
        public void Clear()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The suppression attributes silence the analyzer warning about the unused id parameter,
        /// here and in the two provider methods below.
        /// </summary>
        public MessageBoxSetting Get([SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")] object id)
        {
            throw new NotImplementedException();
        }

        public IMessageBoxCheckStateProvider GetSimpleStateProvider([SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")] object id, PopupWindowType windowType)
        {
            throw new NotImplementedException();
        }

        public IMessageBoxCheckStateProvider GetStickyStateProvider([SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")] object id, PopupWindowType windowType)
        {
            throw new NotImplementedException();
        }

        public void Save()
        {
            throw new NotImplementedException();
        }
    }
}
