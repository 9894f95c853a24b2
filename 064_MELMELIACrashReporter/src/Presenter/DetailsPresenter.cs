using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.CrashReporter.Model;
using MELMELIA.CrashReporter.View;

namespace MELMELIA.CrashReporter.Presenter
{
    /// <summary>Lists the report's files and lets the user leave some out.</summary>
    class DetailsPresenter
    {
        public IReadOnlyList<IGridEntity> Items { get; }

        public DetailsPresenter(IEnumerable<FileItem> files, Func<FileItem, IGridEntity> makeGridItem)
        {
            Items = files.Select(makeGridItem).ToList();
        }

        public void OnFileCheckedChanged(object sender, FileCheckedChangedEventArgs e)
        {
            e.Item.Selected = e.Selected;
        }
    }
}
