/*
 * A MEF export that hands out one folder view per id, creating and caching the control on first
 * request and returning its view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VaultExplorer.Common.Interfaces;
using System.ComponentModel.Composition;
using Plugins.FolderView.Wpf;

namespace Plugins.FolderView.Wpf
{
    [Export(typeof(IFolderViewPlugin))]
    public class FolderViewPlugin : IFolderViewPlugin, IDisposable
    {
        readonly List<FolderMainView> controls = new List<FolderMainView>();

        public IFolderViewMain GetView(string id)
        {
            FolderMainView view = controls.FirstOrDefault(i => i.Id == id);
            if (view == null)
            {
                view = new FolderMainView(id);
                controls.Add(view);
            }
            return view.ViewModel;
        }

        public void Dispose()
        {
            // Empties the cache, so a later GetView with a seen id builds a new view.
            controls.Clear();
        }
    }
}
