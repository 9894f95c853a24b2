/*
 * Satisfies IMessageBoxManager for the application lifetime scope. All five members throw
 * NotImplementedException, so saving, clearing or reading message box settings, and requesting
 * either kind of check-state provider, fails at the call.
 */
using System;
using MELMELIA.Common;
using MELMELIA.Common.Container;
using MELMELIA.Controls.MsgBox;

namespace MELMELIA.Melnotro.NullClasses
{
    [Lifetime(Lifetime.LifetimeScope, LifetimeScope.Application)]
    class NullMessageBoxManager : IMessageBoxManager
    {
        public void Clear()
        {
            throw new NotImplementedException();
        }

        public MessageBoxSetting Get(object id)
        {
            throw new NotImplementedException();
        }

        public IMessageBoxCheckStateProvider GetSimpleStateProvider(object id, PopupWindowType windowType)
        {
            throw new NotImplementedException();
        }

        public IMessageBoxCheckStateProvider GetStickyStateProvider(object id, PopupWindowType windowType)
        {
            throw new NotImplementedException();
        }

        public void Save()
        {
            throw new NotImplementedException();
        }
    }
}
