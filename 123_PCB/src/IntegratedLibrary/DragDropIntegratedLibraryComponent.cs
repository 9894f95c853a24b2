using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using RT_DragDrop;

namespace IntegratedLibrary
{
    /// <summary>
    /// One drag-and-drop of a library component that carries its symbol and/or footprint place
    /// objects; what is set on it is passed on to each of them.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class DragDropIntegratedLibraryComponent : IDragDropObject
    {
        private readonly List<IDragDropObject> objects = new List<IDragDropObject>();
        private bool building;
        private bool cancelDragDrop;
        private UIntPtr cursor;
        private uint dragImage;
        private IntPtr sourceWindow;

        public void Init(object argOwner)
        {
            objects.Clear();
            building = true;
        }

        public void AddDragDropObject(IDragDropObject argObject)
        {
            if (!building)
            {
                throw new InvalidOperationException("Init must be called before objects are added.");
            }
            objects.Add(argObject);
        }

        public void FinishBuilding()
        {
            building = false;
        }

        public IReadOnlyList<IDragDropObject> Objects
        {
            get { return objects; }
        }

        public bool GetCancelDragDrop()
        {
            return cancelDragDrop;
        }

        public UIntPtr GetCursor()
        {
            return cursor;
        }

        public uint GetDragImage()
        {
            return dragImage;
        }

        public IntPtr GetSourceWindow()
        {
            return sourceWindow;
        }

        public void SetCancelDragDrop(bool argValue)
        {
            cancelDragDrop = argValue;
            objects.ForEach(o => o.SetCancelDragDrop(argValue));
        }

        public void SetCursor(UIntPtr argValue)
        {
            cursor = argValue;
            objects.ForEach(o => o.SetCursor(argValue));
        }

        public void SetDragImage(uint argValue)
        {
            dragImage = argValue;
            objects.ForEach(o => o.SetDragImage(argValue));
        }

        public void SetSourceWindow(IntPtr argValue)
        {
            sourceWindow = argValue;
            objects.ForEach(o => o.SetSourceWindow(argValue));
        }

        public void SetCursorIndex(int argValue)
        {
            objects.ForEach(o => o.SetCursorIndex(argValue));
        }
    }
}
