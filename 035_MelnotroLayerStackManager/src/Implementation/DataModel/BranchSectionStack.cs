/*
 * Describes one stack inside a branch section: the section it belongs to, optional layer, parent
 * layer and layer stack references, a description, a material usage, a source, and four intrusion
 * lengths grouped into left and right pairs, each pair with a linked flag. Each setter goes
 * through SetAndNotify so observers are told about the change. BranchSectionStackId is computed
 * from Id and BranchSectionId on each read. Clone returns a copy with the same Id and every
 * backing field assigned directly.
 */
using System;

using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure.Data;

namespace Melnotro.LayerStackManager.Implementation.DataModel
{
    class BranchSectionStack : ObservableObject, IBranchSectionStack, IBranchSectionStackData
    {
        #region Properties
        #region Id

        /// <summary>
        /// Set only by the constructor; it is the key under which a section's Stacks list stores
        /// this stack.
        /// </summary>
        public Guid Id { get; }        

        /// <summary>
        /// Recomputed on each read, so it tracks the current BranchSectionId rather than the value
        /// held at construction.
        /// </summary>
        public BranchSectionStackId BranchSectionStackId => new BranchSectionStackId(Id, BranchSectionId);

        #endregion

        #region ParentLayerId

        /// <summary>
        /// Nullable, so a stack can exist with no parent layer; the same holds for LayerId and
        /// LayerStackId below.
        /// </summary>
        LayerId? parentLayerId;

        public LayerId? ParentLayerId
        {
            get { return this.parentLayerId; }
            set { this.SetAndNotify(ref this.parentLayerId, value, () => ParentLayerId); }
        }
        #endregion

        #region BranchSectionId

        Guid branchSectionId;

        public Guid BranchSectionId
        {
            get { return this.branchSectionId; }
            set { this.SetAndNotify(ref this.branchSectionId, value, () => BranchSectionId); }
        }

        #endregion

        #region LayerId

        LayerId? layerId;

        public LayerId? LayerId
        {
            get { return this.layerId; } 
            set { this.SetAndNotify(ref this.layerId, value, () => LayerId); }
        }

        #endregion

        #region LayerStackId

        Guid? layerStackId;

        public Guid? LayerStackId
        {
            get { return this.layerStackId; }
            set { this.SetAndNotify(ref this.layerStackId, value, () => LayerStackId); }
        }

        #endregion

        #region Description

        string description;

        public string Description
        {
            get { return this.description; }
            set { this.SetAndNotify(ref this.description, value, () => Description); }
        }

        #endregion

        #region MaterialUsage

        MaterialUsage materialUsage;

        public MaterialUsage MaterialUsage
        {
            get { return this.materialUsage; }
            set { this.SetAndNotify(ref this.materialUsage, value, () => MaterialUsage); }
        }

        #endregion

        #region Source

        SubStackSource source;

        public SubStackSource Source
        {
            get { return this.source; }
            set { this.SetAndNotify(ref this.source, value, () => Source); }
        }

        #endregion

        #region IsLeftIntrusionsLinked

        /// <summary>
        /// Starts true for a new stack, and a clone keeps whatever value the source holds.
        /// </summary>
        bool isLeftIntrusionsLinked = true;

        public bool IsLeftIntrusionsLinked
        {
            get { return this.isLeftIntrusionsLinked; }
            set { this.SetAndNotify(ref this.isLeftIntrusionsLinked, value, () => IsLeftIntrusionsLinked); }
        }

        #endregion

        #region IntrusionLeftBottom

        /// <summary>
        /// Left bottom and left top are stored separately; nothing in this class keeps them equal
        /// when IsLeftIntrusionsLinked is true.
        /// </summary>
        LengthValue intrusionLeftBottom;

        public LengthValue IntrusionLeftBottom
        {
            get { return this.intrusionLeftBottom; }
            set { this.SetAndNotify(ref this.intrusionLeftBottom, value, () => IntrusionLeftBottom); }
        }

        #endregion

        #region IntrusionLeftTop

        LengthValue intrusionLeftTop;

        public LengthValue IntrusionLeftTop
        {
            get { return this.intrusionLeftTop; }
            set { this.SetAndNotify(ref this.intrusionLeftTop, value, () => IntrusionLeftTop); }
        }

        #endregion

        #region IsRightIntrusionsLinked

        /// <summary>
        /// Starts true, like the left flag; the right bottom and top values are likewise stored
        /// independently of it.
        /// </summary>
        bool isRightIntrusionsLinked = true;

        public bool IsRightIntrusionsLinked
        {
            get { return this.isRightIntrusionsLinked; }
            set { this.SetAndNotify(ref this.isRightIntrusionsLinked, value, () => IsRightIntrusionsLinked); }
        }

        #endregion       

        #region IntrusionRightBottom

        LengthValue intrusionRightBottom;

        public LengthValue IntrusionRightBottom
        {
            get { return this.intrusionRightBottom; }
            set { this.SetAndNotify(ref this.intrusionRightBottom, value, () => IntrusionRightBottom); }
        }

        #endregion

        #region IntrusionRightTop

        LengthValue intrusionRightTop;

        public LengthValue IntrusionRightTop
        {
            get { return this.intrusionRightTop; }
            set { this.SetAndNotify(ref this.intrusionRightTop, value, () => IntrusionRightTop); }
        }
        #endregion        
        #endregion

        public BranchSectionStack(Guid id)
        {
            Id = id;
        }

        public BranchSectionStack Clone()
        {
            // All thirteen backing fields are assigned in the initializer, bypassing the setters,
            // so building the copy makes no SetAndNotify calls. MaterialUsage, Source and the
            // LengthValue fields are copied as assignments, with no Clone called on them. Id comes
            // from the constructor.
            return new BranchSectionStack(Id)
            {
                branchSectionId = branchSectionId,
                description = description,
                materialUsage = materialUsage,
                source = source,
                isLeftIntrusionsLinked = isLeftIntrusionsLinked,
                isRightIntrusionsLinked = isRightIntrusionsLinked,
                intrusionLeftBottom = intrusionLeftBottom,
                intrusionLeftTop = intrusionLeftTop,
                intrusionRightBottom = intrusionRightBottom,
                intrusionRightTop = intrusionRightTop,
                parentLayerId = parentLayerId,
                layerId = layerId,
                layerStackId = layerStackId
            };
        }
    }
}
