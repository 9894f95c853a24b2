/*
 * Satisfies ISuggestJtagChainDialog. Populate and ShowDialog both throw NotImplementedException
 * when called.
 */
using System;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Common.Container;
using MELMELIA.DeveloperCommon.PresentationLayer.Dialogs.Interfaces;


namespace MELMELIA.Melnotro.NullClasses
{
    [Lifetime(Lifetime.LifetimeScope, LifetimeScope.Project)]
    class NullSuggestJtagChainDialog : ISuggestJtagChainDialog
    {
        public void Populate(PinDescriptor tdiPin, PinDescriptor tdoPin, string nameForChainFromTdi, int chainIndex)
        {
            throw new NotImplementedException();
        }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            throw new NotImplementedException();
        }
    }
}
