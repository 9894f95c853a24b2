using System;
using System.Collections.Generic;
using RT_SafeInterfaceList;
using rt_basic;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    /// <summary>
    /// The selection of one document, in selection order. Changes made between BeginUpdate and
    /// EndUpdate are reported once, when the outermost update ends.
    /// </summary>
    public class SelectedObjects : ISelectedObjects
    {
        private readonly SchDocument document;
        private readonly List<IGraphicalObject> items = new List<IGraphicalObject>();
        private int updateLevel;
        private bool changedDuringUpdate;
        private bool centreDirty = true;
        private TLocation centre;

        public SelectedObjects(SchDocument document)
        {
            this.document = document;
        }

        /// <summary>
        /// Raised after the selection changed (once per outermost update).
        /// </summary>
        public event EventHandler SelectionChanged;

        public void BeginUpdate() => updateLevel++;

        public void EndUpdate()
        {
            if (updateLevel > 0 && --updateLevel == 0 && changedDuringUpdate)
            {
                changedDuringUpdate = false;
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void SingleObject(IGraphicalObject argP)
        {
            BeginUpdate();
            Clear();
            Add(argP);
            EndUpdate();
        }

        public void Add(IGraphicalObject argP)
        {
            if (argP == null || items.Contains(argP))
            {
                return;
            }
            items.Add(argP);
            Changed();
        }

        public void Delete(IGraphicalObject argP)
        {
            if (argP != null && items.Remove(argP))
            {
                Changed();
            }
        }

        public bool Includes(IGraphicalObject argP) => argP != null && items.Contains(argP);

        /// <summary>
        /// True when the object or one of the containers that own it is selected.
        /// </summary>
        public bool IncludesObjOrOwnerGroup(IGraphicalObject argP)
        {
            for (IBasicContainer current = argP; current != null; current = current.GetState_Container())
            {
                if (current is IGraphicalObject graphical && items.Contains(graphical))
                {
                    return true;
                }
                if (ReferenceEquals(current, document))
                {
                    break;
                }
            }
            return false;
        }

        public void Clear()
        {
            if (items.Count == 0)
            {
                return;
            }
            items.Clear();
            Changed();
        }

        public int Count() => items.Count;

        public IGraphicalObject At(int argIndex) => argIndex >= 0 && argIndex < items.Count ? items[argIndex] : null;

        public void GetState(ISafeInterfaceList argList)
        {
            if (argList == null)
            {
                return;
            }
            foreach (var item in items)
            {
                argList.Add_ISafeInterfaceList(item);
            }
        }

        /// <summary>
        /// The selection asks for no special cursor; 0 is the default cursor.
        /// </summary>
        public int GetState_AppropriateCursor(int argX, int argY, IHitTestResult argHitTestObj) => 0;

        public void MarkCentrePointAsDirty() => centreDirty = true;

        /// <summary>
        /// Centre of the rectangle enclosing the selected objects' own rectangles; the origin when
        /// nothing is selected.
        /// </summary>
        public TLocation GetStateCentrePoint()
        {
            if (!centreDirty)
            {
                return centre;
            }
            centre = new TLocation();
            if (items.Count > 0)
            {
                long left = long.MaxValue, bottom = long.MaxValue, right = long.MinValue, top = long.MinValue;
                foreach (var item in items)
                {
                    var rect = item.GetState_OwnBoundingRectangle();
                    left = Math.Min(left, Math.Min(rect.Left, rect.Right));
                    right = Math.Max(right, Math.Max(rect.Left, rect.Right));
                    bottom = Math.Min(bottom, Math.Min(rect.Bottom, rect.Top));
                    top = Math.Max(top, Math.Max(rect.Bottom, rect.Top));
                }
                centre = new TLocation { X = (int)((left + right) / 2), Y = (int)((bottom + top) / 2) };
            }
            centreDirty = false;
            return centre;
        }

        /// <summary>
        /// Disabled objects cannot be selected.
        /// </summary>
        public bool IsSelectionAllowed(IGraphicalObject argP) => argP != null && !argP.GetState_Disabled();

        public void ForceSelectionChangedNotify() => SelectionChanged?.Invoke(this, EventArgs.Empty);

        private void Changed()
        {
            centreDirty = true;
            if (updateLevel > 0)
            {
                changedDuringUpdate = true;
            }
            else
            {
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
