/*
 * Rotates module items a quarter turn about a pivot and moves their docked entries to the next
 * side. For each module it computes new bounds with a RotateTransform and advances the rotation
 * point index. It then lets a RotateMachine pick and apply a side-change step to each entry,
 * recording old and new states. Finally it hands the module and entry states to the base class's
 * ApplyChanges.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page;
using Melnotro.Infrastructure.Commands.Interfaces;

namespace Melnotro.Designer.SystemDesign.Services.Move
{
    public class DrawingItemRotator : DrawingItemMoverBase
    {
        /// <summary>
        /// Returns false for null or empty input and when no modules are present. It also returns
        /// false if any module has a child entry with IsEntryClose set. Items that are not modules
        /// are ignored.
        /// </summary>
        public bool CanRotate(DrawingDocumentItem[] documentItems)
        {
            if (CollectionHelper.IsNullOrEmpty(documentItems)) return false;

            var modules = documentItems.OfType<ModuleDocumentItem>().ToArray();

            if (CollectionHelper.IsNullOrEmpty(modules)) return false;

            foreach (var module in modules)
            {
                var entriesWithEntryCloseType = module.Children
                    .OfType<ModuleEntryDocumentItem>().ToArray().Any(e => e.IsEntryClose);

                if (entriesWithEntryCloseType) return false;
            }

            return true;
        }

        public void Rotate(DrawingDocumentItem[] documentItems, ICommandContext commandContext, bool clockwise)
        {
            if (CollectionHelper.IsNullOrEmpty(documentItems)) return;

            // Both step tables are rebuilt on every call, because the steps capture the current
            // default entry size.
            var rotateMachine = InitializeRotateMachine();

            // Only module items are rotated; any other selected items are skipped.
            var modules = documentItems.OfType<ModuleDocumentItem>().ToArray();
            foreach (var module in modules)
            {
                var entryOldStateToNewState = new Dictionary<ModuleEntryDocumentItem, EntryOldToNewState>();
                var newBounds = module.GetBounds();
                Point rotationPoint;
                // The index is captured before either branch changes it, so the recorded module
                // state can hold the value from before the turn.
                var oldRotationIndex = module.RotationPointIndex;
                // A module without a rotation point pivots about its top-left corner. Its index
                // then starts at 1 when turning clockwise, or 3 otherwise.
                if (!module.GetRotationPoint().HasValue)
                {
                    rotationPoint = newBounds.TopLeft;

                    module.RotationPointIndex = clockwise ? 1 : 3;
                }
                else
                {
                    rotationPoint = module.GetRotationPoint().Value;

                    // Once a pivot exists, the index steps around the cycle 0 to 3 in the turn
                    // direction.
                    SetRotationIndex(clockwise, module);
                }

                const OrthogonalRotation viewAngle = OrthogonalRotation.Ccw90;

                // The same view angle is used in both directions. Only the sign flips, being
                // negative for clockwise.
                var rotateTransform = new RotateTransform((clockwise ? -1 : 1) * RotationHelper.GetViewRotationValue(viewAngle),
                    rotationPoint.X, rotationPoint.Y);
                // Rect.Transform replaces newBounds with the smallest axis-aligned rectangle
                // around the rotated one. newBounds is a local copy, so the module is untouched
                // until it is assigned below.
                newBounds.Transform(rotateTransform.Value);

                // module.Rect is read here, before it is replaced, so it serves as the old state.
                var moduleState = new ModuleOldStateToNewState(module.Rect, newBounds,
                    oldRotationIndex, module.RotationPointIndex.Value);

                // The module rectangle changes before any entry is processed. The step actions
                // then read the parent's bounds through GetBounds.
                module.Rect = newBounds;

                var entries = module.Children.OfType<ModuleEntryDocumentItem>().ToArray();
                foreach (var entry in entries)
                {
                    // The old state must be taken before Apply, because Apply overwrites both the
                    // dock and the offset.
                    var oldS = new EntryState(entry.Offset, entry.DockedToModuleSide);

                    var rotateStep = rotateMachine.GetNextStep(entry.DockedToModuleSide, clockwise);

                    // An entry whose side has no registered step keeps its offset and dock, so its
                    // old and new states match.
                    if (rotateStep.HasValue) rotateStep.Value.Apply(entry);
                    var newS = new EntryState(entry.Offset, entry.DockedToModuleSide);

                    var entryState = new EntryOldToNewState(oldS, newS);

                    // Dictionary.Add throws on a repeated key, so each entry must appear only once
                    // among the module's children.
                    entryOldStateToNewState.Add(entry, entryState);
                }

                // One ApplyChanges call is made per module, with all of that module's entry states
                // gathered together.
                ApplyChanges(commandContext, entryOldStateToNewState, module, moduleState, true);
            }
        }

        /// <summary>
        /// Keeps the index cycling in the range 0 to 3. Clockwise turns 3 into 0 and 1 into 2;
        /// counterclockwise turns 0 into 3 and 2 into 1. A null index stays null, because the
        /// comparison fails and lifted arithmetic on null gives null.
        /// </summary>
        private static void SetRotationIndex(bool clockwise, ModuleDocumentItem module)
        {
            if (clockwise)
            {
                if ((int?)module.RotationPointIndex == 3)
                {
                    module.RotationPointIndex = 0;
                }
                else
                {
                    module.RotationPointIndex = module.RotationPointIndex + 1;
                }
            }
            else
            {
                if ((int?)module.RotationPointIndex == 0)
                {
                    module.RotationPointIndex = 3;
                }
                else
                {
                    module.RotationPointIndex = module.RotationPointIndex - 1;
                }
            }
        }

        /// <summary>
        /// Builds one machine holding both tables, sized from the default module entry's vertical
        /// size.
        /// </summary>
        private RotateMachine InitializeRotateMachine()
        {
            var entryVerticalSize = RenderingDefaults.ModuleEntry.VerticalSize;

            var rotateMachine = new RotateMachine();

            RegisterSteps(rotateMachine, entryVerticalSize);

            RegisterClockwiseSteps(rotateMachine, entryVerticalSize);

            return rotateMachine;
        }

        /// <summary>
        /// In the non-clockwise table the order is Right, Top, Left, Bottom. GetNextStep picks the
        /// step registered before the entry's current side. So Right moves to Bottom, Top to Right,
        /// Left to Top and Bottom to Left. Each action reads the entry's old offset before
        /// overwriting it.
        /// </summary>
        private void RegisterSteps(RotateMachine rotateMachine, Size entrySize)
        {
            rotateMachine.RegisterStep(false,
               new RotateStep(Dock.Right, e =>
                {
                    var parentRect = e.Parent.GetBounds();
                    // For an entry moving from Top to Right with a parent height of 50 and an old
                    // X of 20, the new offset is (0, -30).
                    e.Offset = new Vector(0, -(parentRect.Height - e.Offset.X));
                }),

               new RotateStep(Dock.Top, e =>
               {
                   var parentRect = e.Parent.GetBounds();
                   e.Offset = new Vector(parentRect.Width - e.Offset.Y - (entrySize.Width),
                       -(entrySize.Height));
               }),

               new RotateStep(Dock.Left, e =>
               {
                   var parentRect = e.Parent.GetBounds();
                   e.Offset = new Vector(-(entrySize.Height), parentRect.Height + e.Offset.X);
               }),

               new RotateStep(Dock.Bottom, e =>
               {
                   var parentRect = e.Parent.GetBounds();
                   e.Offset = new Vector(-(parentRect.Width + e.Offset.Y + (entrySize.Width)),
                       0);
               }));
        }

        /// <summary>
        /// In the clockwise table the order is Left, Top, Right, Bottom. Left moves to Bottom, Top
        /// to Left, Right to Top and Bottom to Right.
        /// </summary>
        private void RegisterClockwiseSteps(RotateMachine rotateMachine, Size entrySize)
        {
            rotateMachine.RegisterStep(true,
                new RotateStep(Dock.Left, e =>
                {
                    var parentRect = e.Parent.GetBounds();
                    e.Offset = new Vector(-(entrySize.Height),
                        parentRect.Height - e.Offset.X - entrySize.Width);
                }),

                new RotateStep(Dock.Top, e =>
                {
                    var parentRect = e.Parent.GetBounds();
                    // For an entry moving from Right to Top with a parent width of 80 and an old Y
                    // of 15, the new offset is (95, minus the entry height).
                    e.Offset = new Vector(parentRect.Width + e.Offset.Y,
                        -(entrySize.Height));
                }),

                new RotateStep(Dock.Right, e =>
                {
                    var parentRect = e.Parent.GetBounds();
                    e.Offset = new Vector(0, -(parentRect.Height + e.Offset.X + entrySize.Width));
                }),

                new RotateStep(Dock.Bottom, e =>
                {
                    var parentRect = e.Parent.GetBounds();
                    e.Offset = new Vector(-(parentRect.Width - e.Offset.Y),
                        0);
                }));
        }
    }
}
