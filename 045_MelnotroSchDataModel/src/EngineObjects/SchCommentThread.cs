using System.Collections.Generic;
using System.Linq;
using Basic;
using rt_basic;
using RT_SafeInterfaceList;
using Rt_Schematic;
using SCHInterfaces;
using Melnotro.Edp.Classes.Utils;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using CommentThreadKind = Rt_Comments.Interfaces.TCommentThreadKind;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    /// <summary>
    /// A comment thread placed on a sheet: a point, an area (location to corner) or an object
    /// comment, with the review markings drawn for it as children. The thread's identity comes from
    /// the comments service through SetState.
    /// </summary>
    public class SchCommentThread : SchGraphicalObject, ICommentThread
    {
        private readonly List<ICommentThreadChild> children = new List<ICommentThreadChild>();
        private Rt_Comments.Interfaces.ICommentThread serviceThread;
        private string threadId = string.Empty;
        private string objectUniqueId = string.Empty;
        private CommentThreadKind kind;
        private string number = string.Empty;
        private int status;
        private bool isActive;
        private TCommentThreadDisplayMode displayMode = TCommentThreadDisplayMode.ctdmNormal;
        private IGraphicalObject commentedObject;

        private SchDataCommentThread DataObject { get; }

        protected SchCommentThread(SchDataCommentThread dataObject) : base(dataObject)
        {
            DataObject = dataObject ?? GetDataObject() as SchDataCommentThread;
        }

        public static SchCommentThread Create(SchDataCommentThread dataObject)
        {
            var thread = new SchCommentThread(dataObject);
            thread.Init();
            return thread;
        }

        public override TObjectId GetState_ObjectId() => TObjectId.eCommentThread;

        protected override void Init()
        {
            base.Init();
            SetState_Default(SchDataPreferences.Instance.GetDefaultUnitSystem(), true, CreatedByDataObject);
        }

        public string GetThreadId() => threadId;
        public string GetObjectUniqueId() => commentedObject?.GetState_UniqueId() ?? objectUniqueId;
        public CommentThreadKind GetKind() => kind;
        public string GetNumber() => number;
        public int GetStatus() => status;
        public TLocation GetCorner() => DataObject.GetCorner();
        public void SetCorner(TLocation value) => DataObject.SetCorner(value);
        public bool GetIsActive() => isActive;
        public void SetIsActive(bool value) => isActive = value;
        public TCommentThreadDisplayMode GetDisplayMode() => displayMode;
        public void SetDisplayMode(TCommentThreadDisplayMode value) => displayMode = value;
        public IGraphicalObject GetCommentedObject() => commentedObject;

        public void SetCommentedObject(IGraphicalObject obj)
        {
            commentedObject = obj;
            objectUniqueId = obj?.GetState_UniqueId() ?? string.Empty;
            kind = obj != null ? CommentThreadKind.ctkObject : kind;
        }

        /// <summary>
        /// Binds the sheet object to the thread of the comments service it shows.
        /// </summary>
        public void SetState(ISchDocument document, Rt_Comments.Interfaces.ICommentThread commentThread)
        {
            serviceThread = commentThread;
        }

        /// <summary>
        /// The area a thread covers: the commented object's rectangle, or the rectangle from the
        /// location to the corner.
        /// </summary>
        public TCoordRect GetArea()
        {
            if (commentedObject != null)
            {
                return commentedObject.GetState_OwnBoundingRectangle();
            }
            var location = GetState_Location();
            var corner = GetCorner();
            return new TCoordRect
            {
                Left = System.Math.Min(location.X, corner.X),
                Right = System.Math.Max(location.X, corner.X),
                Bottom = System.Math.Min(location.Y, corner.Y),
                Top = System.Math.Max(location.Y, corner.Y)
            };
        }

        public override TCoordRect GetState_OwnBoundingRectangle() => GetArea();

        public ISafeInterfaceList GetChildList() => new SafeInterfaceList(children.Cast<object>().ToList());

        public void AddLineToCommentThread(Rt_Comments.Interfaces.ICommentThread commentThread, IPolyline line)
        {
            if (line is ICommentThreadChild child)
            {
                AddChild(child);
            }
        }

        public void AddChild(ICommentThreadChild child)
        {
            if (child != null && !children.Contains(child))
            {
                children.Add(child);
            }
        }

        public void RemoveChild(ICommentThreadChild child) => children.Remove(child);

        /// <summary>
        /// Children show with an active thread, or always when every thread is displayed.
        /// </summary>
        public bool IsChildVisible(ICommentThreadChild child)
        {
            return children.Contains(child) && (isActive || displayMode == TCommentThreadDisplayMode.ctdmAll);
        }
    }
}
