/*
 * Maps an entry's current docked side to the step that moves it to its new side. Clockwise and
 * non-clockwise steps are kept in separate ordered lists. The chosen RotateStep sets the new dock
 * and then runs its offset action on the entry.
 */
using System;
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page;

namespace Melnotro.Designer.SystemDesign.Services.Move
{
    public class RotateMachine
    {
        private readonly List<RotateStep> clockwiseSteps = new List<RotateStep>(4);
        private readonly List<RotateStep> rotateSteps = new List<RotateStep>(4);

        /// <summary>
        /// Steps are appended in the order given. That order decides which side follows which, so
        /// registering them in a different order changes the mapping.
        /// </summary>
        public void RegisterStep(bool clockwise, params RotateStep[] steps)
        {
            if (clockwise)
            {
                clockwiseSteps.AddRange(steps);
            }
            else
            {
                rotateSteps.AddRange(steps);
            }
        }

        public RotateStep? GetNextStep(Dock itemDock, bool clockwise)
        {
            return GetNextStepImpl(itemDock, clockwise ? clockwiseSteps : rotateSteps);
        }

        private RotateStep? GetNextStepImpl(Dock itemDock, List<RotateStep> steps)
        {
            // FindIndex returns the first step registered for the side. A side with no step yields
            // null.
            var currentStepIndex = steps.FindIndex(s => s.Dock == itemDock);

            if (currentStepIndex == -1) return null;

            // Takes the step before the match, wrapping from the first to the last. For example,
            // in a list of Right, Top, Left, Bottom, Right maps to Bottom.
            return currentStepIndex == 0 ? steps[steps.Count - 1] : steps[currentStepIndex - 1];
        }
    }

    public struct RotateStep
    {
        public RotateStep(Dock dock, Action<GraphicalObjects.Implementation.ModuleEntryDocumentItem> action)
        {
            Dock = dock;
            TransformAction = action;
        }

        public Dock Dock { get; }
        public Action<GraphicalObjects.Implementation.ModuleEntryDocumentItem> TransformAction { get; }

        /// <summary>
        /// The dock is set before the action runs, while the entry's offset is still its old value
        /// for the action to read.
        /// </summary>
        public void Apply(GraphicalObjects.Implementation.ModuleEntryDocumentItem entry)
        {
            entry.DockedToModuleSide = Dock;
            TransformAction.Invoke(entry);
        }
    }
}
