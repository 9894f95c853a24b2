/*
 * Base for every item of a logical document. Each item pairs an Id and kind with a weakly held
 * owner and an opaque adapter slot. Owner changes go only through PrivateSetter.SetOwner, which
 * keeps document registration in step with the owner chain. Clone builds an unowned copy through
 * CreateClone and then Assign.
 */
using System;
using System.Runtime.CompilerServices;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation
{
    public abstract class BaseLogicalObject : ILogicalDocumentItem
    {
        /// <summary>
        /// Held weakly, so an owner that is no longer referenced elsewhere can be collected; Owner
        /// then reads null.
        /// </summary>
        private System.WeakReference<BaseLogicalObject> owner;
        private object adapter;

        public BaseLogicalObject(Int32 id)
        {
            Id = id;
        }

        public Int32 Id { get; private set; }

        public abstract LogicalObjectKind Kind { get; }

        public BaseLogicalObject Owner
        {
            get
            {
                if (owner == null)
                {
                    return null;
                }
                BaseLogicalObject obj;
                owner.TryGetTarget(out obj);
                return obj;
            }
            private set
            {
                if (this.Owner == value)
                {
                    return;
                }
                if (value == null)
                {
                    owner = null;
                }
                else
                {
                    // The WeakReference is created on first use and retargeted afterwards.
                    if (owner == null)
                    {
                        owner = new System.WeakReference<BaseLogicalObject>(value);
                    }
                    else
                    {
                        owner.SetTarget(value);
                    }
                }
            }
        }

        protected static class PrivateSetter
        {
            /// <summary>
            /// The nested class can reach the private Owner setter, so this is the single path that
            /// moves an object while keeping its document registration current.
            /// </summary>
            public static void SetOwner(BaseLogicalObject obj, BaseLogicalObject newOwner)
            {
                if (obj.Owner == newOwner)
                {
                    return;
                }
                var oldDocument = obj.Document;
                // Document searches upward from an object's owner and skips the object itself, so
                // a document set as the new owner has to be taken directly. When obj moves between
                // two blocks of one document, the old and new documents are equal and neither
                // registration step runs.
                LogicalDocument newDocument = newOwner as LogicalDocument ?? newOwner?.Document;

                if (oldDocument != null && oldDocument != newDocument)
                {
                    LogicalObjectHelper.ProcessObjectRecursive(obj, i => oldDocument.UnregisterObjectFromDocument(i));
                }

                // Unregistering must come before this line, while obj.Document still reports the
                // old document, and registering after it, once the new chain is in place.
                obj.Owner = newOwner;

                if (newDocument != null && newDocument != oldDocument)
                {
                    LogicalObjectHelper.ProcessObjectRecursive(obj, i => newDocument.RegisterObjectInDocument(i));
                }
            }
        }

        public LogicalDocument Document
        {
            get
            {
                BaseLogicalObject iter = this.Owner;
                while (iter != null)
                {
                if(iter.Kind == LogicalObjectKind.Document)
                {
                    return (LogicalDocument)iter;
                }
                iter = iter.Owner;
                }
                return null;
            }
        }

        internal object Adapter
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return adapter;
            }
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                adapter = value;
            }
        }

        public virtual BaseLogicalObject Clone(Func<int> getId)
        {
            // getId supplies the clone's own Id here and is passed on to Assign for any further
            // ids. The clone has no owner, so it belongs to no document until SetOwner is used.
            BaseLogicalObject obj = CreateClone(getId());

            obj.Assign(this, getId);

            return obj;
        }

        protected abstract BaseLogicalObject CreateClone(int id);

        public abstract void Assign(BaseLogicalObject source, Func<int> getId);
    }
}
