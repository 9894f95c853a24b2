/*
 * Makes behaviours on the same container that share a group identity ask for confirmation only
 * once. The first caller of ExecuteConfirmation runs ConfirmAction and writes the answer into
 * IsConfirmed of every peer. A later caller that finds a peer confirming, or a peer already
 * answered, waits until no confirmation is in progress and returns its own stored answer.
 * ResetGroup clears these flags so that the next call asks again.
 */
using System;
using System.Threading;
using System.Linq;
using Melnotro.Designer.SystemDesign.Interfaces.UI;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours
{
    public class GroupConfirmBehaviour : BehaviourBase    
    {
        public Func<IDrawingDocumentActions, bool> ConfirmAction { get; set; }
        public Func<string> ConfirmGroupIdentity { get; set; }

        public bool? IsConfirmed { get; set; }
        public bool IsConfirming { get; set; }

        public GroupConfirmBehaviour()
        {        
        }
        public GroupConfirmBehaviour(Func<string> confirmGroupIdentity, Func<IDrawingDocumentActions, bool> confirmAction)
        {
            ConfirmGroupIdentity = confirmGroupIdentity;
            ConfirmAction = confirmAction;
        }

        public void ConfirmGroup()
        {
            // Peers are matched by calling both identity delegates. The set includes this
            // behaviour itself.
            foreach (var behaviour in Container.GetAllBehaviours<GroupConfirmBehaviour>().Where(behaviour => behaviour.ConfirmGroupIdentity() == ConfirmGroupIdentity()))
            {
                behaviour.IsConfirmed = true;
            }
        }

        public bool? ExecuteConfirmation(IDrawingDocumentActions actions)
        {
            // A peer that already holds an answer also counts, so this can return the behaviour
            // itself after an earlier confirmation.
            var alreadyConfirming = GetItemAlreadyConfirming();
            if (alreadyConfirming != null)
            {
                // Blocks the calling thread, polling every 100 ms until the peer clears
                // IsConfirming.
                while (alreadyConfirming.IsConfirming)
                {
                    Thread.Sleep(100);
                }

                // Returns this behaviour's own flag, which ConfirmGroup or UnConfirmGroup set for
                // the whole group. It is null if the group was reset in the meantime.
                return IsConfirmed;
            }

            // Set before ConfirmAction runs, so peers calling concurrently wait instead of asking
            // a second time.
            IsConfirming = true;

            var confirm = ConfirmAction(actions);
            if (confirm)
            {
                // IsConfirming is cleared after the group flags are set, so a waiting peer reads the answer.
                ConfirmGroup();
                IsConfirming = false;
                return true;
            }

            UnConfirmGroup();
            IsConfirming = false;
            return false;
        }

        public void ResetGroup()
        {
            // Clears every GroupConfirmBehaviour on the container, whatever its group identity.
            var behaviours = Container.GetAllBehaviours<GroupConfirmBehaviour>();
            foreach (var behaviour in behaviours)
            {
                behaviour.Reset();
            }

        }

        public void UnConfirmGroup()
        {
            foreach (var behaviour in Container.GetAllBehaviours<GroupConfirmBehaviour>().Where(behaviour => behaviour.ConfirmGroupIdentity() == ConfirmGroupIdentity()))
            {
                behaviour.IsConfirmed = false;
            }
        }

        private GroupConfirmBehaviour GetItemAlreadyConfirming()
        {
            return Container.GetAllBehaviours<GroupConfirmBehaviour>().Where(behaviour => behaviour.ConfirmGroupIdentity() == ConfirmGroupIdentity()).FirstOrDefault(c => c.IsConfirming || c.IsConfirmed != null);
        }

        private bool IsAnyItemAlreadyConfirming()
        {
            return Container.GetAllBehaviours<GroupConfirmBehaviour>().Where(behaviour => behaviour.ConfirmGroupIdentity() == ConfirmGroupIdentity()).Any(c => c.IsConfirming);
        }

        private void Reset()
        {
            IsConfirming = false;
            IsConfirmed = null;
        }
    }
}
