using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melnotro.Controls.Wpf;
using VaultExplorer.Common.Enums;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Classes
{
    public partial class RevisionGroup
    {
        /// <summary>Orders the revisions of a group by their base IDs, as the group's base level counts them.</summary>
        private int RevisionComparison(Revision x, Revision y)
        {
            var sequence = RevisionScheme?.Levels[(int)TRevisionLevel.RevisionLevelBase]?.Sequence ?? RevisionSequence.RevisionNumerical;
            if (sequence == RevisionSequence.RevisionNumerical && int.TryParse(x.IdBase, out var nx) && int.TryParse(y.IdBase, out var ny))
            {
                return nx.CompareTo(ny);
            }
            int byLength = (x.IdBase ?? string.Empty).Length.CompareTo((y.IdBase ?? string.Empty).Length);
            return byLength != 0 ? byLength : string.Compare(x.IdBase, y.IdBase, StringComparison.InvariantCultureIgnoreCase);
        }
    }

    /// <summary>Base of the objects of the life cycle graph: each has its ID (the item's HRID, a group's or a revision's level ID).</summary>
    public abstract class AbstractRevisionObject : NotifyPropertyChangedBase
    {
        public string Id { get; set; }
    }

    /// <summary>A stage of the life cycle definition; its level is the revision level its states belong to.</summary>
    public class StageDefinition
    {
        public StageDefinition(Rt_EDMS.IULB_LifeCycleStage stage)
        {
            Stage = stage;
        }

        public Rt_EDMS.IULB_LifeCycleStage Stage { get; }
    }

    /// <summary>A state of the life cycle definition.</summary>
    public class StateDefinition
    {
        public StateDefinition(IULB_LifeCycleState state, StageDefinition stage)
        {
            State = state;
            Stage = stage;
        }

        public IULB_LifeCycleState State { get; }
        public StageDefinition Stage { get; }
        public string Guid => State.GetGUID();
        public string Caption => State.GetHRID();
        public bool IsInitialState => State.GetIsInitialState();
        public TRevisionLevel Level => (TRevisionLevel)Stage.Stage.GetLevel();

        /// <summary>The state's text colour as the host writes it (its colour number).</summary>
        public string ColorFontStr => State.GetTextColor().ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>A transition of the life cycle definition from one state to another.</summary>
    public class StateTransition
    {
        public StateTransition(Rt_EDMS.IULB_LifeCycleStateTransition transition, StateDefinition stateFrom, StateDefinition stateTo)
        {
            Transition = transition;
            StateFrom = stateFrom;
            StateTo = stateTo;
        }

        public Rt_EDMS.IULB_LifeCycleStateTransition Transition { get; }
        public StateDefinition StateFrom { get; }
        public StateDefinition StateTo { get; }
        public string Guid => Transition.GetGUID();
        public string Caption => Transition.GetHRID();

        /// <summary>The menu entry of the transition; "$RevisionId" stands for the revision it is applied to.</summary>
        public string MenuText => Transition.GetMenuText();
    }

    /// <summary>The life cycle definition of an item: its states (by stage) and the transitions between them.</summary>
    public class LifecycleDefinition
    {
        private readonly List<StateDefinition> states = new List<StateDefinition>();
        private readonly List<StateTransition> stateTransitions = new List<StateTransition>();

        public DXP.TULB_LifeCycleManagement Mode { get; private set; }
        public bool LinkToRevisionScheme { get; private set; }
        public StateDefinition InitialState => states.FirstOrDefault(s => s.IsInitialState);
        public IEnumerable<StateTransition> StateTransitions => stateTransitions;

        public void Clear()
        {
            states.Clear();
            stateTransitions.Clear();
            Mode = DXP.TULB_LifeCycleManagement.ULB_LIFE_CYCLE_MODE_SIMPLE;
            LinkToRevisionScheme = false;
        }

        public StateDefinition FindStateDefinition(string guid)
        {
            return states.FirstOrDefault(s => string.Equals(s.Guid, guid, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Reads the definition's stages, states and transitions; false when it has no initial state.
        /// Without the task service, only the transitions between known states are kept (requests
        /// cannot be raised for others).
        /// </summary>
        public bool SetStateFromObject(Rt_EDMS.IULB_LifeCycleDefinition definition, bool taskServiceAvailable)
        {
            Clear();
            if (definition == null)
            {
                return false;
            }
            Mode = definition.GetLifeCycleManagement() == Rt_EDMS.TULB_LifeCycleManagement.eLifeCycleManagement_Simple
                ? DXP.TULB_LifeCycleManagement.ULB_LIFE_CYCLE_MODE_SIMPLE : DXP.TULB_LifeCycleManagement.ULB_LIFE_CYCLE_MODE_STRUCTURED;
            LinkToRevisionScheme = definition.GetLinkToRevisionScheme();
            for (int i = 0; i < definition.GetStageCount(); i++)
            {
                var stage = new StageDefinition(definition.GetStage(i));
                for (int j = 0; j < stage.Stage.GetStateCount(); j++)
                {
                    states.Add(new StateDefinition(stage.Stage.GetState(j), stage));
                }
            }
            for (int i = 0; i < definition.GetStateTransitionCount(); i++)
            {
                var transition = definition.GetStateTransition(i);
                var from = FindStateDefinition(transition.GetStateFromGUID());
                var to = FindStateDefinition(transition.GetStateToGUID());
                if (from != null && to != null)
                {
                    stateTransitions.Add(new StateTransition(transition, from, to));
                }
            }
            return InitialState != null;
        }
    }
}
