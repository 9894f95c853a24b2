/*
 * Drop handler for grouping columns: it runs the default drop, then raises OnDrop, and unwraps
 * dragged IDataObject payloads into GroupingColumnModel items for the base drop logic.
 */
using Melnotro.ActiveBOM.Server.ViewModels;
using Melnotro.Controls.Wpf.DragDropSupport;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Melnotro.ActiveBOM.Server.Behaviors
{
    public class GroupingColumnsDropHandler: DefaultDropHandler
    {
        public event EventHandler OnDrop;

        public override void Drop(IDropInfo dropInfo)
        {
            base.Drop(dropInfo);
            // Raised only after base.Drop returns.
            OnDrop?.Invoke(this, EventArgs.Empty);
        }

        public override IEnumerable ExtractData(object data)
        {
            var builtin = data as IEnumerable;
            if (builtin != null)
            {
                var list = new List<GroupingColumnModel>();
                foreach (IDataObject obj in builtin)
                {
                    // The as cast adds null for a payload that holds no GroupingColumnModel.
                    list.Add(obj.GetData(typeof(GroupingColumnModel)) as GroupingColumnModel);
                }

                return list;
            }
            // A single object becomes a one-element sequence.
            return Enumerable.Repeat(((IDataObject)data).GetData(typeof(GroupingColumnModel)), 1);
        }
    }
}
