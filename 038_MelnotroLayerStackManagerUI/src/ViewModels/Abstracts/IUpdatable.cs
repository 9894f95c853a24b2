/*
 * Brackets changes between BeginUpdate and EndUpdate and raises Updated.
 */
using System;

namespace Melnotro.LayerStackManager.UI.ViewModels.Abstracts
{
    public interface IUpdatable
    {
        void BeginUpdate();

        void EndUpdate();

        event EventHandler Updated;
    }
}
